/*
 * Defines the page classes for the about, background, chase, chase description, chase bonus,
 * deposer, loading, shop, title and topbar screens. Each page reports its scene object suffix
 * through ID. Its Init calls base.Init and then binds named child objects with LinkImage,
 * LinkButton and LinkNumber into small holder classes (Img, Btn, Num, Fnt) that other code reads
 * after Init. Indexed arrays are filled by joining a name stem with a counter, so the offset
 * between an array slot and its object suffix is set at each loop. Page_ChaseBonus and
 * Page_Loading_inGame set m_Scene to "game".
 */
using QUALARA;
using System;
using UnityEngine;

namespace FENRATRA
{
	public partial class UI3D
	{
		/// <summary>
		/// Both the default and the spring subtitle images are linked so a caller can show either
		/// one. Init only binds them and the version number and changes no visibility.
		/// </summary>
		public class Page_About : Page
		{
			public const string GOSuffix = "about";

			public ImageColl Img = new ImageColl();
			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();
				Img.SubName_Default = LinkImage("font_subname_default");
				Img.SubName_Spring = LinkImage("font_subname_spring");
				Num.Version = LinkNumber("number_version");
			}

			public class ImageColl
			{
				public Image SubName_Default;
				public Image SubName_Spring;
			}

			public class NumColl
			{
				public Number Version;
			}
		}
	} // class Page_About

	public partial class UI3D
	{
		public class Page_BG : Page
		{
			public const string GOSuffix = "bg";

			public ImgColl Img = new ImgColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Img.BG						= LinkImage("bg_1");
				Img.Disc					= LinkImage("bg2_disc");
			}

			public class ImgColl
			{
				public Image BG;
				public Image Disc;
			}
		} // class Page_BG
	} // partial class UI3D


	public partial class UI3D
	{
		/// <summary>
		/// BossIcon, BossFontTitle and AreanBG are name stems. Init itself links the three boss
		/// images and boss titles by their full names, with suffixes 0 to 2.
		/// </summary>
		public class Page_Chase : Page
		{
			public const string GOSuffix	= "chase";
			public const string BossIcon	= "fbg_boss_";
			public const string BossFontTitle = "font_boss_";
			public const string AreanBG		= "img_arena_";

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();
			public class NumColl // Number Collection
			{
				public Number Chance;

				public Number GoldDiaNum;

				public Number Medal;

				public Number Record;

				public Number StageNo;

				public Number[] Ary_Rank;

				public Number[] Ary_Time;
			}

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Chase					= LinkButton("btn31h_chase");
				Btn.LeftArrow				= LinkButton("btn_arrow_left");
				Btn.RightArrow				= LinkButton("btn_arrow_right");
				Btn.Next					= LinkButton("btn31h_next");

				Img.Lock					= LinkImage("icon_lock");
				Img.PageMark				= LinkImage("icon_page");
				Img.Photo_C0003				= LinkImage("icon_c0003");
				Img.SerifDlg				= LinkImage("dlg33sub_2");
				Img.Serif					= LinkImage("font_serif");
				// The four corner images fill slots 0 to 3 in the order lt, rt, lb, rb, and all of
				// them use the _2 variants of the da_ names.
				Img.Ary_SerifDA				= new Image[4];
				Img.Ary_SerifDA[0]			= LinkImage("da_lt_2");
				Img.Ary_SerifDA[1]			= LinkImage("da_rt_2");
				Img.Ary_SerifDA[2]			= LinkImage("da_lb_2");
				Img.Ary_SerifDA[3]			= LinkImage("da_rb_2");

				// Img.page is bound to the same object name, icon_page, as PageMark just above.
				Img.page = LinkImage("icon_page");
				Img.font_bonus = LinkImage("font_bonus");
				Img.icon_medal = LinkImage("icon_medal");

				// The bonus text and medal icon are hidden on every Init, so a caller that needs
				// them must show them again after linking.
				Img.font_bonus.Hide();
				Img.icon_medal.Hide();

				Img.boss_0 = LinkImage("fbg_boss_0");
				Img.boss_1 = LinkImage("fbg_boss_1");
				Img.boss_2 = LinkImage("fbg_boss_2");
				Img.boss_title_0 = LinkImage("font_boss_0");
				Img.boss_title_1 = LinkImage("font_boss_1");
				Img.boss_title_2 = LinkImage("font_boss_2");

				Img.DiamondIcon = LinkImage("icon_diamond");
				Img.GoldIcon = LinkImage("icon_gold");

				Img.useTimeFree = LinkImage("font_free_2");
				Img.useTimeOver = LinkImage("font_runout");

				Img.Arena = LinkImage("img_arena");

				//NumColl
				Num.Chance					= LinkNumber("number_chance");
				Num.Record					= LinkNumber("number_record");
				// Several field names differ from their object names here: Medal reads
				// number_bonus and GoldDiaNum reads number_cost.
				Num.Medal					= LinkNumber("number_bonus");
				Num.GoldDiaNum				= LinkNumber("number_cost");
			}

			public class BtnColl
			{
				public Button Chase;
				public Button LeftArrow;
				public Button RightArrow;
				public Button Next;
			}

			public class ImgColl
			{
				public Image Lock;
				public Image PageMark;
				public Image Photo_C0003;
				public Image SerifDlg;
				public Image Serif;

				public Image boss_0;
				public Image boss_1;
				public Image boss_2;

				public Image boss_title_0;
				public Image boss_title_1;
				public Image boss_title_2;

				public Image useTimeOver;
				public Image useTimeFree;
				public Image GoldIcon;
				public Image DiamondIcon;

				public Image Arena;
				public Image[] arenBG;
				public Image[] Ary_SerifDA;

				public Image page;
				public Image font_bonus;
				public Image icon_medal;
			}
		} // class Page_Chase
	} // partial UI3D


	public partial class UI3D
	{
		/// <summary>
		/// This page only sets its ID and runs the base Init. Its empty holders still give callers
		/// the same Img, Btn and Num shape as the other pages.
		/// </summary>
		public class Page_ChaseDesc : Page
		{
			public const string GOSuffix = "chase-desc";

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();

			public class BtnColl
			{
			}

			public class ImgColl
			{
			}

			public class NumColl // Number Collection
			{
			}

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();
			}
		} // class Page_ChaseDesc
	} // partial UI3D



	public partial class UI3D
	{
		public class Page_ChaseBonus : Page
		{
			public const string GOSuffix = "chase-bonus";

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();

			public class BtnColl
			{
			}

			public class ImgColl
			{
			}

			public class NumColl // Number Collection
			{
				public Number Extra;
			}

			public override String ID { get { return GOSuffix; } }

			/// <summary>
			/// Places this page in the "game" scene. Most pages in this group keep the base value.
			/// </summary>
			public Page_ChaseBonus() : base() { m_Scene = "game"; }

			public override void Init()
			{
				base.Init();

				Num.Extra = LinkNumber("number_extra");
			}
		} // class Page_ChaseBonus
	} // partial UI3D



	public partial class UI3D
	{
		public class Page_Deposer : Page
		{
			public const string GOSuffix = "deposer";

			/// <summary>
			/// The arrays below use the literal sizes 5 and 3, which equal Count_Total and
			/// Count_Lock. Changing one of these constants does not resize the arrays.
			/// </summary>
			public const Int32 Count_Total = 5;
			public const Int32 Count_Lock = 3;
			public const Int32 Count_Left = 3;

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy						= LinkButton("btn31_buy");

				Btn.Ary_GO = new Button[5];
				for (Int32 i = 0; i < Btn.Ary_GO.Length; i++)
				{
					// Buttons dlg33_btn1 to dlg33_btn5 each carry their 0-based slot in Index, so
					// a press on dlg33_btn1 reports 0. Index is set without a null check, so every
					// one of the five objects must link.
					Btn.Ary_GO[i]			= LinkButton("dlg33_btn" + (i + 1));
					Btn.Ary_GO[i].Index		= i;
				}

				Img.Halo					= LinkImage("fbg_halo");
				Img.Origin					= LinkImage("img_origin");

				Img.font_open = new Image[3];
				for(Int32 i=0; i<3; i++)
				{
					// Only slots 3 to 5 have open labels and locks. Index 0 links font_open_3 and
					// icon_lock_3, and index 2 links font_open_5 and icon_lock_5.
					Img.font_open[i]		= LinkImage("font_open_" + (i + 3));
				}

				Img.icon_lock = new Image[3];
				for (Int32 i = 0; i < 3; i++)
				{
					Img.icon_lock[i]		= LinkImage("icon_lock_" + (i + 3));
				}

				// Each of the five rows holds two images: [0] is font_remain_n and [1] is
				// font_times_n, with n = row + 1. The j++ in the first assignment moves j to 1 for
				// the second.
				Img.leftTimes = new Image[5][];
				for (Int32 i = 0; i < 5; i++)
				{
					Img.leftTimes[i] = new Image[2];
					Int32 j = 0;
					Img.leftTimes[i][j++]	= LinkImage("font_remain_" + (i + 1));
					Img.leftTimes[i][j]		= LinkImage("font_times_" + (i + 1));
				}

				// The rows are built the same way as leftTimes: [0] is fbg2_diamond_n and [1] is
				// font_again_n, with n = row + 1.
				Img.useDiamonds = new Image[5][];
				for (Int32 i = 0; i < 5; i++)
				{
					Img.useDiamonds[i] = new Image[2];
					Int32 j = 0;
					Img.useDiamonds[i][j++]	= LinkImage("fbg2_diamond_" + (i + 1));
					Img.useDiamonds[i][j]	= LinkImage("font_again_" + (i + 1));
				}

				Img.flash_buy_1= LinkImage("flash31_buy_1");

				Num.Ary_Remain = new Number[5];
				for (Int32 i=0; i<Num.Ary_Remain.Length; i++)
				{
					Num.Ary_Remain[i] = LinkNumber("number_remain_" + (i + 1));
				}
				Num.Ary_Open = new Number[3];
				for (Int32 i=0; i<Num.Ary_Open.Length; i++)
				{
					// The expression 2 + i + 1 yields number_open_3, _4 and _5 for i = 0, 1 and 2,
					// so these numbers line up with the open labels and locks above.
					Num.Ary_Open[i]			= LinkNumber("number_open_" + (2 + i + 1));
				}
				Num.Ary_Diamod = new Number[5];
				for (Int32 i=0; i<5; i++)
				{
					Num.Ary_Diamod[i]		= LinkNumber("number_diamond_" + (i + 1));
					// Every diamond number starts with the text "10" after Init, so a different
					// per-slot value has to be written after this.
					Num.Ary_Diamod[i].setValue("10");
				}
			}

			public class BtnColl
			{
				public Button Buy;
				public Button[] Ary_GO;
			}

			public class ImgColl
			{
				public Image Halo;
				public Image Origin;
				public Image[] font_open;
				public Image[] icon_lock;

				public Image[][] leftTimes;
				public Image[][] useDiamonds;
				public Image flash_buy_1;
			}

			public class NumColl
			{
				public Number[] Ary_Remain;
				public Number[] Ary_Open;
				public Number[] Ary_Diamod;
			}
		} // class Page_Deposer
	} // partial UI3D



	public partial class UI3D
	{
		public class Page_Loading : Page
		{
			/// <summary>
			/// This ID is the one E_dispPage skips. Showing either loading page leaves the active
			/// page and the topbar as they were.
			/// </summary>
			public const string GOSuffix	= "loading";

			public FontColl Fnt = new FontColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Fnt.Descrip					= LinkImage("font_descrip");
				Img.BG						= LinkImage("img_bg");
				Img.Chara					= LinkImage("icon_chara");
			}

			public class FontColl
			{
				public Image Descrip;
			} // public class FontColl

			public class ImgColl
			{
				public Image BG;
				public Image Chara;
			} // public class ImgColl

			public class BtnColl
			{
			} // public class BtnColl
		} // public class Page_Loading


		//**********
		// ***** * In-Game * *****
		public class Page_Loading_inGame : Page_Loading
		{
			/// <summary>
			/// Uses the same layout and the same "loading" ID as the main-scene loading page. Only
			/// the scene changes, to "game".
			/// </summary>
			public Page_Loading_inGame() : base() { m_Scene = "game"; }
		}
	}

	public partial class UI3D
	{
		public class Page_Shop : Page
		{
			public const string GOSuffix = "shop";
			/// <summary>
			/// Count_Gift sizes both button arrays and both bought-image arrays, so slot i in each
			/// of them uses suffix i + 1.
			/// </summary>
			public const int Count_Gift = 8;

			public BtnColl Btn = new BtnColl();
			public FontColl Fnt = new FontColl();
			public ImgColl Img = new ImgColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Exit					= LinkButton("btn_exit");

				Btn.Ary_Bought_Normal = new Button[Count_Gift];
				for (Int32 i = 0; i < Btn.Ary_Bought_Normal.Length; i++) {
					// Normal buttons are btn_1 to btn_8, and spring buttons follow as btn_spring_1
					// to btn_spring_8 with the same slot layout.
					Btn.Ary_Bought_Normal[i] = LinkButton("btn_" + (i + 1));
				}

				Btn.Ary_Bought_Spring = new Button[Count_Gift];
				for (Int32 i = 0; i < Btn.Ary_Bought_Spring.Length; i++)
				{
					Btn.Ary_Bought_Spring[i] = LinkButton("btn_spring_" + (i + 1));
				}

				// The expire and invalid images are linked in both normal and spring forms. Init
				// leaves the choice of which to show to the caller.
				Img.Expire_Normal		= LinkImage("fbg_expire_7");
				Img.Expire_Spring		= LinkImage("fbg_expire_spring_7");

				Img.Invalid_Normal		= LinkImage("fbg_invalid_7");
				Img.Invalid3			= LinkImage("fbg_invalid_3");
				Img.Invalid_spring3		= LinkImage("fbg_invalid_spring_3");
				Img.Invalid_Spring		= LinkImage("fbg_spring_7");

				Img.LB						= LinkImage("img_lb");
				Img.RT						= LinkImage("img_rt");

				Img.Ary_Bought_Normal = new Image[Count_Gift];
				for (Int32 i = 0; i < Img.Ary_Bought_Normal.Length; i++) {
					Img.Ary_Bought_Normal[i] = LinkImage("fbg_bought_" + (i + 1));
				}

				Img.Ary_Bought_Spring = new Image[Count_Gift];

				for (Int32 i = 0; i < Img.Ary_Bought_Spring.Length; i++) {
					Img.Ary_Bought_Spring[i] = LinkImage("fbg_bought_spring_" + (i + 1));
				}
			}

			public class BtnColl
			{
				public Button Exit;
				public Button[] Ary_Bought;
				public Button[] Ary_Bought_Normal;
				public Button[] Ary_Bought_Spring;
			}

			public class FontColl
			{
			}

			public class ImgColl
			{
				public Image Expire;
				public Image Expire_Normal;
				public Image Expire_Spring;

				public Image Invalid;
				public Image Invalid_Normal;
				public Image Invalid3;
				public Image Invalid_spring3;
				public Image Invalid_Spring;

				public Image RT;
				public Image LB;
				public Image[] Ary_Bought;
				public Image[] Ary_Bought_Normal;
				public Image[] Ary_Bought_Spring;
			}
		} // class Page_Shop

	} // public partial class UI3D


	public partial class UI3D
	{
		public class Page_Title : Page
		{
			public const string GOSuffix		= "title";
			public const string GOName_Font_Touch = "font_touch";

			public FontColl Fnt = new FontColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Fnt.Touch					= LinkImage(GOName_Font_Touch);

				// Two account buttons, left and centre, are linked separately next to the guest
				// and touch buttons. Init changes no visibility.
				Btn.Account_Left			= LinkButton("btn_account");
				Btn.Account_Center			= LinkButton("btn_account_center");
				Btn.Guest					= LinkButton("btn_guest");
				Btn.Touch					= LinkButton("btn_touch");

				Img.BG						= LinkImage("img_title");
				Img.Logo					= LinkImage("fbg_logo");

				// The spring title background and logo are linked next to the default pair, so
				// either pair can be shown without relinking.
				Img.BG_Spring				= LinkImage("img_title_spring");
				Img.Logo_Spring				= LinkImage("fbg_logo_spring");
			}

			public class FontColl
			{
				public Image Touch;
			}
			public class ImgColl
			{
				public Image BG;
				public Image Logo;

				public Image BG_Spring;
				public Image Logo_Spring;
			}

			public class BtnColl
			{
				public Button Account;
				public Button Account_Left;
				public Button Account_Center;
				public Button Guest;
				public Button Touch;
			}
		} // public class Page_Title : UICore.Page
	} // public partial class UI3D


	public partial class UI3D
	{
		/// <summary>
		/// E_dispPage reads this page on every page display. It shows or hides Img.Back and
		/// Img.Exit there depending on the main step and the tutorial state.
		/// </summary>
		public class Page_Topbar : Page
		{
			public const string GOSuffix			= "topbar";
			public const string GOPrefix_Icon_Photo = "icon_photo_";
			public const string GOPrefix_Font_Name	= "font_name_";

			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.AddGold					= LinkButton("btn_gold");
				Btn.AddJade					= LinkButton("btn_jade");
				Btn.Exit					= LinkButton("btn_exit");
				Btn.Name					= LinkButton("btn31_name");
				Btn.Setup					= LinkButton("btn_setup");

				Img.Back					= LinkImage("font_back");
				Img.Exit					= LinkImage("font_exit");

				Num.Gold					= LinkNumber("number_gold");
				Num.Jade					= LinkNumber("number_jade");

				// Exit plays the Cancel sound type. The null check lets the page initialise even
				// when btn_exit is absent.
				if (null != Btn.Exit)
				{
					Btn.Exit.SeType			= SE_Type.Cancel;
				}

				// Photos and names use 0-based suffixes, icon_photo_0 to icon_photo_7 and
				// font_name_0 to font_name_7, so index i matches suffix i. This differs from the
				// 1-based loops on most pages.
				Img.Ary_Photo = new Image[8];
				Img.Ary_Name = new Image[8];
				for (Int32 i = 0; i < 8; i++)
				{
					Img.Ary_Photo[i] = LinkImage(GOPrefix_Icon_Photo + i);
					Img.Ary_Name[i] = LinkImage(GOPrefix_Font_Name + i);
				}
			} // public override void Init

			public class ImgColl
			{
				public Image[] Ary_Photo;
				public Image[] Ary_Name;
				public Image Back;
				public Image Exit;
			}

			public class BtnColl
			{
				public Button AddGold;
				public Button AddJade;
				public Button Exit;
				public Button Name;
				public Button Setup;
			}

			public class NumColl
			{
				public Number Gold;
				public Number Jade;
			}
		} // public class Page_Topbar
	} // public partial class UI3D
}
