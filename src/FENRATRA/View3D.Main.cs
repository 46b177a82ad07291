/*
 * Defines the remaining UI3D pages: the main menu, character, purchase and payment dialogs, mode
 * and stage pickers, ranking, setup, sign-in, story, items, results, rules, confirmations,
 * messages, achievements, missions, tutorial, effects and lottery screens. Each concrete page
 * reports its scene object suffix through ID. Its Init calls base.Init and then binds named child
 * objects with LinkImage, LinkButton, LinkNumber and sometimes LinkDialog into nested Img, Fnt,
 * Btn, Num or Tex holders that other code reads after Init. The _inGame variants reuse their
 * parent's layout and only set m_Scene to "game". A few pages act on objects during Init by hiding
 * them, setting fixed depths or scale, or presetting numbers. Page_PE_N animates its flower image
 * every frame.
 */
using QUALARA;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENRATRA
{
	public partial class UI3D : QUALARA.UICore
	{
		/// <summary>
		/// Main menu page. Besides images, buttons and numbers, it keeps Boundable regions obtained
		/// through LinkDialog, such as the character rotation area, two shelters and the main and
		/// sub dialogs. These stay null until Init runs.
		/// </summary>
		public class Page_Main : Page
		{
			public const String GOSuffix		= "main";
			/// <summary>
			/// Count_Complete sizes the two completion-label arrays. Count_Param sizes the level-up
			/// buttons, the parameter images, the stars and the parameter and price numbers. The
			/// skill array uses a literal 5 that equals Count_Skill.
			/// </summary>
			public const Int32 Count_Complete	= 4;
			public const Int32 Count_Left		= 3;
			public const Int32 Count_Notice		= 6;
			public const Int32 Count_Param		= 5;
			public const Int32 Count_Skill		= 5;

			public Boundable RotateRegion	= null;
			public Boundable ScrollRegion	= null;

			public Boundable Shelter_1		= null;
			public Boundable Shelter_2		= null;
			public Boundable Shelter_Dlg	= null;

			public Boundable Dlg_Main		= null;
			public Boundable Dlg_Sub		= null;
			public Boundable Dlg_SubLSP		= null;

			public BtnColl Btn = new BtnColl();

			public ImgColl Img = new ImgColl();

			public FntColl Fnt = new FntColl();

			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// The three btn21_ buttons cover achieve, mission and lottery. The four numbered
				// btn31h_ buttons are bound, in order 1 to 4, to Challenge, Deposer, Shoot and
				// Quick.
				Btn.Achieve					= LinkButton("btn21_achieve");
				Btn.Mission					= LinkButton("btn21_mission");
				Btn.Lottery					= LinkButton("btn21_lottery");
				Btn.Challenge				= LinkButton("btn31h_1");
				Btn.Deposer					= LinkButton("btn31h_2");
				Btn.Shoot					= LinkButton("btn31h_3");
				Btn.Quick					= LinkButton("btn31h_4");
				Btn.Lock_Chara				= LinkButton("btn_lock_chara");

				Btn.CharaDetail				= LinkButton("btn_chara");
				Btn.Arrow_Left				= LinkButton("btn_arrow_left");
				Btn.Arrow_Right				= LinkButton("btn_arrow_right");
				Btn.Upgrade					= LinkButton("btn31_upgrade");
				Btn.Next					= LinkButton("btn_story");

				Btn.Gift					= LinkButton("btn_gift");

				Btn.Ary_Gift				= new Button[0];
				for (Int32 i=0; i<Btn.Ary_Gift.Length; i++)
				{
					Btn.Ary_Gift[i]			= LinkButton("btn_right_" + (i + 1));
					if(null != Btn.Ary_Gift[i])
					{
						Btn.Ary_Gift[i].Index = i;
					}
				}

				// Each level-up button has a 1-based name suffix (btn31_level-up_1 for slot 0) and
				// gets its 0-based slot in Index. The null check lets a missing object leave a
				// null entry instead of throwing on Index.
				Btn.Ary_LevelUp				= new Button[Count_Param];
				for (Int32 i = 0; i < Btn.Ary_LevelUp.Length; i++)
				{
					Btn.Ary_LevelUp[i]		= LinkButton("btn31_level-up_" + (i + 1));
					if (null != Btn.Ary_LevelUp[i])
					{
						Btn.Ary_LevelUp[i].Index = i;
					}
				}
				// The disabled buttons mirror the enabled ones slot for slot and carry the same
				// Index, so a caller can show one member of a pair and hide the other by slot
				// number.
				Btn.Ary_LevelUp_Disabled	= new Button[Count_Param];
				for (Int32 i = 0; i < Btn.Ary_LevelUp_Disabled.Length; i++)
				{
					Btn.Ary_LevelUp_Disabled[i] = LinkButton("btn31_level-up-disabled_" + (i + 1));
					if (null != Btn.Ary_LevelUp_Disabled[i])
					{
						Btn.Ary_LevelUp_Disabled[i].Index = i;
					}
				}

				Fnt.CharaDesc				= LinkImage("font_chara-desc");
				Fnt.AllLevelMax				= LinkImage("font_full_all");
				Fnt.PriceScale				= LinkImage("font_price_unit");
				Fnt.Upgrade_All				= LinkImage("font_all");
				Fnt.Upgrade_1				= LinkImage("font_upgrade_big_1");
				Fnt.Upgrade_2				= LinkImage("font_upgrade_big_2");
				Fnt.Day2Present				= LinkImage("font_day2present");
				Fnt.NotForSale				= LinkImage("font_notforsale");
				Fnt.UnlockChase				= LinkImage("font_unlock-chase");

				// Fnt.Dirty_Mission, Fnt.Dirty_Achieve and Fnt.Dirty_Lottery are read from this
				// array, at index 0 for Mission, 1 for Achieve and 2 for Lottery. Reordering the
				// array changes which object each named field refers to.
				Fnt.Ary_Dirty = new Image[3] {
					LinkImage("iconsub_exclam_1"), LinkImage("iconsub_exclam_2"), LinkImage("iconsub_exclam_3")
				};
				Fnt.Dirty_Mission			= Fnt.Ary_Dirty[0];
				Fnt.Dirty_Achieve			= Fnt.Ary_Dirty[1];
				Fnt.Dirty_Lottery			= Fnt.Ary_Dirty[2];

				Img.Challenge				= LinkImage("font_challenge");
				Img.Item_1					= LinkImage("font_item_1");
				Img.Item_2					= LinkImage("font_item_2");

				Img.Banger_Left				= LinkImage("dlg_banger_left");
				Img.Banger_Right			= LinkImage("dlg_banger_right");

				Img.Missile3x				= LinkImage("fbg_missile3x");
				Img.Magnet					= LinkImage("fbg_magnet");

				Img.Arrow_up				= LinkImage("fbg_arrow_up");
				// The upward arrow is switched off through its GameObject right after linking, so
				// it starts inactive until code turns it back on.
				Img.Arrow_up.TF.gameObject.SetActive(false);

				Img.PriceUnit_Diamond		= LinkImage("icon_diamond");
				Img.PriceUnit_Gold			= LinkImage("icon_gold_all");

				Img.Arrow_Upgrade			= LinkImage("fbg_arrow_upgrade");

				Img.Dot_Light				= LinkImage("fbg_light-dot");

				Img.Lock_Chase				= LinkImage("icon_lock_3");
				Img.Lock_Deposer			= LinkImage("icon_lock_2");

				// Ary_Arrow_Left is created before the lantern loop but filled after it. Both
				// arrow arrays hold five images with suffixes 1 to 5.
				Img.Ary_Arrow_Left = new Image[5];
				Img.Ary_Lantern_Left = new Image[3];
				Img.Ary_Lantern_Right = new Image[3];
				// One loop fills both lantern arrays and runs over the left array's length, so the
				// right array must be at least as long. Today both hold three, from
				// ufrm_lantern_left_1 to _3 and ufrm_lantern_right_1 to _3.
				for (Int32 i = 0; i < Img.Ary_Lantern_Left.Length; i++)
				{
					Img.Ary_Lantern_Left[i] = LinkImage("ufrm_lantern_left_" + (i + 1));
					Img.Ary_Lantern_Right[i] = LinkImage("ufrm_lantern_right_" + (i + 1));
				}
				for (Int32 i=0; i<Img.Ary_Arrow_Left.Length; i++)
				{
					Img.Ary_Arrow_Left[i] = LinkImage("fbg_dlg-arrow_left_" + (i + 1));
				}
				Img.Ary_Arrow_Right = new Image[5];
				for (Int32 i=0; i<Img.Ary_Arrow_Right.Length; i++)
				{
					Img.Ary_Arrow_Right[i] = LinkImage("fbg_dlg-arrow_right_" + (i + 1));
				}

				// Skill images use 0-based suffixes, font_skill_0 to font_skill_4, unlike the
				// 1-based names around them.
				Img.Ary_Skill = new Image[5]; //Count_Skill
				for (Int32 i = 0; i < Img.Ary_Skill.Length; i++)
				{
					Img.Ary_Skill[i] = LinkImage("font_skill_" + i);
				}

				Img.Ary_SuperRoleDes = new Image[2];
				for (Int32 i = 0; i < 2; i++)
				{
					// font_magnet_1 and font_magnet_2 are stored at indices 0 and 1.
					Img.Ary_SuperRoleDes[i] = LinkImage("font_magnet_" + (1 + i));
				}

				Img.Ary_Dirty = new Image[3];
				for (Int32 i = 0; i < Img.Ary_Dirty.Length; i++)
				{
					Img.Ary_Dirty[i] = LinkImage("icon_update_" + (i + 1));
				}
				// The Img.Dirty_* fields are read from Img.Ary_Dirty the same way as the Fnt ones:
				// Mission is icon_update_1, Achieve is icon_update_2 and Lottery is icon_update_3.
				Img.Dirty_Mission			= Img.Ary_Dirty[0];
				Img.Dirty_Achieve			= Img.Ary_Dirty[1];
				Img.Dirty_Lottery			= Img.Ary_Dirty[2];

				Img.Ary_Dot_Dark = new Image[8];
				for (Int32 i = 0; i < Img.Ary_Dot_Dark.Length; i++)
				{
					Img.Ary_Dot_Dark[i] = LinkImage("fbg_dark-dot_" + (i + 1));
				}

				// Achievement completion labels are font_ag_1 to font_ag_4, and mission completion
				// labels below are font_mc_1 to font_mc_4.
				Img.Ary_AchiComp = new Image[Count_Complete];
				for (Int32 i = 0; i < Img.Ary_AchiComp.Length; i++)
				{
					Img.Ary_AchiComp[i] = LinkImage("font_ag_" + (i + 1));
				}
				Img.Ary_MissComp = new Image[Count_Complete];
				for (Int32 i = 0; i < Img.Ary_MissComp.Length; i++)
				{
					Img.Ary_MissComp[i] = LinkImage("font_mc_" + (i + 1));
				}

				Img.Ary_Param_Deco = new Image[Count_Param];
				Img.Ary_Param_Max = new Image[Count_Param];
				Img.Ary_Param_Now = new Image[Count_Param];
				// One loop fills the three parameter image arrays, so index i in each uses suffix
				// i + 1. For example, slot 0 is icon31_param-deco_1, fbg31_param-max_1 and
				// fbg31sub_param-now_1.
				for (Int32 i = 0; i < Count_Param; i++)
				{
					Img.Ary_Param_Deco[i]	= LinkImage("icon31_param-deco_" + (i + 1));
					Img.Ary_Param_Max[i]	= LinkImage("fbg31_param-max_" + (i + 1));
					Img.Ary_Param_Now[i]	= LinkImage("fbg31sub_param-now_" + (i + 1));
				}

				// The stars and their flash images are both sized by Count_Param, so star i and
				// flash i share suffix i + 1.
				Img.Ary_Star = new Image[Count_Param];
				for (int i = 0; i < Img.Ary_Star.Length; i++)
				{
					Img.Ary_Star[i] = LinkImage("fbg_star_" + (1 + i));
				}

				Img.Ary_StarFlash = new Image[Count_Param];
				for (int i = 0; i < Img.Ary_StarFlash.Length; i++)
				{
					Img.Ary_StarFlash[i] = LinkImage("flash_star_" + (1 + i));
				}

				Img.Ary_BG					= new Image[4];
				for (Int32 i=0; i<Img.Ary_BG.Length; i++)
				{
					Img.Ary_BG[i]			= LinkImage("img_bg_" + (i + 1));
				}

				Img.Ary_Snow				= new Image[5];
				// The snow loop starts at 1, so slots 1 to 4 get fbg_snow_1 to fbg_snow_4. Slot 0
				// is filled afterwards with fbg_snow_story, and without that assignment it would
				// stay null.
				for(Int32 i=1; i<Img.Ary_Snow.Length; i++)
				{
					Img.Ary_Snow[i]			= LinkImage("fbg_snow_" + (i));
				}
				Img.Ary_Snow[0]				= LinkImage("fbg_snow_story");

                Img.Ufrm_Lantern_Left = LinkImage("ufrm_lantern_left");
				Img.Ufrm_Lantern_Rigth = LinkImage("ufrm_lantern_right");

				Num.Point_Cur				= LinkNumber("number_point_cur");
				Num.Point_Slash				= LinkNumber("number_point_slash");
				Num.Point_Max				= LinkNumber("number_point_max");
				Num.Price_Diamond			= LinkNumber("number_price_diamond");
				Num.Price_Gold				= LinkNumber("number_price_gold");
				// Parameter and price numbers line up with the level-up buttons, with slot i using
				// suffix i + 1 in every one of these arrays.
				Num.Ary_Param = new Number[Count_Param];
				for (Int32 i = 0; i < Num.Ary_Param.Length; i++)
				{
					Num.Ary_Param[i]		= LinkNumber("number_param_" + (i + 1));
				}
				Num.Ary_Price = new Number[Count_Param];
				for (Int32 i = 0; i < Num.Ary_Price.Length; i++)
				{
					Num.Ary_Price[i]		= LinkNumber("number_price_" + (i + 1));
				}

				// These regions come from LinkDialog and are typed Boundable rather than Image.
				// They are bound last, after all images and numbers.
				RotateRegion				= LinkDialog("btn_rotate-chara");

				Shelter_1					= LinkDialog("shelter_1");
				Shelter_2					= LinkDialog("shelter_2");

				Shelter_Dlg					= LinkDialog("shelter13v_1");

				Dlg_Main					= LinkDialog("dlg13v_main");
				Dlg_Sub						= LinkDialog("dlg33hv_sub");
				Dlg_SubLSP					= LinkDialog("dlg33hv_sub-lsp");
			}

			public class BtnColl
			{
				public Button Achieve;
				public Button Mission;
				public Button Lottery;
				public Button Challenge;
				public Button Chara;
				public Button Item;
				public Button Deposer;
				public Button Shoot;
				public Button Quick;
				public Button CharaDetail;
				public Button Arrow_Left;
				public Button Arrow_Right;
				public Button Upgrade;
				public Button Next;
				public Button Lock_Chara;
				public Button Gift;

				public Button[] Ary_LevelUp;
				public Button[] Ary_LevelUp_Disabled;
				public Button[] Ary_Gift;
			}

			public class FntColl
			{
				public Image CharaDesc;
				public Image Day2Present;
				public Image NotForSale;
				public Image UnlockChase;
				public Image PriceScale;
				public Image Upgrade_All;
				public Image Upgrade_1;
				public Image Upgrade_2;
				public Image AllLevelMax;

				public Image Dirty_Achieve;
				public Image Dirty_Mission;
				public Image Dirty_Lottery;
				public Image[] Ary_Dirty;
			}

			public class ImgColl
			{
				public Image BG_H;
				public Image GiftBG;
				public Image Lock_Chase;
				public Image Lock_Deposer;
				public Image Dirty_Achieve;
				public Image Dirty_Mission;
				public Image Dirty_Lottery;
				public Image Dot_Light;
				public Image PriceUnit_Diamond;
				public Image PriceUnit_Gold;
				public Image Arrow_Upgrade;
				public Image Missile3x;
				public Image Magnet;
				public Image Arrow_up;
				public Image Banger_Left;
				public Image Banger_Right;
				public Image Challenge;
				public Image Item_1;
				public Image Item_2;
				public Image[] Ary_Lantern_Left;
				public Image[] Ary_Lantern_Right;
				public Image[] Ary_Arrow_Left;
				public Image[] Ary_Arrow_Right;
				public Image[] Ary_Skill;
				public Image[] Ary_Dot_Dark;
				public Image[] Ary_SuperRoleDes;
				public Image[] Ary_Param_Deco;
				public Image[] Ary_Param_Max;
				public Image[] Ary_Param_Now;
				public Image[] Ary_Dirty;
				public Image[] Ary_AchiComp;
				public Image[] Ary_MissComp;
				public Image[] Ary_Star;
				public Image[] Ary_StarFlash;
				public Image[] Ary_BG;
				
				public Image[] Ary_Snow;
				public Image Ufrm_Lantern_Left;
				public Image Ufrm_Lantern_Rigth;
			}

			public class NumColl
			{
				public Number Point_Cur;
				public Number Point_Slash;
				public Number Point_Max;
				public Number Price_Diamond;
				public Number Price_Gold;
				public Number[] Ary_Param;
				public Number[] Ary_Price;
			}
		} // class Page_Main
	} // public partial class UI3D : QUALARA.UICore


	public partial class UI3D
	{
		/// <summary>
		/// Character page. The GOPrefix constants are name stems that Init joins with a 0-based or
		/// 1-based counter, and the GOName constants name single objects.
		/// </summary>
		public class Page_Chara : Page
		{
			#region ... Interface ...
			public const String GOSuffix				= "chara";
			public const String GOPrefix_Font_Descrip	= "font_descrip_chara_";
			public const String GOPrefix_Font_Full		= "font_full_";
			public const String GOPrefix_Font_Name		= "font_name_";
			public const String GOPrefix_Font_Upgrade_Img = "fbg_upgrade_";
			public const String GOPrefix_Font_Upgrade_Font = "font_upgrade_";
			public const String GOPrefix_Num_Param_Old	= "number_param_old_";
			public const String GOPrefix_Num_Param_New	= "number_param_new_";
			public const String GOPrefix_Num_Upgrade	= "number_upgrade_";

			public const String GOName_Btn_LeftArrow	= "btn_arrow_left";
			public const String GOName_Btn_RightArrow	= "btn_arrow_right";
			public const String GOName_Percent_Gold		= "font_percent_gold";
			public const String GOName_Percent_Skill	= "font_percent_skill";
			public const String GOName_Second			= "font_second";
			public const String GOName_Icon_Price_Diamond = "icon_price_diamond";
			public const String GOName_Icon_Price_Gold	= "icon_price_gold";

			public const Int32 Count_Param				= 5;
			public const Int32 Count_Skill				= 5;

			#endregion // ... Interface ...

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Next					= LinkButton("btn31h_next");
				Btn.NextFull				= LinkButton("btn31h_all");
				Btn.LeftArrow				= LinkButton(GOName_Btn_LeftArrow);
				Btn.RightArrow				= LinkButton(GOName_Btn_RightArrow);

				// Btn.Ary_Full holds images named img31_full_n even though it sits in the button
				// holder. The upgrade buttons carry their 0-based slot in Index, which is set
				// without a null check.
				Btn.Ary_Full = new Image[Count_Param];
				Btn.Ary_Upgrade = new Button[Count_Param];
				for (Int32 i=0; i<Count_Param; i++)
				{
					Btn.Ary_Full[i]         = LinkImage("img31_full_" + (i + 1));
					Btn.Ary_Upgrade[i]		= LinkButton("btn31_upgrade_" + (i + 1));
					Btn.Ary_Upgrade[i].Index	= i;
				}

				Btn.Lock					= LinkButton("btn_lock");
				// UpgradeAll is bound to btn31h_all, the same object name as NextFull above.
				Btn.UpgradeAll				= LinkButton("btn31h_all");

				// Both arrows get the Arrow sound type only when both exist. If either one is
				// missing, neither arrow is changed.
				if (null != Btn.RightArrow && null != Btn.LeftArrow)
				{
					Btn.LeftArrow.SeType	= Btn.RightArrow.SeType = SE_Type.Arrow;
				}

				Img.Dlg						= LinkImage("dlg2_2");
				Img.Buy_1					= LinkImage("font_buy_1");
				Img.Buy_2					= LinkImage("font_buy_2");
				Img.Select_1				= LinkImage("font_select_1");
				Img.Select_2				= LinkImage("font_select_2");
				Img.Lottery_1				= LinkImage("font_lottery_1");
				Img.Lottery_2				= LinkImage("font_lottery_2");
				Img.Using					= LinkImage("font_using");
				Img.Current					= LinkImage("font_current");
				Img.Lottery					= LinkImage("font_lottery");
				Img.Day2Present				= LinkImage("font_day2present");
				Img.NotForSale				= LinkImage("font_notforsale");
				Img.UnlockChase				= LinkImage("font_unlock-chase");
				Img.Price_Diamond			= LinkImage(GOName_Icon_Price_Diamond);
				Img.Price_Gold				= LinkImage(GOName_Icon_Price_Gold);
				Img.Percent_Gold			= LinkImage(GOName_Percent_Gold);
				Img.Percent_Skill			= LinkImage(GOName_Percent_Skill);
				Img.Second					= LinkImage(GOName_Second);

				Img.Percent_Gold_Now		= LinkImage("font_percent_gold_now");
				Img.Percent_Skill_Now		= LinkImage("font_percent_skill_now");
				Img.Second_Skill_Now		= LinkImage("font_second_skill_now");

				// Skill images are 0-based, font_skill_0 to font_skill_4.
				Img.Ary_Skill = new Image[Count_Skill];
				for (Int32 i=0; i<Count_Skill; i++)
				{
					Img.Ary_Skill[i]		= LinkImage("font_skill_" + i);
				}

				Img.Ary_Descrip = new Image[8];
				Img.Ary_Name = new Image[8];
				// Names and descriptions for eight characters use 0-based suffixes, from
				// font_name_0 and font_descrip_chara_0 to _7, so the index equals the suffix.
				for (Int32 i=0; i<8; i++)
				{
					Img.Ary_Name[i]			= LinkImage(GOPrefix_Font_Name + i);
					Img.Ary_Descrip[i]		= LinkImage(GOPrefix_Font_Descrip + i);
				}

				Img.Ary_Full = new Image[Count_Param];
				Img.Ary_Upgrade_Font_1 = new Image[Count_Param];
				Img.Ary_Upgrade_Font_2 = new Image[Count_Param];
				Img.Ary_Upgrade_Img = new Image[Count_Param];
				// For parameter slot i the names use n = i + 1. Slot 2, for example, links
				// font_full_3, font_upgrade_3_1, font_upgrade_3_2 and fbg_upgrade_3.
				for (Int32 i=0; i<Count_Param; i++)
				{
					Img.Ary_Full[i]			= LinkImage(GOPrefix_Font_Full + (i + 1));

					Img.Ary_Upgrade_Font_1[i] = LinkImage(GOPrefix_Font_Upgrade_Font + (i+1) + "_1");
					Img.Ary_Upgrade_Font_2[i] = LinkImage(GOPrefix_Font_Upgrade_Font + (i + 1) + "_2");
					Img.Ary_Upgrade_Img[i]   = LinkImage(GOPrefix_Font_Upgrade_Img + (i + 1));
				}

				Img.Ary_SuperRoleDes = new Image[2];
				for (Int32 i = 0; i < 2; i++)
				{
					Img.Ary_SuperRoleDes[i] = LinkImage("font_magnet_" + (1 + i));
				}

				Img.dlg2_2 = LinkImage("dlg33_2");
				// Eight role stars are linked, icon_star_1 to icon_star_8 at indices 0 to 7.
				Img.RoleStar = new Image[8];
				for (int i=0; i<8; i++)
					Img.RoleStar[i] = LinkImage("icon_star_" + (1 + i));

				Num.Price					= LinkNumber("number_price");
				Num.Point					= LinkNumber("number_point");
				Num.Ary_Param_Old = new Number[Count_Param];
				Num.Ary_Param_New = new Number[Count_Param];
				// Ary_Upgrade uses a literal size 5 but is filled by the Count_Param loop, so it
				// must stay at least Count_Param long or the loop goes past its end.
				Num.Ary_Upgrade = new Number[5];
				for (Int32 i=0; i<Count_Param; i++)
				{
					Num.Ary_Param_Old[i]	= LinkNumber(GOPrefix_Num_Param_Old + (i + 1));
					Num.Ary_Param_New[i]	= LinkNumber(GOPrefix_Num_Param_New + (i + 1));
					Num.Ary_Upgrade[i]      = LinkNumber(GOPrefix_Num_Upgrade + (i + 1));
				}
			}

			public class NumColl
			{
				public Number Price;
				public Number Point;
				public Number[] Ary_Param_Old;
				public Number[] Ary_Param_New;
				public Number[] Ary_Upgrade;
			}

			public class ImgColl
			{
				public Image Dlg;
				public Image Buy_1;
				public Image Buy_2;
				public Image Select_1;
				public Image Select_2;
				public Image Lottery_1;
				public Image Lottery_2;
				public Image Using;
				public Image Current;
				public Image Lottery;
				public Image Day2Present;
				public Image NotForSale;
				public Image UnlockChase;
				public Image Price_Diamond;
				public Image Price_Gold;
				public Image Percent_Gold;
				public Image Percent_Skill;
				public Image Second;
				public Image Percent_Gold_Now;
				public Image Percent_Skill_Now;
				public Image Second_Skill_Now;
				public Image[] Ary_Descrip;
				public Image[] Ary_Full;
				public Image[] Ary_Name;
				public Image[] Ary_Skill;
				public Image[] Ary_Upgrade_Font_1;
				public Image[] Ary_Upgrade_Font_2;
				public Image[] Ary_Upgrade_Img;
				public Image[] Ary_SuperRoleDes;
				public Image dlg2_2;
				public Image[] RoleStar;
			}

			public class BtnColl
			{
				public Button Lock;
				public Button UpgradeAll;
				public Button LeftArrow;
				public Button RightArrow;
				public Image[] Ary_Full;
				public Button[] Ary_Upgrade;
				public Button Next;
				public Button NextFull;
			}
		}
	}


	public partial class UI3D
	{
		/// <summary>
		/// Only the input box and the OK button are bound. The image and number holders are empty.
		/// </summary>
		public class Page_Exchange : Page
		{
			public const string GOSuffix = "exchange";

			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();
			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.InputBox = LinkButton("btn_input");
				Btn.OK = LinkButton("btn_ok");
			}

			public class ImgColl
			{
			}

			public class BtnColl
			{
				public Button InputBox;
				public Button OK;
			}

			public class NumColl
			{
			}
		}
	}

	public partial class UI3D
	{
		/// <summary>
		/// Shared base for the pe-* pages. It binds Buy, Close and Pay_360, and each subclass calls
		/// base.Init before linking its own numbers, so all of them have these three buttons.
		/// </summary>
		public class Page_PE : Page
		{
			public BtnColl Btn = new BtnColl();

			public ImgColl Img = new ImgColl();

			public override void Init()
			{
				base.Init();

				Btn.Buy						= LinkButton("btn31h_buy");
				Btn.Close					= LinkButton("btn_close");
				Btn.Pay_360					= LinkButton("btn_360");
			}

			/// <summary>
			/// Returns the name unchanged, replacing whatever mapping the base Page applies, so
			/// object names are used as given.
			/// </summary>
			public override string TextureName(string p_name) { return p_name; }

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Pay_360;
			}

			public class ImgColl
			{
			}
		}

		/// <summary>
		/// Adds the diamond, gold and medal counts plus the four item counts (boost, missile,
		/// shield, stealth) to the shared buttons.
		/// </summary>
		public class Page_PE_B : Page_PE
		{
			public const string GOSuffix = "pe-b";

			public NumColl Num = new NumColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Num.Diamond					= LinkNumber("number_diamond_count");
				Num.Gold					= LinkNumber("number_gold_count");
				Num.Medal					= LinkNumber("number_medal");
				Num.Boost					= LinkNumber("number_boost");
				Num.Missile					= LinkNumber("number_missile");
				Num.Shield					= LinkNumber("number_shield");
				Num.Stealth					= LinkNumber("number_stealth");
			}

			public class NumColl
			{
				public Number Diamond;
				public Number Gold;
				public Number Medal;
				public Number Boost;
				public Number Missile;
				public Number Shield;
				public Number Stealth;
			}
		}

		public class Page_PE_B_inGame : Page_PE_B
		{
			/// <summary>
			/// Same bindings as Page_PE_B. Only the scene becomes "game".
			/// </summary>
			public Page_PE_B_inGame() : base() { m_Scene = "game"; }
		}

		/// <summary>
		/// Shows only gold and medal counts on top of the shared buttons.
		/// </summary>
		public class Page_PE_C : Page_PE
		{
			public const string GOSuffix = "pe-c";

			public NumColl Num = new NumColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Num.Gold					= LinkNumber("number_gold_count");
				Num.Medal					= LinkNumber("number_medal");
			}

			public class NumColl
			{
				public Number Gold;
				public Number Medal;
			}
		}

		public class Page_PE_C_inGame : Page_PE_C
		{
			/// <summary>
			/// Same bindings as Page_PE_C, in the "game" scene.
			/// </summary>
			public Page_PE_C_inGame() : base() { m_Scene = "game"; }
		}

		/// <summary>
		/// Shows the four item counts only, with no currency numbers.
		/// </summary>
		public class Page_PE_I : Page_PE
		{
			public const string GOSuffix = "pe-i";

			public NumColl Num = new NumColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Num.Boost					= LinkNumber("number_boost");
				Num.Missile					= LinkNumber("number_missile");
				Num.Shield					= LinkNumber("number_shield");
				Num.Stealth					= LinkNumber("number_stealth");
			}

			public class NumColl
			{
				public Number Boost;
				public Number Missile;
				public Number Shield;
				public Number Stealth;
			}
		}

		public class Page_PE_I_inGame : Page_PE_I
		{
			/// <summary>
			/// Same bindings as Page_PE_I, in the "game" scene.
			/// </summary>
			public Page_PE_I_inGame() : base() { m_Scene = "game"; }
		}

		public class Page_PE_N : Page_PE
		{
			public const string GOSuffix = "pe-n";

			/// <summary>
			/// These animation fields are static, so every Page_PE_N instance shares one zoom
			/// cycle. Framemove leaves them as they are while the page is hidden.
			/// </summary>
			public static Boolean Backward = false;
			public static Boolean Wait = false;
			public static float WaitBegin = 0.0f;
			public static float Zoom = 0.0f;

			/// <summary>
			/// This Img field hides Page_PE.Img. Through a Page_PE reference, the base's empty
			/// holder is seen instead of this one.
			/// </summary>
			public ImgColl Img = new ImgColl();
			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Img.Flower					= LinkImage("fbg_flower");
				Num.Gold					= LinkNumber("number_gold_count");
				Num.Boost					= LinkNumber("number_boost");
				Num.Missile					= LinkNumber("number_missile");
				Num.Shield					= LinkNumber("number_shield");
				Num.Stealth					= LinkNumber("number_stealth");
			}

			#region ... Framemove ...
			/// <summary>
			/// Pulses the flower image. Zoom rises at Enlarge.Speed per second up to Enlarge.Limit,
			/// then falls at Shrink.Speed down to -Shrink.Limit, pauses for Shrink.Wait seconds and
			/// rises again. The scale applied on all three axes is 1 + Zoom.
			/// </summary>
			public override void Framemove()
			{
				base.Framemove();

				// base.Framemove runs even while the page is hidden. Only the animation is
				// skipped.
				if (!m_Visible)
					return;

				// Once set, Wait stays true, so this check only holds the animation during the
				// Shrink.Wait seconds after WaitBegin. After that the rise resumes, because
				// Backward is already false.
				if (Wait && Time.time - WaitBegin < UI_Cfg.Buy.Shrink.Wait)
					return;

				if (Backward)
				{
					// Multiplying by Time.deltaTime makes the rate per second rather than per
					// frame. For example, with Shrink.Speed 0.5 and a 0.02 s frame, Zoom drops by
					// 0.01.
					Zoom -= Time.deltaTime * UI_Cfg.Buy.Shrink.Speed;

					if (Zoom <= -UI_Cfg.Buy.Shrink.Limit)
					{
						// Clamping removes the last frame's overshoot. Reaching the lower limit
						// starts the pause and turns the motion back upward.
						Zoom = -UI_Cfg.Buy.Shrink.Limit;

						Wait = true;
						WaitBegin = Time.time;
						Backward = false;
					}
				}
				else
				{
					Zoom += Time.deltaTime * UI_Cfg.Buy.Enlarge.Speed;

					if (Zoom >= UI_Cfg.Buy.Enlarge.Limit)
					{
						// Reaching the upper limit clamps Zoom and flips straight to shrinking,
						// with no pause at the top.
						Zoom = UI_Cfg.Buy.Enlarge.Limit;

						Backward = true;
					}
				}

				// Zoom -0.1 gives a scale of 0.9, and Zoom 0.2 gives 1.2. A Zoom of -1 would
				// collapse the image to zero size.
				float scale = 1.0f + Zoom;
				Img.Flower.TF.localScale = new Vector3(scale, scale, scale);
			}
			#endregion //... Framemove ...

			public class ImgColl
			{
				public Image Flower;
			}

			public class NumColl
			{
				public Number Gold;
				public Number Boost;
				public Number Missile;
				public Number Shield;
				public Number Stealth;
			}
		}

		/// <summary>
		/// Links the normal and the 360off value texts side by side. Init leaves the choice of
		/// which to show to the caller. This Img also hides Page_PE.Img.
		/// </summary>
		public class Page_PE_S : Page_PE
		{
			public const string GOSuffix = "pe-s";

			public ImgColl Img = new ImgColl();
			public NumColl Num = new NumColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Img.Value1					= LinkImage("font_value_1");
				Img.Value2					= LinkImage("font_value_2");
				Img.Value1_360Off			= LinkImage("font_value_1_360off");
				Img.Value2_360Off			= LinkImage("font_value_2_360off");
				Num.Boost					= LinkNumber("number_boost");
				Num.Missile					= LinkNumber("number_missile");
				Num.Shield					= LinkNumber("number_shield");
				Num.Stealth					= LinkNumber("number_stealth");
			}

			public class ImgColl
			{
				public Image Value1;
				public Image Value2;
				public Image Value1_360Off;
				public Image Value2_360Off;
			}

			public class NumColl
			{
				public Number Boost;
				public Number Missile;
				public Number Shield;
				public Number Stealth;
			}

		}

		/// <summary>
		/// Carries diamond and gold counts plus the four item counts, but no medal count, unlike
		/// Page_PE_B.
		/// </summary>
		public class Page_PE_U : Page_PE
		{
			public const string GOSuffix = "pe-u";

			public NumColl Num = new NumColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Num.Diamond					= LinkNumber("number_diamond_count");
				Num.Gold					= LinkNumber("number_gold_count");
				Num.Boost					= LinkNumber("number_boost");
				Num.Missile					= LinkNumber("number_missile");
				Num.Shield					= LinkNumber("number_shield");
				Num.Stealth					= LinkNumber("number_stealth");
			}

			public class NumColl
			{
				public Number Diamond;
				public Number Gold;
				public Number Boost;
				public Number Missile;
				public Number Shield;
				public Number Stealth;
			}
		}

		public class Page_PE_U_inGame : Page_PE_U
		{
			/// <summary>
			/// Same bindings as Page_PE_U, in the "game" scene. UI3D stores it in a field typed
			/// Page_PE_U.
			/// </summary>
			public Page_PE_U_inGame() : base() { m_Scene = "game"; }
		}

		public class Page_PE_Y : Page_PE
		{
			public const string GOSuffix = "pe-y";

			/// <summary>
			/// This Img hides Page_PE.Img. On a Page_PE_Y reference it is the holder with the
			/// chara, flash, guider, header and value images, while a Page_PE reference still sees
			/// the base one.
			/// </summary>
			public ImgColl Img = new ImgColl();
			public NumColl Num = new NumColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// Every image comes as a default and a _spring pair, and both are linked so the
				// caller can pick one set without relinking.
				Img.Chara					= LinkImage("fbg2_chara");
				Img.Chara_Spring			= LinkImage("fbg2_chara_spring");
				Img.Flash					= LinkImage("flash_chara");
				Img.Flash_Spring			= LinkImage("flash_chara_spring");
				Img.Guider					= LinkImage("fbg_guider");
				Img.Guider_Spring			= LinkImage("fbg_guider_spring");
				Img.Header					= LinkImage("font_header");
				Img.Header_Spring		= LinkImage("font_header_spring");
				Img.ValueName				= LinkImage("font_value_name");
				Img.ValuePrice				= LinkImage("font_value_price");
				Img.ValueName_Spring = LinkImage("font_value_name_spring");
				Img.ValuePrice_Spring = LinkImage("font_value_price_spring");
				Num.Medal					= LinkNumber("number_medal");
				Num.Boost					= LinkNumber("number_boost");
				Num.Missile					= LinkNumber("number_missile");
				Num.Shield					= LinkNumber("number_shield");
				Num.Stealth					= LinkNumber("number_stealth");
			}

			/// <summary>
			/// Derives from the empty Page_PE.ImgColl. It can therefore be used wherever that base
			/// holder type is expected.
			/// </summary>
			public class ImgColl : UI3D.Page_PE.ImgColl
			{
				public Image Chara;
				public Image Flash;
				public Image Guider;
				public Image Header;
				public Image ValueName;
				public Image ValuePrice;
				public Image Chara_Spring;
				public Image Flash_Spring;
				public Image Guider_Spring;
				public Image Header_Spring;
				public Image ValueName_Spring;
				public Image ValuePrice_Spring;
			}

			public class NumColl
			{
				public Number Medal;
				public Number Boost;
				public Number Missile;
				public Number Shield;
				public Number Stealth;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Quick : Page
		{
			#region ... Interface ...
			public const string GOSuffix = "quick";

			public const string GOName_Icon_Lock = "icon_lock";
			public const string GOName_Img_SpeedRace = "font_mode_1";
			public const string GOName_Img_TimeAttack = "font_mode_2";
			public const string GOName_Img_Knockout = "font_mode_3";
			public const string GOName_Img_Selected_SpeedRace = "font_mode_selected_1";
			public const string GOName_Img_Selected_TimeAttack = "font_mode_selected_2";
			public const string GOName_Img_Selected_Knockout = "font_mode_selected_3";

			public const string GOPrefix_Icon_Star_On	= "icon_star_on_";
			public const string GOPrefix_Icon_Star_Off	= "icon_star_off_";
			public const string GOPrefix_Font_ArenaName	= "font_arena_";
			public const string GOPrefix_Font_Term		= "font_term_";

			public const Int32 Count_Term				= 6;
			private const Int32 Count_Star				= 3;

			#endregion // ... Interface ...

			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();
			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// Each mode has a normal and a selected button and matching text images, so a
				// caller can swap the two by mode.
				Btn.SpeedRace				= LinkButton("btn_mode_1");
				Btn.TimeAttack				= LinkButton("btn_mode_2");
				Btn.Knockout				= LinkButton("btn_mode_3");
				Btn.Selected_SpeedRace		= LinkButton("btn_mode_selected_1");
				Btn.Selected_TimeAttack		= LinkButton("btn_mode_selected_2");
				Btn.Selected_Knockout		= LinkButton("btn_mode_selected_3");

				Btn.Next					= LinkButton("btn31h_next");
				Btn.LeftArrow				= LinkButton("btn_arrow_left");
				Btn.RightArrow				= LinkButton("btn_arrow_right");
				
				// Both arrows are dereferenced without a null check. If LinkButton returns null
				// for btn_arrow_left or btn_arrow_right, this line throws a
				// NullReferenceException.
				Btn.RightArrow.SeType		= Btn.LeftArrow.SeType = SE_Type.Arrow;

				Img.Lock					= LinkImage(GOName_Icon_Lock);
				Img.SpeedRace				= LinkImage(GOName_Img_SpeedRace);
				Img.TimeAttack				= LinkImage(GOName_Img_TimeAttack);
				Img.Knockout				= LinkImage(GOName_Img_Knockout);
				Img.Selected_SpeedRace		= LinkImage(GOName_Img_Selected_SpeedRace);
				Img.Selected_TimeAttack		= LinkImage(GOName_Img_Selected_TimeAttack);
				Img.Selected_Knockout		= LinkImage(GOName_Img_Selected_Knockout);
				Img.Arena					= LinkImage("img_arena");

				// Arena names use 0-based suffixes, font_arena_0 to font_arena_4, so the index
				// equals the suffix.
				Img.Ary_ArenaName = new Image[5];
				for (Int32 i=0; i<Img.Ary_ArenaName.Length; i++)
				{
					Img.Ary_ArenaName[i]	= LinkImage(GOPrefix_Font_ArenaName + i);
				}

				Img.Ary_Star_On = new Image[Count_Star];
				Img.Ary_Star_Off = new Image[Count_Star];
				// Stars on and off are paired by index with 1-based names, so index 0 is
				// icon_star_on_1 and icon_star_off_1.
				for (Int32 i = 0; i < Count_Star; i++)
				{
					Img.Ary_Star_On[i]		= LinkImage(GOPrefix_Icon_Star_On + (i + 1));
					Img.Ary_Star_Off[i]		= LinkImage(GOPrefix_Icon_Star_Off + (i + 1));
				}

				Img.Term_Rank				= LinkImage("font_term_rank");
				Img.Term_Time				= LinkImage("font_term_time");

				Num.Record					= LinkNumber("number_record");
				Num.Term_Time				= LinkNumber("number_term_time");
			}

			public class ImgColl
			{
				public Image Lock;
				public Image SpeedRace;
				public Image TimeAttack;
				public Image Knockout;
				public Image Selected_SpeedRace;
				public Image Selected_TimeAttack;
				public Image Selected_Knockout;
				public Image Term_Rank;
				public Image Term_Time;
				public Image Arena;
				public Image[] Ary_ArenaName;
				public Image[] Ary_Star_On;
				public Image[] Ary_Star_Off;
			}

			public class BtnColl
			{
				public Button SpeedRace;
				public Button TimeAttack;
				public Button Knockout;
				public Button Selected_SpeedRace;
				public Button Selected_TimeAttack;
				public Button Selected_Knockout;
				public Button Next;
				public Button LeftArrow;
				public Button RightArrow;
			} // public class BtnColl

			public class NumColl
			{
				public Number Record;
				public Number Term_Time;
			} // public class NumColl
		} // public class Page_Quick
	} // public partial class UI3D


	public partial class UI3D
	{
		public class Page_Ranking : Page
		{
			#region ... Interface ...
			public const string GOSuffix = "ranking";

			/// <summary>
			/// Count_Rank sizes the small rank photo array. Count_Arena sizes the preview buttons
			/// and arena names.
			/// </summary>
			public const Int32 Count_Rank = 3;
			public const Int32 Count_Arena = 5;
			#endregion //... Interface ...
			public BtnColl Btn = new BtnColl();

			public FntColl Fnt = new FntColl();

			public ImgColl Img = new ImgColl();

			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Next					= LinkButton("btn31h_next");
				
				Btn.Ary_Arena = new Button[Count_Arena];
				for(Int32 i=0; i<Btn.Ary_Arena.Length; i++)
				{
					// Preview buttons are 0-based, btn_preview_0 to btn_preview_4, with Index
					// equal to the suffix. Index is set without a null check.
					Btn.Ary_Arena[i]		= LinkButton("btn_preview_" + (i));
					Btn.Ary_Arena[i].Index	= i;
				}
				
				Fnt.Ary_ArenaName = new Image[Count_Arena];
				// Arena names here are also 0-based, font_arena_0 to font_arena_4. The block below
				// binds font_arena_1 to _4 again into named fields.
				for (Int32 i = 0; i < Fnt.Ary_ArenaName.Length; i++)
				{
					Fnt.Ary_ArenaName[i]	= LinkImage("font_arena_" + i);
				}
				Fnt.OneWLineName = LinkImage("font_adm-line-name");
				Fnt.OneWLineDes = new Image[2];
				for (Int32 i = 0; i < Fnt.OneWLineDes.Length; i++)
				{
					// The two description lines are font_adm-line-desc_1 and _2, stored at indices
					// 0 and 1.
					Fnt.OneWLineDes[i]		= LinkImage("font_adm-line-desc_" + (i + 1));
				}


				Img.Photo_L					= LinkImage("fbg2_photo");
				Img.Photo_S					= LinkImage("fbg2_mark_adm-line");
				Img.NetSync					= LinkImage("icon_net-sync");

				Img.Ary_Photo_S = new Image[Count_Rank];
				for (Int32 i=0; i<Img.Ary_Photo_S.Length; i++)
				{
					// The three rank marks are fbg2_mark_rank_1 to _3 at indices 0 to 2.
					Img.Ary_Photo_S[i]		= LinkImage("fbg2_mark_rank_" + (i + 1));
				}

                // index steps from 1 to 4, and each step pairs icon_lock_n with font_arena_n of
                // the same n. Step 1 sets WestTownLock and ChinaTownFontDes, step 2
                // EmeraldStarLock and MountainFontDes, step 3 MountainLock and EmeraldStarFontDes,
                // and step 4 ChinaTownLock and WestTownFontDes.
                Int32 index = 1;
                Img.WestTownLock = LinkImage("icon_lock_" + (index));
				Img.ChinaTownFontDes = LinkImage("font_arena_" + (index));

                index++;

				Img.EmeraldStarLock = LinkImage("icon_lock_" + (index));
				Img.MountainFontDes = LinkImage("font_arena_" + (index));

                index++;

				Img.MountainLock = LinkImage("icon_lock_" + (index));
				Img.EmeraldStarFontDes = LinkImage("font_arena_" + (index));

                index++;

				Img.ChinaTownLock = LinkImage("icon_lock_" + (index));
				Img.WestTownFontDes = LinkImage("font_arena_" + (index));

				Img.Halo					= LinkImage("fbg_halo");
				Img.SelfNotServer			= LinkImage("font_fail");

				Img.OneWBG					= LinkImage("fbg33_adm-line_1");
				Img.OneWBGFront				= LinkImage("fbg33_adm-line_2");

				Img.OneWBGLine = LinkImage("fbg2_rank-sep_adm-line");
				// The remaining-times and again-with-diamond texts use unnumbered names, unlike
				// the per-slot names on Page_Deposer.
				Img.LeftTimesFont01 = LinkImage("font_remain");
				Img.LeftTimesFont02 = LinkImage("font_times");
				Img.LeftDiamond = LinkImage("fbg2_diamond");
				Img.LeftDiaFont = LinkImage("font_again");

				Num.LeftTimes = LinkNumber("number_remain");
				Num.DiamondNums = LinkNumber("number_diamond");
				Num.OneWCount				= LinkNumber("number_adm-line_count");
				Num.OneWRank				= LinkNumber("number_adm-line_rank");
				Num.OneWRecord				= LinkNumber("number_adm-line_time");

                // index is reset to 1 and stepped, so the three server rank numbers bind
                // number_rank_1 to number_rank_3 in order.
                index = 1;

				Num.ServerRankRecord1		= LinkNumber("number_rank_" + (index));
                
                index++;

				Num.ServerRankRecord2		= LinkNumber("number_rank_" + (index));

                index++;

				Num.ServerRankRecord3		= LinkNumber("number_rank_" + (index));
				Num.ServerSelfRank			= LinkNumber("number_cur-rank");
				Num.ServerSelfRankRecord	= LinkNumber("number_record");
			}

			public class BtnColl
			{
				public Button Next;
				public Button[] Ary_Arena;
			}

			public class ImgColl
			{
				public Image Photo_L;

				public Image Photo_S;

				public Image NetSync;

				public Image[] Ary_Photo_S;

				public Image Halo;

				public Image ForestLock;
				public Image ChinaTownLock;
				public Image MountainLock;
				public Image EmeraldStarLock;
				public Image WestTownLock;

				public Image ForestFontDes;
				public Image ChinaTownFontDes;
				public Image MountainFontDes;
				public Image EmeraldStarFontDes;
				public Image WestTownFontDes;

				// no server
				public Image SelfNotServer;

				public Image OneWBG;
				public Image OneWBGFront;
				public Image OneWBGLine;
				public Image LeftTimesFont01;
				public Image LeftTimesFont02;
				public Image LeftDiamond;
				public Image LeftDiaFont;
				
			} // public class ImgColl

			public class FntColl
			{
				public Image[] Ary_ArenaName;

				public Image OneWLineName;
				public Image[] OneWLineDes;
			} // public class FntColl

			public class NumColl
			{
				public Number OneWCount;
				public Number OneWRank;
				public Number OneWRecord;

				public Number LeftTimes;
				public Number DiamondNums;

				public Number ServerRankRecord1;
				public Number ServerRankRecord2;
				public Number ServerRankRecord3;
				public Number ServerSelfRank;
				public Number ServerSelfRankRecord;
			} // public class NumColl

		} // public class Page_Ranking

	} // public partial class UI3D



	public partial class UI3D
	{
		public class Page_Setup : Page
		{
			#region ... Interface ...
			public const String GOSuffix = "setup";

			private const Int32 Count_Switch = 4;

			/// <summary>
			/// The Index_* constants number the four switches 0 to 3, one for each of the
			/// Count_Switch switches. Init links each switch button by its name rather than through
			/// these indices.
			/// </summary>
			public const Int32 Index_BGM				= 0;
			public const Int32 Index_SE				= 1;
			public const Int32 Index_Control			= 2;
			public const Int32 Index_Vibrate			= 3;
			#endregion //... Interface ...
			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public override String ID { get { return GOSuffix; } }

			public Page_Setup() : base() { }

			public void Update()
			{

			}
			
			public override void Init()
			{
				base.Init();

				Btn.About					= LinkButton("btn31_about");
				Btn.Exchange				= LinkButton("btn31_exchange");
				// Each switch has four buttons, on or off crossed with light or dark, for BGM, SE,
				// control and vibrate. All 16 are bound here and none is shown or hidden, so the
				// caller decides which combination is visible.
				Btn.BGM_On_Light			= LinkButton("btn31_bgm_on_light");
				Btn.BGM_Off_Light			= LinkButton("btn31_bgm_off_light");
				Btn.SE_On_Light				= LinkButton("btn31_se_on_light");
				Btn.SE_Off_Light			= LinkButton("btn31_se_off_light");
				Btn.Control_On_Light		= LinkButton("btn31_ctrl_on_light");
				Btn.Control_Off_Light		= LinkButton("btn31_ctrl_off_light");
				Btn.Virbrate_On_Light		= LinkButton("btn31_virb_on_light");
				Btn.Virbrate_Off_Light		= LinkButton("btn31_virb_off_light");
				Btn.BGM_On_Dark				= LinkButton("btn31_bgm_on_dark");
				Btn.BGM_Off_Dark			= LinkButton("btn31_bgm_off_dark");
				Btn.SE_On_Dark				= LinkButton("btn31_se_on_dark");
				Btn.SE_Off_Dark				= LinkButton("btn31_se_off_dark");
				Btn.Control_On_Dark			= LinkButton("btn31_ctrl_on_dark");
				Btn.Control_Off_Dark		= LinkButton("btn31_ctrl_off_dark");
				Btn.Virbrate_On_Dark		= LinkButton("btn31_virb_on_dark");
				Btn.Virbrate_Off_Dark		= LinkButton("btn31_virb_off_dark");
				Btn.More					= LinkButton("btn31_more");

				Num.Version					= LinkNumber("number_version");
			}

			public class BtnColl
			{
				public Button About;
				public Button Exchange;
				public Button BGM_On_Light;
				public Button BGM_Off_Light;
				public Button SE_On_Light;
				public Button SE_Off_Light;
				public Button Control_On_Light;
				public Button Control_Off_Light;
				public Button Virbrate_On_Light;
				public Button Virbrate_Off_Light;
				public Button BGM_On_Dark;
				public Button BGM_Off_Dark;
				public Button SE_On_Dark;
				public Button SE_Off_Dark;
				public Button Control_On_Dark;
				public Button Control_Off_Dark;
				public Button Virbrate_On_Dark;
				public Button Virbrate_Off_Dark;
				public Button More;
			}

			public class NumColl
			{
				public Number Version;
			}

			public class ImgColl
			{
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Select : Page
		{
			#region ... Interface ...
			public const string GOSuffix = "select";
			#endregion //... Interface ...

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override string ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// The left and right buttons and the left and right arrow icons are bound
				// separately, so each can be shown or hidden on its own.
				Btn.Left					= LinkButton("btn_left");
				Btn.Right					= LinkButton("btn_right");
				Img.Arrow_Left				= LinkImage("icon_arrow_left");
				Img.Arrow_Right				= LinkImage("icon_arrow_right");
			}

			public class NumColl
			{
			}

			public class ImgColl
			{
				public Image Arrow_Left;
				public Image Arrow_Right;
			}

			public class BtnColl
			{
				public Button Left;
				public Button Right;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Sign : Page
		{
			#region ... Interface ...
			public const string GOSuffix = "sign";

			/// <summary>
			/// Count_Day sizes the seven per-day image arrays and the two per-day number arrays, so
			/// day d (0-based) uses suffix d + 1 in every one of them.
			/// </summary>
			public const Int32 Count_Day = 5;
			#endregion //... Interface ...
			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Sign					= LinkButton("btn31h_next");
				Img.Ary_Bottom_A = new Image[Count_Day];
				Img.Ary_Bottom_C = new Image[Count_Day];
				Img.Ary_Center_A = new Image[Count_Day];
				Img.Ary_Center_C = new Image[Count_Day];
				Img.Ary_Top_A = new Image[Count_Day];
				Img.Ary_Top_B = new Image[Count_Day];
				Img.Ary_Top_C = new Image[Count_Day];
				for (Int32 i=0; i<Count_Day; i++)
				{
					// Layers use different stems. For day 0 they are fbg_bottom_a_1,
					// img_bottom_c_1, fbg_center_a_1, img_center_c_1, fbg_top_a_1, fbg2_top_b_1
					// and img_top_c_1.
					Img.Ary_Bottom_A[i]		= LinkImage("fbg_bottom_a_" + (i + 1));
					Img.Ary_Bottom_C[i]		= LinkImage("img_bottom_c_" + (i + 1));
					Img.Ary_Center_A[i]		= LinkImage("fbg_center_a_" + (i + 1));
					Img.Ary_Center_C[i]		= LinkImage("img_center_c_" + (i + 1));
					Img.Ary_Top_A[i]		= LinkImage("fbg_top_a_" + (i + 1));
					Img.Ary_Top_B[i]		= LinkImage("fbg2_top_b_" + (i + 1));
					Img.Ary_Top_C[i]		= LinkImage("img_top_c_" + (i + 1));
				}

				Img.GoldDesc				= LinkImage("font_gold_2");
				Img.GoldIcon				= LinkImage("icon_gold_2");
				Img.MouseDesc_1				= LinkImage("font_name_2_1");
				Img.MouseDesc_2				= LinkImage("font_name_2_2");
				Img.MousePhoto				= LinkImage("icon_gift_2_cha04");

				Num.Ary_Gold = new Number[Count_Day];
				Num.Ary_Item = new Number[Count_Day];
				for (Int32 i=0; i<Count_Day; i++)
				{
					// Day i shows number_gold_(i+1) and number_item_(i+1), matching the image
					// slots of the same day.
					Num.Ary_Gold[i]			= LinkNumber("number_gold_" + (i + 1));
					Num.Ary_Item[i]			= LinkNumber("number_item_" + (i + 1));
				}
			}

			public class NumColl
			{
				public Number[] Ary_Gold;
				public Number[] Ary_Item;
			}

			public class ImgColl
			{
				public Image[] Ary_Bottom_A;
				public Image[] Ary_Bottom_C;
				public Image[] Ary_Center_A;
				public Image[] Ary_Center_C;
				public Image[] Ary_Top_A;
				public Image[] Ary_Top_B;
				public Image[] Ary_Top_C;
				public Image GoldDesc;
				public Image GoldIcon;
				public Image MouseDesc_1;
				public Image MouseDesc_2;
				public Image MousePhoto;
			}

			public class BtnColl
			{
				public Button Sign;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Story : Page
		{
			#region ... Interface ...
			public const string GOSuffix			= "story";

			public const String GOPrefix_Btn_Card	= "btn_card_";
			public const String GOPrefix_Icon_Lock	= "icon_lock_";

			public const Int32 Count_Card			= 4;
			#endregion //... Interface ...

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// Cards btn_card_1 to btn_card_4 carry their 0-based slot in Index, which is set
				// without a null check.
				Btn.Ary_Card = new Button[Count_Card];
				for (int i = 0; i < Btn.Ary_Card.Length; i++)
				{
					Btn.Ary_Card[i] = LinkButton(GOPrefix_Btn_Card + (i + 1));
					Btn.Ary_Card[i].Index = i;
				}

				Img.Ary_Cleared = new Image[Count_Card];
				Img.Ary_Flash = new Image[Count_Card];
				Img.Ary_Lock = new Image[Count_Card];
				Img.Ary_Received = new Image[Count_Card];

				// AryChapter1 collects nine objects that end in _1. number_bonus_1 and
				// number_stage_1 are bound here as Images, and the loop below binds the same names
				// again as Numbers in Ary_Bonus[0] and Ary_Prgs[0].
				Img.AryChapter1 = new Image[9];
				Img.AryChapter1[0] = LinkImage("fbg_bonus_1");
				Img.AryChapter1[1] = LinkImage("fbg_star_1_1");
				Img.AryChapter1[2] = LinkImage("font_bonus_1");
				Img.AryChapter1[3] = LinkImage("font_descrip_1");
				Img.AryChapter1[4] = LinkImage("font_difficult_1");
				Img.AryChapter1[5] = LinkImage("font_header_1");
				Img.AryChapter1[6] = LinkImage("font_stage_1");
				Img.AryChapter1[7] = LinkImage("number_bonus_1");
				Img.AryChapter1[8] = LinkImage("number_stage_1");

				for (Int32 i=0; i<Count_Card; i++)
				{
					Img.Ary_Cleared[i] = LinkImage("font_cleared_" + (i + 1));
					Img.Ary_Flash[i] = LinkImage("flash_card_" + (i + 1));
					Img.Ary_Lock[i] = LinkImage(GOPrefix_Icon_Lock + (i + 1));
					// Lock icons get their Index only when found, so a missing lock leaves a null
					// slot without throwing.
					if (Img.Ary_Lock[i] != null) Img.Ary_Lock[i].Index = i;
					Img.Ary_Received[i] = LinkImage("font_received_" + (i + 1));
				}
				Img.AryFontGold = new Image[Count_Card];
				Img.AryFontMedal = new Image[Count_Card];

				Num.Ary_Bonus = new Number[Count_Card];
				Num.Ary_Medal = new Number[Count_Card];
				Num.Ary_Prgs = new Number[Count_Card];

				// For card i the names use n = i + 1: number_bonus_n, number_medal_n,
				// number_stage_n, font_gold_n and font_medal_n.
				for (Int32 i=0; i<Count_Card; i++)
				{
					Num.Ary_Bonus[i] = LinkNumber("number_bonus_" + (i + 1));
					Num.Ary_Medal[i] = LinkNumber("number_medal_" + (i + 1));
					Num.Ary_Prgs[i] = LinkNumber("number_stage_" + (i + 1));

					Img.AryFontGold[i] = LinkImage("font_gold_" + (i + 1));
					Img.AryFontMedal[i] = LinkImage("font_medal_" + (i + 1));
				}
			}

			public class NumColl
			{
				public Number[] Ary_Bonus;
				public Number[] Ary_Medal;
				public Number[] Ary_Prgs;
			}

			public class ImgColl
			{
				public Image[] Ary_Cleared;
				public Image[] Ary_Flash;
				public Image[] Ary_Lock;
				public Image[] Ary_Received;

				public Image[] AryChapter1;

				public Image[] AryFontGold;
				public Image[] AryFontMedal;
			}

			public class BtnColl
			{
				public Button[] Ary_Card;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Stage : Page
		{
			#region ... Interface ...
			public const string GOSuffix			= "stage";

			public const string GOName_Btn_LeftArrow	= "btn_arrow_left";
			public const string GOName_Btn_RightArrow	= "btn_arrow_right";
			public const string GOName_Icon_Lock		= "icon_lock";
			public const String GOPrefix_Font_Rank		= "font_rank_";
			public const String GOPrefix_Img_Gold		= "img_gold_";
			public const String GOPrefix_Num_Rank		= "number_rank_";
			public const String GOPrefix_Num_Time		= "number_time_";
			public const String GOPrefix_Icon_Star_On	= "icon_star_on_";
			public const String GOPrefix_Icon_Star_Off	= "icon_star_off_";
			public const String GOPrefix_Font_Chapter	= "font_chapter_";
			public const String GOPrefix_Font_Stage		= "font_stage_";


			/// <summary>
			/// Count_Mode, Count_Chapter and Count_Star are private. Count_Rank is public and sizes
			/// both rank number arrays and all five rank image arrays.
			/// </summary>
			private const Int32 Count_Mode				= 4;
			public const Int32 Count_Rank				= 3;
			private const Int32 Count_Chapter			= 4;
			private const Int32 Count_Star				= 3;

			#endregion // ... Interface ...

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.LeftArrow				= LinkButton(GOName_Btn_LeftArrow);
				Btn.RightArrow				= LinkButton(GOName_Btn_RightArrow);
				Btn.Next					= LinkButton("btn31h_next");

				Img.Lock					= LinkImage(GOName_Icon_Lock);
				Img.Next					= LinkImage("font_next");

				Num.Medal					= LinkNumber("number_medal");
				Num.Record					= LinkNumber("number_record");
				Num.StageNo					= LinkNumber("number_stage_no");
				Num.Term_Time				= LinkNumber("number_term_time");
				Num.Ary_Rank = new Number[Count_Rank];
				Num.Ary_Time = new Number[Count_Rank];
				// Rank and time numbers pair by slot: slot 0 is number_rank_1 with number_time_1.
				for (Int32 i = 0; i < Count_Rank; i++)
				{
					Num.Ary_Rank[i]			= LinkNumber(GOPrefix_Num_Rank + (i + 1));
					Num.Ary_Time[i]			= LinkNumber(GOPrefix_Num_Time + (i + 1));
				}

				Img.StageName				= LinkImage("font_stage");
				Img.Preview					= LinkImage("img_stage");
				Img.Term_1st = LinkImage("font_term_0");
				Img.Term_3st = LinkImage("font_term_1");
				Img.Ary_Mode = new Image[Count_Mode];
				// The mode loop uses a literal 4, equal to Count_Mode, and names are 0-based:
				// font_mode_0 to font_mode_3.
				for (Int32 i=0; i<4; i++)
				{
					Img.Ary_Mode[i] = LinkImage("font_mode_" + i);
				}

				Img.Ary_Rank = new Image[Count_Rank];
				Img.Ary_Gold = new Image[Count_Rank];
				Img.Ary_Rank1 = new Image[Count_Rank];
				Img.Ary_Rank2 = new Image[Count_Rank];
				Img.Ary_Rank3 = new Image[Count_Rank];
				// For rank slot i the names use n = i + 1. For i = 1 that is font_rank_2,
				// img_gold_2, font_rank_1_2, font_rank_2_2 and font_rank_3_2.
				for (Int32 i = 0; i < Count_Rank; i++)
				{
					Img.Ary_Rank[i]			= LinkImage(GOPrefix_Font_Rank + (i + 1));
					Img.Ary_Gold[i]			= LinkImage(GOPrefix_Img_Gold + (i + 1));
					Img.Ary_Rank1[i]		= LinkImage("font_rank_1_" + (i + 1));
					Img.Ary_Rank2[i]		= LinkImage("font_rank_2_" + (i + 1));
					Img.Ary_Rank3[i]		= LinkImage("font_rank_3_" + (i + 1));
				}
				
				Img.Ary_ChapterName			= new Image[Count_Chapter];
				for (Int32 i = 0; i < Img.Ary_ChapterName.Length; i++)
				{
					// Chapter names are 0-based, font_chapter_0 to font_chapter_3.
					Img.Ary_ChapterName[i]	= LinkImage(GOPrefix_Font_Chapter + i);
				}
				Img.Ary_Star_On				= new Image[Count_Star];
				Img.Ary_Star_Off			= new Image[Count_Star];
				for (Int32 i = 0; i < Count_Star; i++)
				{
					Img.Ary_Star_On[i]		= LinkImage(GOPrefix_Icon_Star_On + (i + 1));
					Img.Ary_Star_Off[i]		= LinkImage(GOPrefix_Icon_Star_Off + (i + 1));
				}

				Img.Term_Time				= LinkImage("font_term_time");

				// The arrow sound types are set last and without a null check, so both arrow
				// objects must have linked or this throws.
				Btn.RightArrow.SeType = Btn.LeftArrow.SeType = SE_Type.Arrow;
			}

			public class ImgColl
			{
				public Image Next;
				public Image Lock;
				public Image Term_Time;
				public Image Term_1st;
				public Image Term_3st;

				public Image StageName;
				public Image Preview;

				public Image[] Ary_ChapterName;
				public Image[] Ary_Rank;
				public Image[] Ary_Mode;
				public Image[] Ary_Gold;
				public Image[] Ary_Star_On;
				public Image[] Ary_Star_Off;
				public Image[] Ary_Rank1;
				public Image[] Ary_Rank2;
				public Image[] Ary_Rank3;
			}

			public class BtnColl
			{
				public Button LeftArrow;
				public Button RightArrow;
				public Button Next;
			}

			public class NumColl
			{
				public Number Medal;
				public Number Record;
				public Number StageNo;
				public Number Term_Time;
				public Number[] Ary_Rank;
				public Number[] Ary_Time;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Item : Page
		{
			#region ... Interface ...
			public const String GOSuffix			= "item";

			public const String GOName_Font_Upgrade	= "font_upgrade";
			public const String GOName_Num_Current	= "number_current";
			public const String GOName_Num_Recommand = "number_recommand";
			public const String GOName_Font_Current = "font_current";
			public const String GOName_Font_Recommand = "font_recommand";
			public const String GOName_Img_Recommand = "img_recommand";
			public const String GOPrefix_Btn_Buy	= "btn31_buy_";
			public const String GOPrefix_Num_Hold	= "number_hold_";
			public const String GOPrefix_Num_Price	= "number_price_";

			public const Int32 Count_Item			= 4;
			#endregion // ... Interface ...

			public FontColl Fnt = new FontColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Upgrade					= LinkButton("btn31h_upgrade");
				Btn.Next					= LinkButton("btn31h_next");
				Btn.Buy = new Button[Count_Item];
				// The four buy buttons are btn31_buy_1 to btn31_buy_4, and no Index is set on
				// them.
				for (Int32 i = 0; i < Btn.Buy.Length; i++)
				{
					Btn.Buy[i]				= LinkButton(GOPrefix_Btn_Buy + (i + 1));
				}

				Fnt.Current					= LinkImage(GOName_Font_Current);
				Fnt.Recommand				= LinkImage(GOName_Font_Recommand);
                Fnt.Next_1 = LinkImage("font_next_1");
                Fnt.Next_2 = LinkImage("font_next_2");
                Fnt.Upgrade					= LinkImage(GOName_Font_Upgrade);
				Img.Current					= LinkImage("img31hv_current");
				Img.Recommand				= LinkImage("img31hv_recommend");
				Img.fbgRecommand			= LinkImage("fbg31hv_recommand");
				Num.Ary_Item = new Number[Count_Item];
				for (Int32 i = 0; i < Num.Ary_Item.Length; i++)
				{
					Num.Ary_Item[i]			= LinkNumber(GOPrefix_Num_Hold + (i + 1));
				}
				Num.Ary_Price = new Number[Count_Item];
				for (Int32 i = 0; i < Num.Ary_Price.Length; i++)
				{
					Num.Ary_Price[i]		= LinkNumber(GOPrefix_Num_Price + (i + 1));
				}
				Num.Current					= LinkNumber(GOName_Num_Current);
				Num.Recommand				= LinkNumber(GOName_Num_Recommand);

				// These named numbers are read from Ary_Item after both loops have run, so the
				// hold-number loop must stay above them. Shield and Stealth take slots 3 and 2.
				Num.Jet						= Num.Ary_Item[0]; // = number_hold_1
				Num.Missile					= Num.Ary_Item[1]; // = number_hold_2
				Num.Shield					= Num.Ary_Item[3]; // = number_hold_4
				Num.Stealth					= Num.Ary_Item[2]; // = number_hold_3
			}

			public class ImgColl
			{
				public Image Current;
				public Image Recommand;
				public Image fbgRecommand;
			}

			public class FontColl
			{
				public Image Current;
				public Image Recommand;
				public Image Upgrade;
                public Image Next_1;
                public Image Next_2;
			}

			public class BtnColl
			{
				public Button Upgrade;
				public Button Next;
				public Button[] Buy;
			}

			public class NumColl
			{
				public Number Recommand;
				public Number Current;
				public Number[] Ary_Item;
				public Number[] Ary_Price;

				public Number Jet;
				public Number Missile;
				public Number Shield;
				public Number Stealth;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Diamond_Base : Page
		{
			public const int Count_Sub = 3;
			public const string FontDouble = "font_double_";

			public NumColl Num = new NumColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			/// <summary>
			/// Count_Buy is 0 here, so a plain Page_Diamond_Base builds empty buy, double and price
			/// arrays. Init reads the value through virtual dispatch, so an override such as
			/// Page_Diamond4's 4 applies.
			/// </summary>
			protected virtual Int32 Count_Buy { get { return 0; } }

			public Page_Diamond_Base() : base() { }

			// ... Init ...
			public override void Init()
			{
				base.Init();

				Btn.Cancel					= LinkButton("btn_cancel");
				Btn.Vip						= LinkButton("btn_vip");
				Btn.Ary_Buy = new Button[Count_Buy];
				for (Int32 i = 0; i < Count_Buy; i++)
				{
					Btn.Ary_Buy[i]			= LinkButton("btn31h_buy_" + (i + 1));
					// The null check leaves a missing buy button as a null slot instead of
					// throwing when Index is set.
					if(null != Btn.Ary_Buy[i])
					{
						Btn.Ary_Buy[i].Index = i;
					}
				}

				Img.Ary_Double = new Image[Count_Buy];
				for (Int32 i=0; i<Count_Buy; i++)
				{
					// The double texts are font_double_1 to font_double_n for n = Count_Buy, one
					// per buy slot.
					Img.Ary_Double[i]		= LinkImage(FontDouble + (i + 1));
				}

				Img.Ary_Value_2 = new Image[3];
				for (Int32 i = 0; i < Img.Ary_Value_2.Length; i++)
				{
					Img.Ary_Value_2[i] = LinkImage("font_value_2_" + (i + 1));
				}

				// The iOS variants use fixed sizes: two font_value_2_ios_ images and three
				// font_value_4_ios_ images, independent of Count_Buy.
				Img.Ary_Value_2_iOS = new Image[2];
				for (Int32 i=0; i<Img.Ary_Value_2_iOS.Length; i++)
				{
					Img.Ary_Value_2_iOS[i] = LinkImage("font_value_2_ios_" + (i + 1));
				}
				Img.Ary_Value_4_iOS = new Image[3];
				for (Int32 i=0; i<Img.Ary_Value_4_iOS.Length; i++)
				{
					Img.Ary_Value_4_iOS[i] = LinkImage("font_value_4_ios_" + (i + 1));
				}

				Img.Value_3					= LinkImage("font_value_3");
				Img.Value_3_iOS				= LinkImage("font_value_3_ios");
				Img.Value_4					= LinkImage("font_value_4");

				Img.FontDouble01 = new Image[3];

				// Each FontDouble0k array holds font_double_k_1 to font_double_k_3. un is reset to
				// 0 before each array so the entries start at slot 0.
				int un = 0;
				Img.FontDouble01[un++]		= LinkImage("font_double_1_1");
				Img.FontDouble01[un++]		= LinkImage("font_double_1_2");
				Img.FontDouble01[un++]		= LinkImage("font_double_1_3");
				
				Img.FontDouble02			= new Image[3];
				un = 0;
				Img.FontDouble02[un++]		= LinkImage("font_double_2_1");
				Img.FontDouble02[un++]		= LinkImage("font_double_2_2");
				Img.FontDouble02[un++]		= LinkImage("font_double_2_3");

				Img.FontDouble03			= new Image[3];
				un = 0;
				Img.FontDouble03[un++]		= LinkImage("font_double_3_1");
				Img.FontDouble03[un++]		= LinkImage("font_double_3_2");
				Img.FontDouble03[un++]		= LinkImage("font_double_3_3");

				Img.FontDouble04			= new Image[3];
				un = 0;
				Img.FontDouble04[un++]		= LinkImage("font_double_4_1");
				Img.FontDouble04[un++]		= LinkImage("font_double_4_2");
				Img.FontDouble04[un++]		= LinkImage("font_double_4_3");

				Num.Ary_Price = new Number[Count_Buy];
				for (Int32 i = 0; i < Count_Buy; i++)
				{
					Num.Ary_Price[i]		= LinkNumber("number_price_" + (i + 1));
				}
				// The four multipliers are bound whatever Count_Buy is.
				Num.Multi_1					= LinkNumber("number_multi_1");
				Num.Multi_2					= LinkNumber("number_multi_2");
				Num.Multi_3					= LinkNumber("number_multi_3");
				Num.Multi_4					= LinkNumber("number_multi_4");

			}

			public class NumColl
			{
				public Number[] Ary_Price;
				public Number Multi_1;
				public Number Multi_2;
				public Number Multi_3;
				public Number Multi_4;
			}
			public class ImgColl
			{
				public Image Value_3;
				public Image Value_3_iOS;
				public Image Value_4;
				public Image[] Ary_Double;
				public Image[] Ary_Value_2;
				public Image[] Ary_Value_2_iOS;
				public Image[] Ary_Value_4_iOS;
				public Image[] FontDouble01;
				public Image[] FontDouble02;
				public Image[] FontDouble03;
				public Image[] FontDouble04;
			}

			public class BtnColl
			{
				public Button Cancel;
				public Button Vip;
				public Button[] Ary_Buy;
			}
		}


		public class Page_Diamond4 : Page_Diamond_Base
		{
			public const string GOSuffix = "diamond";

			/// <summary>
			/// Setting Count_Buy to 4 makes the base Init bind btn31h_buy_1 to btn31h_buy_4 with
			/// Index 0 to 3, plus four double texts and four prices.
			/// </summary>
			protected override Int32 Count_Buy { get { return 4; } }

			public Page_Diamond4() : base() { }

			public override String ID { get { return GOSuffix; } }
		}

		public class Page_Diamond4_inGame : Page_Diamond4
		{
			/// <summary>
			/// Same four-slot diamond page, in the "game" scene.
			/// </summary>
			public Page_Diamond4_inGame() : base() { m_Scene = "game"; }
		}
	}


	public partial class UI3D
	{
		public class Page_Full : Page
		{
			public const string GOSuffix = "full";

			public NumColl Num = new NumColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Pay_360 = LinkButton("btn_360");

				Num.FullPrice = LinkNumber("number_price");
				// The price number starts as the text "6" on every Init. Showing any other price
				// requires writing it after Init.
				Num.FullPrice.setValue("6");

			}

			public class NumColl
			{
				public Number FullPrice;
			}
			public class ImgColl
			{
			}

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Pay_360;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Gold : Page
		{
			public const string GOSuffix = "gold";

			public const string GOName_Btn_VIP = "btn_vip";
			public const string GOPrefix_Num_Buy = "number_price_";
			public const string FontDouble = "font_double_";
			/// <summary>
			/// Count_Buy here is a private constant 3, unlike the virtual property on the diamond
			/// pages.
			/// </summary>
			private const Int32 Count_Buy = 3;
			public const Int32 Count_Sub = 3;

			public NumColl Num = new NumColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Vip = LinkButton(GOName_Btn_VIP);
				Btn.Ary_Buy = new Button[Count_Buy];
				for (Int32 i = 0; i < Count_Buy; i++)
				{
					Btn.Ary_Buy[i] = LinkButton("btn31h_buy_" + (i + 1));
					if (null != Btn.Ary_Buy[i])
					{
						Btn.Ary_Buy[i].Index = i;
					}
				}

				Img.Header_Android			= LinkImage("font_header");
				Img.Header_iOS				= LinkImage("font_header_ios");

				// Ary_Double is 3 by Count_Sub. Slot [i][j] links font_double_(i+1)_(j+1), so
				// [1][2] is font_double_2_3.
				Img.Ary_Double = new Image[Count_Buy][];
				for (Int32 i=0; i<Count_Buy; i++)
				{
					Img.Ary_Double[i] = new Image[Count_Sub];
					for (int j = 0; j < Count_Sub; j++)
					{
						Img.Ary_Double[i][j] = LinkImage(FontDouble + (i + 1) + "_" + (j + 1));
					}
				}

				Img.Ary_Diamond = new Image[Count_Buy];
				for (Int32 i=0; i<Count_Buy; i++)
				{
					// The jade icons are icon_jade_1 to _3, one per buy slot.
					Img.Ary_Diamond[i] = LinkImage("icon_jade_" + (i + 1));
				}

				Img.Ary_Unit = new Image[Count_Buy];
				for (Int32 i=0; i<Count_Buy; i++)
				{
					Img.Ary_Unit[i]			= LinkImage("font_unit_" + (i + 1));
				}

				Img.Ary_Currency = new Image[Count_Buy];
				for(Int32 i=0; i<Count_Buy; i++)
				{
					Img.Ary_Currency[i]		= LinkImage("font_currency_" + (i + 1));
				}

				// Font_But_0k are filled by hand with the same names as Ary_Double row k - 1. They
				// are sized by Count_Buy but hold three sub entries, so Count_Buy and Count_Sub
				// must stay equal.
				Img.Font_But_01				= new Image[Count_Buy];
				Int32 un = 0;
				Img.Font_But_01[un++]		= LinkImage("font_double_1_1");
				Img.Font_But_01[un++]		= LinkImage("font_double_1_2");
				Img.Font_But_01[un++]		= LinkImage("font_double_1_3");

				Img.Font_But_02				= new Image[Count_Buy];
				un = 0;
				Img.Font_But_02[un++]		= LinkImage("font_double_2_1");
				Img.Font_But_02[un++]		= LinkImage("font_double_2_2");
				Img.Font_But_02[un++]		= LinkImage("font_double_2_3");

				Img.Font_But_03				= new Image[Count_Buy];
				un = 0;
				Img.Font_But_03[un++]		= LinkImage("font_double_3_1");
				Img.Font_But_03[un++]		= LinkImage("font_double_3_2");
				Img.Font_But_03[un++]		= LinkImage("font_double_3_3");

				Num.Ary_Diamond = new Number[Count_Buy];
				for (Int32 i = 0; i < Count_Buy; i++)
				{
					// Diamond and price numbers pair by buy slot, both with suffixes 1 to 3.
					Num.Ary_Diamond[i]		= LinkNumber("number_diamond_" + (i + 1));
				}

				Num.Ary_Price = new Number[Count_Buy];
				for (Int32 i=0; i<Count_Buy; i++)
				{
					Num.Ary_Price[i]		= LinkNumber(GOPrefix_Num_Buy + (i + 1));
				}
				Num.Multi_1					= LinkNumber("number_multi_1");
				Num.Multi_2					= LinkNumber("number_multi_2");
				Num.Multi_3					= LinkNumber("number_multi_3");
			}

			public class NumColl
			{
				public Number[] Ary_Diamond;
				public Number[] Ary_Price;
				public Number Multi_1;
				public Number Multi_2;
				public Number Multi_3;
			}

			public class ImgColl
			{
				public Image Header_Android;
				public Image Header_iOS;

				public Image[] Ary_Currency;

				public Image[][] Ary_Double;
				public Image[] Ary_Diamond;
				public Image[] Ary_Unit;

				// --------------------------------------- //

				public Image[] Font_But_01;

				public Image[] Font_But_02;

				public Image[] Font_But_03;
			}

			public class BtnColl
			{
				public Button Vip;
				public Button[] Ary_Buy;
			}
		}
	}


	//**********
	// ***** * In-Game * *****
	public partial class UI3D
	{
		public class Page_Game : UICore.Page
		{
			public const string GOSuffix = "game";

			#region... ... Interface ... ...
			public const string GOName_Btn_Pause		= "btn_pause";

			public const string GOName_Font_TempItem	= "btn21_temp";
			public const string GOName_Font_Rank_Name	= "font_rank";
			public const string GOName_Font_Temp		= "font_temp";

			public const string GOName_Font_Stealth		= "font_item_1";
			public const string GOName_Font_Missile		= "font_item_2";
			public const string GOName_Font_Shield		= "font_item_3";
			public const string GOName_Font_Boost		= "font_item_4";
			public const string GOName_Fbg_Stealth		= "fbg2_stealth";
			public const string GOName_Fbg_Missile		= "fbg2_missile";
			public const string GOName_Fbg_Shield		= "fbg2_shield";
			public const string GOName_Fbg_Boost		= "fbg2_boost";
			public const string GOName_Img_Round_BG		= "img31_left_2";
			public const string GOName_Img_Rank_BG		= "img31_left_1";
            public const string GOName_Num_Rank = "number_rank";
			public const string GOName_Num_Round		= "number_round";
			public const string GOName_Num_Speed		= "number_speed";
			public const string GOName_Num_Time = "number_time";
			public const string GOName_Num_Gold = "number_gold";
			public const string GOPrefix_Btn_Item		= "btn21_item_";
			public const string GOPrefix_Font_Ready		= "font_ready_";
			public const string GOPrefix_Font_Tip_1		= "font_1";
			public const string GOPrefix_Font_Tip_2		= "font_2";
			public const string GOPrefix_Font_Tip_3		= "font_3";
			public const string GOPrefix_Font_Tip_4		= "font_4";
			public const string GOPrefix_Num_Item		= "number_item_";

			/// <summary>
			/// The Index_* constants give stealth 0, missile 1, shield 2 and boost 3, the order
			/// used by Ary_Font and Ary_Icon. Num.Ary_Item and Img.Ary_Temp list boost, missile,
			/// shield, stealth instead.
			/// </summary>
			public const Int32 Count_Indicator			= 5;
			public const Int32 Count_Item				= 4;

			public const Int32 Index_Stealth			= 0;
			public const Int32 Index_Missile			= 1;
			public const Int32 Index_Shield				= 2;
			public const Int32 Index_Boost				= 3;
			# endregion

			public ImgColl Img = new ImgColl();

			public FntColl Fnt = new FntColl();

			public BtnColl Btn = new BtnColl();

			public NumColl Num = new NumColl();

			public TexColl Tex = new TexColl();

			public Page_Game()
				: base()
			{
				// The scene name comes from GOSuffix, which is the same text "game" that the other
				// in-game pages set.
				m_Scene = GOSuffix;
			}

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Pause = LinkButton(GOName_Btn_Pause);

				Btn.Gravity = LinkButton("btn31_gravity");
				Btn.Touch = LinkButton("btn31_touch");
				Btn.TurnLeft = LinkButton("btn21_arrow_left");
				Btn.TurnRight = LinkButton("btn21_arrow_right");

				Btn.TempItem = LinkButton(GOName_Font_TempItem);
				Btn.Item = new Button[Count_Item];
				// Item buttons btn21_item_1 to btn21_item_4 get the UseItem sound when present. No
				// Index is set on them.
				for (Int32 i = 0; i < Btn.Item.Length; i++)
				{
					Btn.Item[i] = LinkButton(GOPrefix_Btn_Item + (i + 1));
					if (null != Btn.Item[i])
					{
						Btn.Item[i].SeType = SE_Type.UseItem;
					}
				}

				// The array is created before the four item numbers are bound and filled from them
				// afterwards.
				Num.Ary_Item = new Number[Count_Item];
				Num.Rank = LinkNumber(GOName_Num_Rank);
				Num.Round = LinkNumber(GOName_Num_Round);
				Num.Speed = LinkNumber(GOName_Num_Speed);
				Num.Time = LinkNumber(GOName_Num_Time);
				Num.Gold = LinkNumber(GOName_Num_Gold);
				Num.CD = LinkNumber("number_cd");
				// Each item number's suffix is its Index_* value plus one: Stealth is
				// number_item_1, Missile _2, Shield _3 and Boost _4.
				Num.Boost = LinkNumber(GOPrefix_Num_Item + 4);
				Num.Missile = LinkNumber(GOPrefix_Num_Item + 2);
				Num.Shield = LinkNumber(GOPrefix_Num_Item + 3);
                Num.Stealth = LinkNumber(GOPrefix_Num_Item + 1);

				Num.Ary_Item[0] = Num.Boost;
				Num.Ary_Item[1] = Num.Missile;
				Num.Ary_Item[2] = Num.Shield;
				Num.Ary_Item[3] = Num.Stealth;

				Img.Gravity = LinkImage("icon_gravity");
				Img.Touch = LinkImage("icon_touch");
				Img.NetSync = LinkImage("icon_net-sync");

				Img.Ary_Indicator_Opp = new Image[Count_Indicator];
				// Opponent indicators are 0-based, fbg_indicator_opp_0 to fbg_indicator_opp_4.
				for (Int32 i = 0; i < Count_Indicator; i++)
				{
					Img.Ary_Indicator_Opp[i] = LinkImage("fbg_indicator_opp_" + i);
				}
				//TempItem
				Img.Ary_Temp = new Image[Count_Item];
				// Ary_Temp uses the boost, missile, shield, stealth order of Num.Ary_Item. The
				// tempIcon_* fields further down bind these same four names again.
				Img.Ary_Temp[0] = LinkImage("icon_boost");
				Img.Ary_Temp[1] = LinkImage("icon_missile");
				Img.Ary_Temp[2] = LinkImage("icon_shield");
				Img.Ary_Temp[3] = LinkImage("icon_stealth");

				Img.Ary_Font = new Image[Count_Item];
				Img.Ary_Font[0] = LinkImage(GOName_Font_Stealth);
				Img.Ary_Font[1] = LinkImage(GOName_Font_Missile);
				Img.Ary_Font[2] = LinkImage(GOName_Font_Shield);
				Img.Ary_Font[3] = LinkImage(GOName_Font_Boost);

				Img.Ary_Icon = new Image[Count_Item];
				Img.Ary_Icon[0] = LinkImage(GOName_Fbg_Stealth);
				Img.Ary_Icon[1] = LinkImage(GOName_Fbg_Missile);
				Img.Ary_Icon[2] = LinkImage(GOName_Fbg_Shield);
				Img.Ary_Icon[3] = LinkImage(GOName_Fbg_Boost);

				Img.Ary_Item = new Image[Count_Item];
				// Ary_Item images alternate sides: slot 0 is fbg2_left_3, slot 1 fbg2_right_3,
				// slot 2 fbg2_left_4 and slot 3 fbg2_right_4.
				Img.Ary_Item[0] = LinkImage("fbg2_left_3");
				Img.Ary_Item[1] = LinkImage("fbg2_right_3");
                Img.Ary_Item[2] = LinkImage("fbg2_left_4");
                Img.Ary_Item[3] = LinkImage("fbg2_right_4");

				Img.Ary_Item_BG = new Image[4];
				// Ary_Item_BG and Ary_Flag run in parallel. Slots 0 and 1 are the rank and round
				// backgrounds with font_rank and font_round, and slots 2 and 3 are the right-side
				// backgrounds with font_speed and icon_gold.
				Img.Ary_Item_BG[0] = LinkImage(GOName_Img_Rank_BG);
				Img.Ary_Item_BG[1] = LinkImage(GOName_Img_Round_BG);
				Img.Ary_Item_BG[2] = LinkImage("img31_right_1");
				Img.Ary_Item_BG[3] = LinkImage("img31_right_2");

				Img.Ary_Flag = new Image[4];
				Img.Ary_Flag[0] = LinkImage(GOName_Font_Rank_Name);
				Img.Ary_Flag[1] = LinkImage("font_round");
				Img.Ary_Flag[2] = LinkImage("font_speed");
                Img.Ary_Flag[3] = LinkImage("icon_gold");

                // mark
				Img.Ary_Mark = new Image[8];
				for (Int32 i=0; i<Img.Ary_Mark.Length; i++)
				{
					// Eight mark backgrounds are bound, fbg_mark-bg_1 to _8 at slots 0 to 7.
					Img.Ary_Mark[i] = LinkImage("fbg_mark-bg_" + (i + 1));
				}

				//CD OK Tip
				Img.Tip = LinkImage("font_tip");
				Img.GO = LinkImage("font_ready_go");
				Img.Temp = LinkImage(GOName_Font_Temp);

				// Rank_Name, Rank_BG, Round_Name and Round_BG bind the same names as
				// Ary_Flag[0..1] and Ary_Item_BG[0..1].
				Img.Rank_Name = LinkImage(GOName_Font_Rank_Name);
				Img.Rank_BG = LinkImage(GOName_Img_Rank_BG);
				
				Img.Round_Name = LinkImage("font_round");
				Img.Round_BG = LinkImage(GOName_Img_Round_BG);

				//Indicator
				Img.Indicator_Player = LinkImage("fbg2_indicator_player");
				Img.Indicator_Min = LinkImage("fbg_indicator_min");
				Img.Indicator_Max = LinkImage("fbg_indicator_max");

				Img.tempIcon_boost = LinkImage("icon_boost");
				Img.tempIcon_missile = LinkImage("icon_missile");
				Img.tempIcon_shield = LinkImage("icon_shield");
				Img.tempIcon_stealth = LinkImage("icon_stealth");
				Img.font_Tip = LinkImage("font_tip");
                Img.Win = LinkImage("font_win");
                Img.Fail = LinkImage("font_fail");
                Img.Fail_Chase = LinkImage("font_chase-fail");

                Img.RankResult = LinkImage("font_challenge-end");
                //
                // texture
                //
				for (Int32 i = 0; i < Tex.Ary_Ready.Length; i++)
				{
					// The Tex arrays are created by TexColl's field initializers, so these loops
					// only fill them. The ready texts are font_ready_1 to _3.
					Tex.Ary_Ready[i] = LinkImage(GOPrefix_Font_Ready + (i + 1));
				}

				for (Int32 i = 0; i < Tex.Ary_CD.Length; i++)
				{
					// The countdown names are 0-based, so Ary_CD[d] is font_cd_d for d from 0 to
					// 9.
					Tex.Ary_CD[i] = LinkImage("font_cd_" + (i + 0));
				}

				// AA_Tip slots 1 to 7 get arrays of sizes 2, 1, 8, 1, 0, 1 and 1 whose entries are
				// all null, and slot 0 stays null. Code reading AA_Tip has to handle a null row at
				// 0 and null entries.
				int arrIndex = 1;
				Tex.AA_Tip[arrIndex] = new Image[2];
				arrIndex = 2;
				Tex.AA_Tip[arrIndex] = new Image[1];
				arrIndex = 3;
				Tex.AA_Tip[arrIndex] = new Image[8];
				arrIndex = 4;
				Tex.AA_Tip[arrIndex] = new Image[1];

                arrIndex = 5;
				Tex.AA_Tip[arrIndex] = new Image[0];

                arrIndex = 6;
				Tex.AA_Tip[arrIndex] = new Image[1];

                arrIndex = 7;
				Tex.AA_Tip[arrIndex] = new Image[1];
			}

			public class ImgColl
			{
				public Image Fail_Chase;
				public Image Fail;
				public Image Win;
				public Image RankResult;

				public Image GO;
				public Image Tip;
				public Image Temp;

				public Image Indicator_Player;
				public Image Indicator_Min;
				public Image Indicator_Max;
				public Image Round_Name;
				public Image Round_BG;
				public Image Rank_Name;
				public Image Rank_BG;

				public Image Gravity;
				public Image Touch;
				public Image NetSync;

				public Image[] Ary_Font;
				public Image[] Ary_Icon;
				public Image[] Ary_Item;
				public Image[] Ary_Item_BG;
				public Image[] Ary_Indicator_Opp;
				public Image[] Ary_Temp;
				public Image[] Ary_Flag;
				public Image[] Ary_Mark;
				public Image tempIcon_boost;
				public Image tempIcon_missile;
				public Image tempIcon_shield;
				public Image tempIcon_stealth;
				public Image font_Tip;
			}

			public class FntColl
			{
			}

			public class BtnColl
			{
				public Button Pause;
				public Button Gravity;
				public Button Touch;
				public Button TurnLeft;
				public Button TurnRight;
				public Button TempItem;
				public Button[] Item;
			}

			public class NumColl
			{
				public Number[] Ary_Item;
				public Number Rank;
				public Number Round;
				public Number Speed;
				public Number Time;
				public Number Gold;
				public Number CD;
				public Number Boost;
				public Number Missile;
				public Number Shield;
				public Number Stealth;
			}

			public class TexColl
			{
				public Image Tip_Tutorial;
				public Image[] Ary_Ready = new Image[3];
				public Image[] Ary_CD = new Image[10];

				public Image[][] AA_Tip = new Image[8][];
			}
		} // Page_Game
	}
	//**********


	public partial class UI3D
	{
		#region ... Page_BuyD ...
		/// <summary>
		/// Diamond purchase prompt. Jade is bound to number_diamond. There is no constructor here,
		/// so the base m_Scene is kept.
		/// </summary>
		public class Page_BuyD : Page
		{
			public const String GOSuffix = "buyd";

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Pay_360 = LinkButton("btn_360");

				Img.Descrip_Price = LinkImage("font_descrip_2");

				Num.Jade = LinkNumber("number_diamond");
				Num.Lack = LinkNumber("number_lack");
				Num.Price = LinkNumber("number_price");
			} // public override void Init()

			public class NumColl
			{
				public Number Jade;
				public Number Lack;
				public Number Price;
			} // public class NumColl

			public class ImgColl
			{
				public Image Descrip_Price;
			} // public class ImgColl

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Pay_360;
			} // public class BtnColl
		} // public class Page_BuyD
		#endregion //... Page_BuyD ...

		//**********
		// ***** * In-Game * *****
		public class Page_BuyD_inGame : Page_BuyD
		{
			/// <summary>
			/// Same prompt in the "game" scene.
			/// </summary>
			public Page_BuyD_inGame() : base() { m_Scene = "game"; }
		}
	}


	public partial class UI3D
	{
		public class Page_BuyG : Page
		{
			public const string GOSuffix = "buyg";

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Pay_360 = LinkButton("btn_360");

				// The header and description come in default and _ios forms, and both are linked
				// so a caller can pick one.
				Img.Buy_1 = LinkImage("font_buy_1");
				Img.Buy_2 = LinkImage("font_buy_2");
				Img.Exchange_1 = LinkImage("font_exchange_1");
				Img.Exchange_2 = LinkImage("font_exchange_2");
				Img.Header = LinkImage("font_header");
				Img.Header_iOS = LinkImage("font_header_ios");
				Img.Descrip = LinkImage("font_descrip");
				Img.Descrip_iOS = LinkImage("font_descrip_ios");

				Num.Diamond = LinkNumber("number_diamond");
				Num.Gold = LinkNumber("number_gold");
				Num.Lack = LinkNumber("number_lack");
				Num.Price = LinkNumber("number_price");
			}

			public class NumColl
			{
				public Number Diamond;
				public Number Gold;
				public Number Lack;
				public Number Price;
			}

			public class ImgColl
			{
				public Image Buy_1;
				public Image Buy_2;
				public Image Exchange_1;
				public Image Exchange_2;
				public Image Header;
				public Image Header_iOS;
				public Image Descrip;
				public Image Descrip_iOS;
			}

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Pay_360;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_Employ : Page
		{
			public const string GOSuffix = "employ";

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");

				// The currency names and counts come in matching price and remind pairs.
				Img.CharaName = LinkImage("font_chara-name");
				Img.CurrencyName_Price = LinkImage("font_currency-name_price");
				Img.CurrencyName_Remind = LinkImage("font_currency-name_remind");

				Num.CurrencyCount_Price = LinkNumber("number_currency-count_price");
				Num.CurrencyCount_Remind = LinkNumber("number_currency-count_remind");
			}

			public class NumColl
			{
				public Number CurrencyCount_Price;
				public Number CurrencyCount_Remind;
			}

			public class ImgColl
			{
				public Image CharaName;
				public Image CurrencyName_Price;
				public Image CurrencyName_Remind;
			}

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
			}
		}
	}

	public partial class UI3D
	{
		#region ... Page_Plot ...
		public class Page_Plot : UICore.Page
		{
			public const string GOSuffix = "plot";
			/// <summary>
			/// Cout_Chara (11) sizes Ary_Photo. The first six photos come from one name series and
			/// the remaining five from a second one.
			/// </summary>
			public const int Cout_Chara = 11;

			public NumColl Num = new NumColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Img.Dlg = LinkImage("dlg33_1");
				Img.Da_lb = LinkImage("da_lb");
				Img.Da_lt = LinkImage("da_lt");
				Img.Da_rb = LinkImage("da_rb");
				Img.Da_rt = LinkImage("da_rt");
				Img.PageMark = LinkImage("icon_page");
				Img.Serif = LinkImage("font_serif");

				Img.Ary_Photo = new Image[Cout_Chara];
				int index = 0;
				for (; index < 6; index++)
				{
					// The D4 format pads the index to four digits, so indices 0 to 5 bind
					// icon_c0000 to icon_c0005.
					Img.Ary_Photo[index] = LinkImage("icon_c" + index.ToString("D4"));
				}
				// lastIndex is 6 after the first loop, so the second loop runs 11 - 6 = 5 times.
				// With "icon_c1" plus D3 padding, index 0 gives icon_c1000 and index 4 gives
				// icon_c1004, stored in slots 6 to 10.
				int lastIndex = index;
				for (index = 0; index < (Cout_Chara - lastIndex); index++)
				{
					Img.Ary_Photo[index + lastIndex] = LinkImage("icon_c1" + index.ToString("D3"));
				}

				// The named Photo_ fields are read back from Ary_Photo in slot order, so they
				// depend on both loops having filled all eleven slots.
				index = 0;
				Img.Photo_C0000 = Img.Ary_Photo[index++];
				Img.Photo_C0001 = Img.Ary_Photo[index++];
				Img.Photo_C0002 = Img.Ary_Photo[index++];
				Img.Photo_C0003 = Img.Ary_Photo[index++];
				Img.Photo_C0004 = Img.Ary_Photo[index++];
				Img.Photo_C0005 = Img.Ary_Photo[index++];
				Img.Photo_C1000 = Img.Ary_Photo[index++];
				Img.Photo_C1001 = Img.Ary_Photo[index++];
				Img.Photo_C1002 = Img.Ary_Photo[index++];
				Img.Photo_C1003 = Img.Ary_Photo[index++];
				Img.Photo_C1004 = Img.Ary_Photo[index++];
			}

			public class NumColl
			{
			}

			public class ImgColl
			{
				public Image Dlg;
				public Image PageMark;
				public Image Serif;
				public Image Da_lb;
				public Image Da_lt;
				public Image Da_rb;
				public Image Da_rt;
				public Image Photo_C0000;
				public Image Photo_C0001;
				public Image Photo_C0002;
				public Image Photo_C0003;
				public Image Photo_C0004;
				public Image Photo_C0005;
				public Image Photo_C1000;
				public Image Photo_C1001;
				public Image Photo_C1002;
				public Image Photo_C1003;
				public Image Photo_C1004;
				public Image[] Ary_Photo;
			}

			public class BtnColl
			{
			}
		}
		#endregion //... Page_Plot ...
	}

	public partial class UI3D
	{
		public class Page_Purch2X : Page
		{
			public const string GOSuffix = "purch2x";

			/// <summary>
			/// Scratch vector reused for every depth change on this page. Each use reads a
			/// position, edits z and writes the whole localPosition back.
			/// </summary>
			private Vector3 tempPos = Vector3.zero;
			
			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public Page_Purch2X() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Pay_360 = LinkButton("btn_360");

				// Transform.localPosition is a Vector3 value, so the copy is edited and assigned
				// back. x and y stay where the scene placed them, and only z changes.
				tempPos = Btn.Buy.TF.localPosition;
				tempPos.z = -43.0f;
				Btn.Buy.TF.localPosition = tempPos;

				tempPos = Btn.Close.TF.localPosition;
				tempPos.z = -43.0f;
				Btn.Close.TF.localPosition = tempPos;

				Img.dlg2_1 = LinkImage("dlg33hv_1");
				// The depths set here are dialog -41.5, title image, description and price -42,
				// and header, Buy and Close -43. Pay_360 keeps its scene depth.
				tempPos = Img.dlg2_1.TF.localPosition;
				tempPos.z = -41.5f;
				Img.dlg2_1.TF.localPosition = tempPos;

				Img.title2_1 = LinkImage("img21_1");
				tempPos = Img.title2_1.TF.localPosition;
				tempPos.z = -42f;
				Img.title2_1.TF.localPosition = tempPos;

				Img.font_header = LinkImage("font_header");
				tempPos = Img.font_header.TF.localPosition;
				tempPos.z = -43f;
				Img.font_header.TF.localPosition = tempPos;

				Img.font_descrip = LinkImage("font_descrip");
				tempPos = Img.font_descrip.TF.localPosition;
				tempPos.z = -42f;
				Img.font_descrip.TF.localPosition = tempPos;

				Num.Price = LinkNumber("number_price");
				tempPos = Num.Price.TF.localPosition;
				tempPos.z = -42f;
				Num.Price.TF.localPosition = tempPos;
			}

			public class NumColl
			{
				public Number Price;
			}

			public class ImgColl
			{
				public Image font_header;
				public Image title2_1;
				public Image dlg2_1;
				public Image font_descrip;
			}

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Pay_360;
			}
		}
	}

	public partial class UI3D
	{
		public class Page_PurchD : Page
		{
			public const String GOSuffix = "purchd";

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// Shares the Buy, Close and Pay_360 layout of the other purchase prompts, and adds
				// diamond and price numbers.
				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Pay_360 = LinkButton("btn_360");

				Num.Diamond = LinkNumber("number_diamond");
				Num.Price = LinkNumber("number_price");
			} // public override void Init()

			public class NumColl
			{
				public Number Diamond;
				public Number Price;
			} // public class

			public class ImgColl
			{
			}

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Pay_360;
			}
		} // Page_PurchD


		// ***** * In-Game * *****
		public class Page_PurchD_inGame : Page_PurchD
		{
			/// <summary>
			/// Same bindings as Page_PurchD, in the "game" scene.
			/// </summary>
			public Page_PurchD_inGame() : base() { m_Scene = "game"; }
		}
	}

	public partial class UI3D
	{
		public class Page_PurchG : Page
		{
			public const string GOSuffix = "purchg";

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Pay_360 = LinkButton("btn_360");

				// Same button layout as Page_PurchD, with gold and price numbers instead of
				// diamond.
				Num.Gold = LinkNumber("number_gold");
				Num.Price = LinkNumber("number_price");
			}

			public class NumColl
			{
				public Number Gold;
				public Number Price;
			}

			public class ImgColl
			{
			}

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Pay_360;
			}
		}
	}

	public partial class UI3D
	{
		#region .. Page_Result ..
		public class Page_Result : QUALARA.UICore.Page
		{
			#region ... Interface ...
			public const string GOSuffix				= "result";

			public const string GOPrefix_Icon_Star		= "icon_star_";

			public const Int32 Count_Bottom				= 5;
			public const Int32 Count_Star				= 3;
			public const Int32 Count_Rank				= 3;
			#endregion //... Interface ...

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public Page_Result() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// Left, Left_Enabled and Right are separate buttons, so a caller can swap the
				// plain and enabled left button.
				Btn.Left					= LinkButton("btn21_left");
				Btn.Left_Enabled			= LinkButton("btn21_left_enabled");
				Btn.Right					= LinkButton("btn21_right");

				Btn.Ary_Bottom = new Button[Count_Bottom];
				// Bottom buttons btn31h_1 to btn31h_5 are bound at slots 0 to 4 without an Index.
				for (Int32 i = 0; i < Btn.Ary_Bottom.Length; i++)
				{
					Btn.Ary_Bottom[i]		= LinkButton("btn31h_" + (i + 1));
				}

				Img.Diamond					= LinkImage("icon_cost");
				Img.Challenge				= LinkImage("font_cost");
				Img.Again					= LinkImage("font_btn_5");
				Img.medal					= LinkImage("icon_medal");
				Img.bonus					= LinkImage("icon_bonus");
				Img.collect					= LinkImage("icon_collect");
				Img.hitProb					= LinkImage("font_hit-prob");
				Img.fontCollect					= LinkImage("font_collect");
				Img.fbghitProb				= LinkImage("fbg_hit-prob");
				// The hit-probability background starts hidden. font_grab_gold below is switched
				// off through its GameObject instead.
				Img.fbghitProb.Hide();
				Img.font_bonus				= LinkImage("font_bonus");
				Img.font_chaseFail			= LinkImage("font_chase-fail");

				// rankLeft and rankRight bind the same two names as Font_Rank_Left and
				// Font_Rank_Right further down.
				Img.rankLeft = LinkImage("font_rank_left");
				Img.rankRight = LinkImage("font_rank_right");

				Img.Title_Win				= LinkImage("fbg21_win");
				Img.Title_Fail				= LinkImage("fbg21_fail");

				// The title fonts have Count_Rank + 1 = 4 entries each: font_win_1 to font_win_4
				// and font_fail_1 to font_fail_4.
				Img.Title_WinFont			= new Image[Count_Rank + 1];
				Img.Title_FailFont			= new Image[Count_Rank + 1];
				for (Int32 i = 0; i < Count_Rank + 1; i++)
				{
					Img.Title_WinFont[i]	= LinkImage("font_win_" + (i + 1));
					Img.Title_FailFont[i]	= LinkImage("font_fail_" + (i + 1));
				}

				Img.Font_Rank_Left			= LinkImage("font_rank_left");
				Img.Font_Rank_Right			= LinkImage("font_rank_right");

				Img.Ary_Star				= new Image[Count_Star];
				for (Int32 i = 0; i < Count_Star; i++)
				{
					Img.Ary_Star[i]			= LinkImage(GOPrefix_Icon_Star + (i + 1));
				}
				Img.Ary_StarBG				= new Image[Count_Star];
				for (Int32 i = 0; i < Count_Star; i++)
				{
					Img.Ary_StarBG[i]		= LinkImage("icon_star_off_" + (i + 1));
				}

				//In-Game
				// get bonus
				int aryIndex = 0;
				// shootBonus follows the order boost, missile, stealth, shield, which differs from
				// both orders on Page_Game, so callers must index it with this order.
				Img.shootBonus = new Image[4];
				Img.shootBonus[aryIndex] = LinkImage("fbg2_boost");
				aryIndex++;
				Img.shootBonus[aryIndex] = LinkImage("fbg2_missile");
				aryIndex++;
				Img.shootBonus[aryIndex] = LinkImage("fbg2_stealth");
				aryIndex++;
				Img.shootBonus[aryIndex] = LinkImage("fbg2_shield");

				// 0,1,2
				Img.ranSeps = new Image[3];
				// aryIndex is reused as the loop variable. The rank separators fbg2_rank-sep_1 to
				// _3 go to slots 0 to 2.
				for (aryIndex = 0; aryIndex < 3; aryIndex++)
				{
					Img.ranSeps[aryIndex] = LinkImage("fbg2_rank-sep_" + (aryIndex + 1));
				}

				Img.shootJade = LinkImage("icon_diamond");
				Img.fbg_separator = LinkImage("fbg31h_separator");
				Img.font_grab_gold = LinkImage("font_grab-gold");
				Img.font_grab_gold.TF.gameObject.SetActive(false);
				Img.font_record = LinkImage("font_record");
				Img.font_elapsed = LinkImage("font_elapsed");

				Img.fbg_1 = LinkImage("fbg33_1");
				Img.fbg_2 = LinkImage("fbg33_2");
				Img.fbg_3 = LinkImage("fbg33_3");
				Img.font_bonus_gold = LinkImage("font_bonus-gold");

                // Rank mark
				Img.Ary_Rank_Mark = new Image[Count_Rank];
				for (Int32 i = 0; i < Img.Ary_Rank_Mark.Length; i++)
				{
					// Rank marks icon_mark_1 to icon_mark_3 fill slots 0 to 2.
					Img.Ary_Rank_Mark[i] = LinkImage("icon_mark_" + (i + 1));
				}

                // Challenge Rank
				Img.RankCurrentRank = LinkImage("font_cur-rank");
				Img.RankFirstTreenNo = new Image[Count_Rank];
				Img.RankFirstTreenBG = new Image[Count_Rank];

				// These loops run aryIndex from 1, so each name uses aryIndex and the slot is
				// aryIndex - 1. RankFirstTreenNo[0] is font_rank-no_1 and RankFirstTreenBG[0] is
				// fbg33_rank_1.
				aryIndex = 1;
				for (; aryIndex <= 3; aryIndex++)
				{
					Img.RankFirstTreenNo[aryIndex-1] = LinkImage("font_rank-no_"+ aryIndex);
					Img.RankFirstTreenBG[aryIndex - 1] = LinkImage("fbg33_rank_" + aryIndex);
				}
				Img.RankHeadWin = new Image[Count_Rank + 1];
				Img.RankHeadFaile = new Image[Count_Rank + 1];
				// The win and fail heads hold four entries, font_rank_win_1 to _4 and
				// font_rank_fail_1 to _4, one more than Count_Rank like the title fonts.
				aryIndex = 1;
				for (; aryIndex <= 4; aryIndex++)
				{
					Img.RankHeadWin[aryIndex - 1] = LinkImage("font_rank_win_" + aryIndex);
					Img.RankHeadFaile[aryIndex - 1] = LinkImage("font_rank_fail_" + aryIndex);
				}

				Img.RankFailFont = LinkImage("font_fail");

				Num.ShootItemNum = LinkNumber("number_item");
				Num.ShootJadeNum = LinkNumber("number_diamond");
				Num.RaiderCoinNum = LinkNumber("number_coin");
				Num.RankCurrent = LinkNumber("number_cur-rank");
				Num.ServerFirstRank = new Number[Count_Rank];
				aryIndex = 1;
				for (; aryIndex <= 3; aryIndex++)
				{
					// Server rank times are number_ranktime_1 to _3 at slots 0 to 2.
					Num.ServerFirstRank[aryIndex - 1] = LinkNumber("number_ranktime_" + (aryIndex));
				}


				Num.Collect					= LinkNumber("number_collect");
				Num.Cost					= LinkNumber("number_cost");
				Num.Elapsed					= LinkNumber("number_elapsed");
				Num.Multi					= LinkNumber("number_multi");
				Num.Multi_Enabled			= LinkNumber("number_multi_enabled");
				Num.Rank					= LinkNumber("number_rank");
				Num.Record					= LinkNumber("number_record");
			}

			public class NumColl
			{
				public Number Collect;
				public Number Cost;
				public Number Elapsed;
				public Number Multi;
				public Number Multi_Enabled;
				public Number Rank;
				public Number Record;

				public Number ShootItemNum;
				public Number ShootJadeNum;
                public Number RaiderCoinNum;

				public Number RankCurrent;
				public Number[] ServerFirstRank;

			}

			public class ImgColl
			{
				public Image Title_Win;

				public Image[] Title_WinFont;

				public Image Title_Fail;

				public Image[] Title_FailFont;

				public Image[] Ary_Star;
				public Image[] Ary_StarBG;

				public Image rankLeft;
				public Image rankRight;

				public Image Diamond;

				public Image Challenge;

				public Image Again;

				public Image medal;

				public Image collect;

				public Image bonus;

				public Image hitProb;

				public Image fontCollect;

				public Image fbghitProb;

				public Image font_bonus;

				public Image font_chaseFail;

				// content of Shoot & Raider mode
				public Image[] shootBonus;

				public Image[] ranSeps;

				public Image shootJade;

				// position change by content change
				public Image fbg_separator;

				public Image font_grab_gold;

				public Image font_record;

				public Image font_elapsed;
				
				public Image fbg_1;
				public Image fbg_2;
				public Image fbg_3;

				public Image font_bonus_gold;
				
				public Image Font_Rank_Left;
				public Image Font_Rank_Right;
				public Image[] Ary_Rank_Mark;

				public Image RankCurrentRank;

				public Image[] RankFirstTreenNo;
				public Image[] RankFirstTreenBG;
				public Image[] RankHeadWin;//0-3
				public Image[] RankHeadFaile;

				public Image RankFailFont;
			}

			public class BtnColl
			{
				public Button Left;

				public Button Left_Enabled;

				public Button Right;

				public Button[] Ary_Bottom;
			}
		}
        #endregion //...Page_Result...

		#region ... Page_Rule ...
		/// <summary>
		/// Base for the rule pages. It binds the confirm button and the target image, which every
		/// Page_RuleX inherits through base.Init.
		/// </summary>
		public class Page_Rule : UICore.Page
		{
			public NumColl Num = new NumColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public Page_Rule() : base() { }

			public override void Init()
			{
				base.Init();

				Btn.OK = LinkButton("btn31h_confirm");

				Img.Target = LinkImage("img_target");
			}

			public class NumColl
			{
			}
			public class ImgColl
			{
				public Image Target;
			}

			public class BtnColl
			{
				public Button OK;
			}
		}
		#endregion ... Page_Rule ...

		#region ... Page_RuleX ...
		/// <summary>
		/// Each Page_RuleX only fixes its ID (rule-c, rule-d, rule-k, rule-r, rule-s, rule-t or
		/// rule-v) and moves to the "game" scene. All bindings come from Page_Rule.
		/// </summary>
		public class Page_RuleC : Page_Rule
		{
			public const string GOSuffix = "rule-c";

			public Page_RuleC() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }
		}

		public class Page_RuleD : Page_Rule
		{
			public const string GOSuffix = "rule-d";

			public Page_RuleD() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }
		}

		public class Page_RuleK : Page_Rule
		{
			public const string GOSuffix = "rule-k";

			public Page_RuleK() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }
		}

		public class Page_RuleR : Page_Rule
		{
			public const string GOSuffix = "rule-r";

			public Page_RuleR() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }
		}

		public class Page_RuleS : Page_Rule
		{
			public const string GOSuffix = "rule-s";

			public Page_RuleS() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }
		}

		public class Page_RuleT : Page_Rule
		{
			public const string GOSuffix = "rule-t";

			public Page_RuleT() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }
		}

		public class Page_RuleV : Page_Rule
		{
			public const string GOSuffix = "rule-v";

			public Page_RuleV() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }
		}
		#endregion //... Page_Rule ...
	}

	public partial class UI3D
	{
		#region .. Page_Unlock ..
		public class Page_Unlock : UICore.Page
		{
			public const String GOSuffix = "unlock";

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Pay_360 = LinkButton("btn_360");

				// Unlock prompt with the shared purchase buttons. The default and _ios
				// descriptions are both linked.
				Img.Descrip_Android = LinkImage("font_descrip");
				Img.Descrip_iOS = LinkImage("font_descrip_ios");
			}

			public class NumColl
			{
			}

			public class ImgColl
			{
				public Image Descrip_Android;
				public Image Descrip_iOS;
			}

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Pay_360;
			}
		}

		// ***** * In-Game * *****
		public class Page_Unlock_inGame : Page_Unlock
		{
			/// <summary>
			/// Same unlock prompt, in the "game" scene.
			/// </summary>
			public Page_Unlock_inGame()
				: base()
			{
				m_Scene = "game";
			}
		}
		#endregion //... Page_Unlock ...
	}

	public partial class UI3D
	{
		#region ... Page_UnlockChase ...
		public class Page_UnlockChase : UICore.Page
		{
            public const string GOSuffix = "unlock-chase";

			public ImgColl Img = new ImgColl();

            public BtnColl Btn = new BtnColl();

			public Page_UnlockChase() : base() { m_Scene = "game"; }
			
			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.No = LinkButton("btn31h_no");
				Btn.Yes = LinkButton("btn31h_yes");

				// No plays the Cancel sound and is used without a null check, so btn31h_no must
				// link. The two detail texts distinguish chase from deposer.
				Btn.No.SeType = SE_Type.Cancel;

				Img.Font_Chase = LinkImage("font_detail_chase");
				Img.Font_Deposer = LinkImage("font_detail_deposer");
			} // public override void Init()

            public class ImgColl
			{
                public Image Font_Chase;
                public Image Font_Deposer;
            } // public class ImgColl

            public class BtnColl
			{
                public Button Yes;

                public Button No;
			} // public class BtnColl
		} // public class Page_UnlockChase


		#endregion ... Page_UnlockChase ...
	}

	public partial class UI3D
	{
		#region ... Page_Supply ...
		public class Page_Supply : UICore.Page
		{
			public const string GOSuffix = "supply";

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public Page_Supply()
				: base()
			{
				m_Scene = "game";
			}

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn31h_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Pay_360 = LinkButton("btn_360");

				Num.Jade = LinkNumber("number_diamond");

				Img.Ary_Item = new Image[4];
				for (Int32 i = 0; i < Img.Ary_Item.Length; i++)
				{
					// Supply icons are icon_1 to icon_4 at slots 0 to 3. The single jade number is
					// number_diamond.
					Img.Ary_Item[i] = LinkImage("icon_" + (i + 1));
				}
			}

			public class NumColl
			{
				public Number Jade;
			}

			public class ImgColl
			{
				public Image[] Ary_Item;
			}

			public class BtnColl
			{
				public Button Buy;

				public Button Close;

				public Button Pay_360;
			}
		}
		#endregion //... Page_Supply ...
	}


	public partial class UI3D
	{
		#region ... Page_Exit ...
		public class Page_Exit : QUALARA.UICore.Page
		{
			public const String GOSuffix = "exit";

			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public Page_Exit() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.No = LinkButton("btn31h_no");
				Btn.Yes = LinkButton("btn31h_yes");

				// The Cancel sound is set only when No exists, so this page initialises even
				// without btn31h_no.
				if(null != Btn.No) Btn.No.SeType = SE_Type.Cancel;
			} // public override void Init()


			public class ImgColl
			{
			} // end class ImgColl


			public class BtnColl
			{
				public Button Yes;

				public Button No;

			} // end class BtnColl

		} // end class Page_Exit
		#endregion

		#region ... Page_Quit ...
		public class Page_Quit : QUALARA.UICore.Page
		{
			public const String GOSuffix = "quit";

			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.No = LinkButton("btn31h_no");
				Btn.Yes = LinkButton("btn31h_yes");

				// Unlike Page_Exit, No is used without a null check, so btn31h_no must link here
				// or Init throws.
				Btn.No.SeType = SE_Type.Cancel;
			}


			public class ImgColl
			{
			} // end class ImgColl


			public class BtnColl
			{
				public Button Yes;

				public Button No;
			} // end class BtnColl

		} // end class Page_Quit
		#endregion
	}


	public partial class UI3D
	{
		#region .. Page_Lead ..
		//---------	Page_Lead	----------//
		//**********
		// ***** * In-Game * *****
		public class Page_Lead : Page
		{
			public const string GOSuffix = "lead";
			public BtnColl Btn = new BtnColl();
			public ImgColl Img = new ImgColl();

			public Page_Lead() : base() { m_Scene = "game"; }

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Buy = LinkButton("btn_buy");
				Btn.Close = LinkButton("btn_close");
				Btn.Upgrade = LinkButton("btn_upgrade");

				// The try-use images bind dlg33_2 for the backdrop, img_c0003 and img_c1004 for
				// the two characters, and font_serif_1 to _3 for the three texts.
				Img.tryUseBG = LinkImage("dlg33_2");
                Img.tryUseChara = LinkImage("img_c0003");
				Img.tryUseGirlChara = LinkImage("img_c1004"); // girl chara
				Img.tryUseFont = LinkImage("font_serif_1");
				Img.tryRaiderUseFont = LinkImage("font_serif_2");
				Img.tryShootUseFont = LinkImage("font_serif_3");
            }

			public class ImgColl
			{
				public Image tryUseBG;
				public Image tryUseFont;
                public Image tryRaiderUseFont;
                public Image tryShootUseFont;
                public Image tryUseChara;
				public Image tryUseGirlChara;
            }

			public class BtnColl
			{
				public Button Buy;
				public Button Close;
				public Button Upgrade;
			}
		}
		#endregion //... Page_Lead ...
	}


	public partial class UI3D
	{
		#region .. Page_Message ..
		public class Page_Message : UICore.Page
		{
			public const string GOSuffix = "message";

			public const string GOPrefix_Font_Bonus = "font_bonus_";
			public const string GOPrefix_Font_Name_S = "font_name_s_";
			public const string GOPrefix_Font_Name_M = "font_name_m_";
			public const string GOPrefix_Number_Count = "number_count_";

			/// <summary>
			/// Count_Name_S equals the literal 8 used for Ary_Name_S. Count_Icon rows by
			/// Count_IconType columns give 8 × 7 = 56 icon images.
			/// </summary>
			public const int Count_Name_M = 2;
			public const int Count_Name_S = 8;
			public const Int32 Count_Icon = 8;
			public const Int32 Count_IconType = 7;

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				// lstType sets the column order of AA_Icon, from index 0 gold to 6 stealth. It
				// must hold at least Count_IconType entries because the inner loop indexes it.
				List<String> lstType = new List<string>
				{
					"gold", // 0
					"diamond",
					"medal",
					"boost",
					"missile",
					"shield",
					"stealth"
				};

				base.Init();

				Img.Descrip = LinkImage("font_descrip");
				Img.Descrip_Unlock = LinkImage("font_descrip_unlock");
				Img.Descrip_Extra = LinkImage("font_descrip_extra");
				Img.TooMuch = LinkImage("font_toomuch");
				Img.Ary_Name_S = new Image[8];// Count_Name_S
				for (Int32 i=0; i<8; i++)// Count_Name_S
				{
					Img.Ary_Name_S[i] = LinkImage(GOPrefix_Font_Name_S + (i + 1));
				}
				Img.Ary_Name_M = new Image[Count_Name_M];
				for (Int32 i=0; i<Count_Name_M; i++)
				{
					Img.Ary_Name_M[i] = LinkImage(GOPrefix_Font_Name_M + (i + 1));
				}

				Img.AA_Icon = new Image[Count_Icon][];
				for (Int32 i=0; i<Count_Icon; i++)
				{
					Img.AA_Icon[i] = new Image[Count_IconType];
					for (Int32 j=0; j<Count_IconType; j++)
					{
						// Slot [i][j] binds img_<type>_<i+1>. For example, i = 2, j = 4 gives
						// img_missile_3.
						Img.AA_Icon[i][j] = LinkImage("img_" + lstType[j] + "_" + (i + 1));
					}
				}

				Num.Ary_Count = new Number[Count_Icon];
				for (Int32 i=0; i<Count_Icon; i++)
				{
					// One count number per icon row, number_count_1 to number_count_8.
					Num.Ary_Count[i] = LinkNumber(GOPrefix_Number_Count + (i + 1));
				}
			}

			public class NumColl
			{
				public Number[] Ary_Count;
			}

			public class ImgColl
			{
				public Image Descrip;
				public Image Descrip_Unlock;
				public Image Descrip_Extra;
				public Image TooMuch;

				public Image[] Ary_Name_S;
				public Image[] Ary_Name_M;

				public Image[][] AA_Icon;
			}

			public class BtnColl
			{
			}
		}

		// ***** * In-Game * *****
		public class Page_Message_inGame : Page_Message
		{
			public Page_Message_inGame() : base() { m_Scene = "game"; }
		}

		#endregion //... Page_Message ...
	}

	public partial class UI3D
	{
		#region .. Page_MessageNet ..
		public class Page_MessageNet : UICore.Page
		{
			public const String GOSuffix = "message-net";

			public BtnColl Btn = new BtnColl();
			public ImgColl Img = new ImgColl();
			public NumColl Num = new NumColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Retry = LinkButton("btn31h_retry");
				Btn.Cancel = LinkButton("btn31h_cancel");
				Img.Timeout = LinkImage("font_msg_timeout");
			}

			public class BtnColl
			{
				public Button Retry;
				public Button Cancel;
			}

			public class ImgColl
			{
				public Image Timeout;
			}
			public class NumColl
			{
			}
		}

		// ***** * In-Game * *****
		public class Page_MessageNet_inGame : Page_MessageNet
		{
			/// <summary>
			/// Same retry and cancel dialog, in the "game" scene.
			/// </summary>
			public Page_MessageNet_inGame() : base() { m_Scene = "game"; }
		}
		#endregion //... Page_MessageNet ...

		#region .. Page_MessageS ..
		public class Page_MessageS : UICore.Page
		{
			public const String GOSuffix = "message-s";

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// A single description text with no buttons or numbers.
				Img.Descrip = LinkImage("font_descrip");
			}

			public class NumColl
			{
			}

			public class ImgColl
			{
				public Image Descrip;
			}

			public class BtnColl
			{
			}
		}

		// ***** * In-Game * *****
		public class Page_MessageS_inGame : Page_MessageS
		{
			/// <summary>
			/// Same short message page, in the "game" scene.
			/// </summary>
			public Page_MessageS_inGame() : base() { m_Scene = "game"; }
		}
		#endregion //... Page_MessageS ...
	}


	public partial class UI3D
	{
		#region ... Page_Achieve ...
		public class Page_Achieve : Page
		{
			public const string GOSuffix = "achieve";
			public const string GOPrefix_Button_Done = "btn31_done_";
			public const string GOPrefix_Button_Receive = "btn31_recv_";
			public const string GOPrefix_Icon_Diamond = "icon_diamond";
			public const string GOPrefix_Icon_Gold = "icon_gold";
			public const string GOPrefix_Icon_Star_Off = "icon_star_off_";
			public const string GOPrefix_Icon_Star_On = "icon_star_on_";
			public const string GOPrefix_Number_Prgs_Term = "number_prgs_term_";
			public const string GOPrefix_Number_Prgs_Level = "number_prgs_level_";
			public const string GOName_Button_Receive = "btn31_receive";
			public const string GOName_Button_Done = "btn31_done";
			public const Int32 Count_Star = 3;
			/// <summary>
			/// Count_Record gives 14 rows. Most row names use two-digit 0-based suffixes.
			/// </summary>
			public const Int32 Count_Record = 14;

			public Boundable Dlg;

			public NumColl Num = new NumColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Done					= LinkButton(GOName_Button_Done);
				Btn.Receive					= LinkButton(GOName_Button_Receive);

				Img.Record_1nd				= LinkImage("dlg33sub_record_0");
				Img.Record_2nd				= LinkImage("dlg33sub_record_offset");
				Img.FBG_Term				= LinkImage("fbg31_term");
				Img.FBG_Descrip				= LinkImage("fbg31_descrip");
				Img.FBG_Difficult = LinkImage("img31_difficult");
				Img.Font_Bonus = LinkImage("font_bonus");
				Img.Font_Difficult = LinkImage("font_difficult");
				Img.Font_Name = LinkImage("font_name");
				Img.Prgs = LinkImage("img_prgs");

				Img.Gold					= LinkImage(GOPrefix_Icon_Gold);
				Img.Jade					= LinkImage(GOPrefix_Icon_Diamond);
				Img.Ary_Star_On				= new Image[Count_Star];
				for (Int32 i = 0; i < Img.Ary_Star_On.Length; i++)
				{
					Img.Ary_Star_On[i]		= LinkImage(GOPrefix_Icon_Star_On + (i + 1));
				}
				Img.Ary_Star_Off			= new Image[Count_Star];
				for (Int32 i = 0; i < Img.Ary_Star_Off.Length; i++)
				{
					Img.Ary_Star_Off[i]		= LinkImage(GOPrefix_Icon_Star_Off + (i + 1));
				}

				Img.Ary_Name				= new Image[Count_Record];
				Img.Ary_Descrip				= new Image[Count_Record];
				for (Int32 i = 0; i < Count_Record; i++)
				{
					// D2 pads to two digits, so row 0 binds font_descrip_00 and font_name_00, and
					// row 13 binds font_descrip_13.
					Img.Ary_Descrip[i]		= LinkImage("font_descrip_" + (i).ToString("D2"));
					Img.Ary_Name[i]			= LinkImage("font_name_" + (i).ToString("D2"));
				}
				
				Num.Prgs_Total				= LinkNumber("number_prgs_total");
				Num.Ary_Bonus				= new Number[Count_Record];
				Num.Ary_Prgs_Level			= new Number[Count_Record];
				Num.Ary_Prgs_Term			= new Number[Count_Record];
				Num.Ary_Term				= new Number[Count_Record];
				for (Int32 i = 0; i < Count_Record; i++)
				{
					Num.Ary_Bonus[i]		= LinkNumber("number_bonus_" + (i).ToString("D2"));
					Num.Ary_Prgs_Level[i]	= LinkNumber(GOPrefix_Number_Prgs_Level + (i).ToString("D2"));
					Num.Ary_Prgs_Term[i]	= LinkNumber(GOPrefix_Number_Prgs_Term + (i).ToString("D2"));
					// Ary_Term uses i + 1, so row 0 binds number_term_01 and row 13 binds
					// number_term_14. The other numbers in this loop bind _00 to _13.
					Num.Ary_Term[i]			= LinkNumber("number_term_" + ((i+1).ToString("D2")));
				}

				// Dlg comes from LinkDialog and is bound after every row.
				Dlg = LinkDialog("dlgb7_1");
			}

			public class NumColl
			{
				public Number Prgs_Total;
				public Number[] Ary_Bonus;
				public Number[] Ary_Prgs_Level;
				public Number[] Ary_Prgs_Term;
				public Number[] Ary_Term;
			}

			public class ImgColl
			{
				public Image Record_1nd;
				public Image Record_2nd;
				public Image FBG_Term;
				public Image FBG_Descrip;
				public Image FBG_Difficult;
				public Image Font_Bonus;
				public Image Font_Difficult;
				public Image Font_Name;
				public Image Prgs;
				public Image Gold;
				public Image Jade;
				public Image[] Ary_Star_Off;
				public Image[] Ary_Star_On;
				public Image[] Ary_Descrip;
				public Image[] Ary_Name;
			}

			public class BtnColl
			{
				public Button Done;
				public Button Receive;

			}
		}
		#endregion //... Page_Achieve ...

		#region ... Page_Mission ...
		public class Page_Mission : Page
		{
			public const string GOSuffix = "mission";
			public const string GOPrefix_Button_Disabled = "btn31_disabled_";
			public const string GOPrefix_Button_Done = "btn31_done_";
			public const string GOPrefix_Button_Receive = "btn31_recv_";
			public const string GOPrefix_Icon_Gold = "icon_gold";
			public const string GOPrefix_Icon_Jade = "icon_diamond";
			public const string GOPrefix_Icon_Medal = "icon_medal";
			public const string GOPrefix_Icon_Star_Off = "icon_star_off_";
			public const string GOPrefix_Icon_Star_On = "icon_star_on_";
			public const string GOPrefix_Number_Prgs_Term = "number_prgs_term_";
			public const string GOName_Button_Receive = "btn31_receive";
			public const string GOName_Button_Done = "btn31_done";
			public const string GOName_Button_Disabled = "btn31_disabled";
			/// <summary>
			/// Five records, with the same two-digit 0-based naming as Page_Achieve.
			/// </summary>
			public const Int32 Count_Record = 5;
			public const Int32 Count_Star = 3;

			public Boundable Dlg;

			public NumColl Num = new NumColl();
			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Disabled				= LinkButton(GOName_Button_Disabled);
				Btn.Done					= LinkButton(GOName_Button_Done);
				Btn.Receive					= LinkButton(GOName_Button_Receive);
				Img.Record_1nd				= LinkImage("dlg33sub_record_0");
				Img.Record_2nd				= LinkImage("dlg33sub_record_offset");
				Img.Type					= LinkImage("font_type");
				Img.FBG_Term				= LinkImage("fbg31_term");
				Img.FBG_Descrip				= LinkImage("fbg31_descrip");
				Img.FBG_Difficult			= LinkImage("img31_difficult");
				Img.Font_Bonus				= LinkImage("font_bonus");
				Img.Font_Difficult			= LinkImage("font_difficult");
				Img.Gold					= LinkImage(GOPrefix_Icon_Gold);
				Img.Jade					= LinkImage(GOPrefix_Icon_Jade);
				Img.Medal					= LinkImage(GOPrefix_Icon_Medal);
				Img.Ary_Star_On = new Image[Count_Star];
				for (Int32 i = 0; i < Img.Ary_Star_On.Length; i++)
				{
					Img.Ary_Star_On[i]		= LinkImage(GOPrefix_Icon_Star_On + (i + 1));
				}
				Img.Ary_Star_Off = new Image[Count_Star];
				for (Int32 i = 0; i < Img.Ary_Star_Off.Length; i++)
				{
					Img.Ary_Star_Off[i]		= LinkImage(GOPrefix_Icon_Star_Off + (i + 1));
				}
				Img.Ary_Descrip = new Image[Count_Record];
				for (Int32 i = 0; i < Count_Record; i++)
				{
					Image GO				= LinkImage("font_descrip_" + (i).ToString("D2"));
					Img.Ary_Descrip[i]		= GO;
				}
				
				Num.Time = LinkNumber("number_time");
				// The time number and its label are switched off through their GameObjects right
				// after linking, so both start inactive.
				Num.Time.TF.gameObject.SetActive(false);

                Img.timeImg = LinkImage("font_time");
                Img.timeImg.TF.gameObject.SetActive(false);

				Num.Ary_Bonus				= new Number[Count_Record];
				Num.Ary_Prgs_Term			= new Number[Count_Record];
				for (Int32 i = 0; i < Count_Record; i++)
				{
					// Row i binds number_bonus_0i and number_prgs_term_0i, for example
					// number_bonus_04 for the last row.
					Num.Ary_Bonus[i]		= LinkNumber("number_bonus_" + (i).ToString("D2"));
					Num.Ary_Prgs_Term[i]	= LinkNumber(GOPrefix_Number_Prgs_Term + (i).ToString("D2"));
				}

				Dlg = LinkDialog("dlgb7_1");
			}

			public class NumColl
			{
				public Number Time;

				public Number[] Ary_Bonus;
				
                public Number[] Ary_Prgs_Term;
            }

			public class ImgColl
			{
				public Image Record_1nd;
				public Image Record_2nd;
				public Image FBG_Term;
				public Image FBG_Descrip;
				public Image FBG_Difficult;
				public Image Font_Bonus;
				public Image Font_Difficult;
				public Image Gold;
				public Image Jade;
				public Image Medal;
				public Image Type;
				public Image[] Ary_Star_Off;
				public Image[] Ary_Star_On;
				public Image[] Ary_Descrip;

                public Image timeImg;
            }

			public class BtnColl
			{
				public Button Disabled;
				public Button Done;
				public Button Receive;

			}
		}

		#endregion //... Page_Mission ...
	}

	public partial class UI3D
	{
		#region ... Page_Tutorial ...
		public class Page_Tutorial : Page
		{
			public const string GOSuffix = "tutorial";
			public const string GOName_Font_Control = "font_control";
			public const string GOName_Font_Operate = "font_operate";
			public const string GOName_Icon_Page = "icon_page";
			public const string GOPrefix_Item = "font_item_";
			public const string GOPrefix_Prologue = "font_prologue_";
			public const string GOPrefix_Serif = "font_serif_";
			private const Int32 Count_Item = 4;
			private const Int32 Count_Prologue = 4;
			private const Int32 Count_Serif = 16;

			public ImgColl Img = new ImgColl();
			public BtnColl Btn = new BtnColl();
			public Page_Tutorial() : base() { }

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				// lstType lists the photo suffixes and also sizes Ary_Photo, so adding an entry
				// adds a photo named img_<entry>.
				string[] lstType = new string[]
				{
					"c0000",
					"c0003"
				};

				base.Init();

				Btn.Skip					= LinkButton("btn_skip");

				Img.Arrow					= LinkImage("icon21_arrow");
				Img.BG						= LinkImage("img_1");
				Img.Dialog					= LinkImage("dlg33_1");
				Img.Operate					= LinkImage("img_operate");
                Img.Operate2 = LinkImage("fbg_operate");
                Img.Page = LinkImage(GOName_Icon_Page);
				Img.Tip_Control				= LinkImage(GOName_Font_Control);
				Img.Tip_Operate				= LinkImage(GOName_Font_Operate);
                Img.Tip_TempItem            = LinkImage("font_temp");
                Img.Ary_Photo				= new Image[lstType.Length];
				for (Int32 i = 0; i < Img.Ary_Photo.Length; i++)
				{
					Img.Ary_Photo[i]		= LinkImage("img_" + lstType[i]);
				}
				Img.Ary_Item				= new Image[Count_Item];
				for (Int32 i = 0; i < Img.Ary_Item.Length; i++)
				{
					// Item texts are 0-based, font_item_0 to font_item_3.
					Img.Ary_Item[i]			= LinkImage(GOPrefix_Item + i);
				}
				Img.Ary_Prologue			= new Image[Count_Prologue];
				for (Int32 i = 0; i < Img.Ary_Prologue.Length; i++)
				{
					// Prologue names are 1-based and two-digit, font_prologue_01 to _04. The
					// spring set below follows as font_prologue_spring_01 to _04.
					Img.Ary_Prologue[i]		= LinkImage(GOPrefix_Prologue + (i + 1).ToString("D2"));
				}

				Img.Ary_Prologue_Spring		= new Image[Count_Prologue];
				for (Int32 i = 0; i < Img.Ary_Prologue_Spring.Length; i++)
				{
					Img.Ary_Prologue_Spring[i] = LinkImage("font_prologue_spring_" + (i + 1).ToString("D2"));
				}

				Img.Ary_Serif				= new Image[Count_Serif];
				for (Int32 i = 0; i < Img.Ary_Serif.Length; i++)
				{
					// Serif texts are 0-based and two-digit, font_serif_00 to font_serif_15 for
					// Count_Serif 16.
					Img.Ary_Serif[i]		= LinkImage(GOPrefix_Serif + (i).ToString("D2"));
				}

				Img.Ary_DA					= new Image[4];
				// The four corner images fill slots 0 to 3 in the order lt, rt, lb, rb.
				Img.Ary_DA[0] = LinkImage("da_lt");
				Img.Ary_DA[1] = LinkImage("da_rt");
				Img.Ary_DA[2] = LinkImage("da_lb");
				Img.Ary_DA[3] = LinkImage("da_rb");
			}


			public class ImgColl
			{
				public Image Arrow;
				public Image BG;

                public Image Operate;
                public Image Operate2;
				public Image Dialog;

                public Image Page; // icon_page
				public Image Tip_Control;
				public Image Tip_Operate;
				public Image Tip_TempItem;

				public Image[] Ary_DA;
				public Image[] Ary_Photo;
				public Image[] Ary_Item;
				public Image[] Ary_Prologue;
				public Image[] Ary_Prologue_Spring;
				public Image[] Ary_Serif;
			}

			public class BtnColl
			{
				public Button Skip;
			}
		} // public class Page_Tutorial ...

		// ***** * In-Game * *****
		public class Page_Tutorial_inGame : Page_Tutorial
		{
			/// <summary>
			/// Same tutorial bindings, in the "game" scene.
			/// </summary>
			public Page_Tutorial_inGame() : base() { m_Scene = "game"; }
		}
		#endregion //... Page_Tutorial ...
	}

	public partial class UI3D
	{
		#region ... Page_FX ...
		public class Page_FX : Page
		{
			public const string GOSuffix = "fx";
			public const string GOName_Mask = "mask_1";

			public ImgColl Img = new ImgColl();

			public Page_FX()
				: base()
			{

			}

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				// The only binding is the mask image named by GOName_Mask.
				Img.Mask = LinkImage(GOName_Mask);
			}

			public class ImgColl
			{
				public Image Mask;
			}
		}

		// ***** * In-Game * *****
		public class Page_FX_inGame : Page_FX
		{
			/// <summary>
			/// Same mask page, in the "game" scene.
			/// </summary>
			public Page_FX_inGame() : base() { m_Scene = "game"; }
		}
		#endregion //... Page_FX ...
	}

	public partial class UI3D
	{
		#region ... Page_Lottery ...
		public class Page_Lottery : Page
		{
			public const string GOSuffix = "lottery";
			public const Int32 Count_Item = 8;

			/// <summary>
			/// tempPos is static, so every Page_Lottery instance shares it. Init uses it only as
			/// scratch space for the halo's depth.
			/// </summary>
			public static Vector3 tempPos;

			public NumColl Num = new NumColl();

			public ImgColl Img = new ImgColl();

			public BtnColl Btn = new BtnColl();

			public override String ID { get { return GOSuffix; } }

			public override void Init()
			{
				base.Init();

				Btn.Start_Diamond = LinkButton("btn31h_use_diamond");
				Btn.Start_Medal = LinkButton("btn31h_use_medal");

				Img.Dark_L = LinkImage("img_dark_left");
				Img.Dark_R = LinkImage("img_dark_right");
				Img.Light_L = LinkImage("img_light_left");
				Img.Light_R = LinkImage("img_light_right");
				Img.Halo = LinkImage("icon_halo");

				// The halo moves to z -16.8 and is scaled by Vector3.one * 2 - Vector3.forward,
				// which is (2, 2, 1): doubled in x and y and unchanged in depth.
				tempPos = Img.Halo.TF.localPosition;
				tempPos.z = -16.8f;
				Img.Halo.TF.localPosition = tempPos;
				Img.Halo.TF.localScale = Vector3.one * 2 - Vector3.forward;

				// Font7 binds font_9_7, the same name as Ary_Font[6]. Chara binds fbg_gp, the same
				// name as Ary_Icon[6].
				Img.Font7 = LinkImage("font_9_7");
				Img.Chara = LinkImage("fbg_gp");
				Img.Gold2 = LinkImage("fbg_gold_2");

				Img.Ary_Font = new Image[Count_Item];
				// i serves both as the counter for the hand-filled arrays and as the loop
				// variable. Each block resets it to 0 first.
				Int32 i = 0;
				Img.Ary_Font[i++]			= LinkImage("font_9_1");
				Img.Ary_Font[i++]			= LinkImage("font_9_2");
				Img.Ary_Font[i++]			= LinkImage("font_9_3");
				Img.Ary_Font[i++]			= LinkImage("font_9_4");
				Img.Ary_Font[i++]			= LinkImage("font_9_5");
				Img.Ary_Font[i++]			= LinkImage("font_9_6");
				Img.Ary_Font[i++]			= LinkImage("font_9_7");
				Img.Ary_Font[i++]			= LinkImage("font_9_8");

				Img.Ary_Icon				= new Image[Count_Item];
				i							= 0;
				// The icon slot order is gold, boost, medal, stealth, diamond, shield, gp,
				// missile, and Ary_Font and Ary_Normal use the same slot numbers.
				Img.Ary_Icon[i++]			= LinkImage("fbg_gold_1");
				Img.Ary_Icon[i++]			= LinkImage("fbg_boost");
				Img.Ary_Icon[i++]			= LinkImage("fbg_medal_1");
				Img.Ary_Icon[i++]			= LinkImage("fbg_stealth");
				Img.Ary_Icon[i++]			= LinkImage("fbg_diamond_1");
				Img.Ary_Icon[i++]			= LinkImage("fbg_shield");
				Img.Ary_Icon[i++]			= LinkImage("fbg_gp");
				Img.Ary_Icon[i++]			= LinkImage("fbg_missile");

				Img.Ary_Normal = new Image[Count_Item];
				for (i=0; i<Count_Item; i++)
				{
					Img.Ary_Normal[i]		= LinkImage("img_normal_" + (i + 1));
				}
				Img.Ary_HighLight			= new Image[Count_Item];
				i = 0;
				// Highlight slots 0 to 7 bind suffixes 1, 2, 3, 6, 9, 8, 7 and 4, so from slot 3
				// onward slot k is not img31h_highlight_(k+1), and suffix 5 is not bound.
				Img.Ary_HighLight[i++]		= LinkImage("img31h_highlight_1");
				Img.Ary_HighLight[i++]		= LinkImage("img31h_highlight_2");
				Img.Ary_HighLight[i++]		= LinkImage("img31h_highlight_3");
				Img.Ary_HighLight[i++]		= LinkImage("img31h_highlight_6");
				Img.Ary_HighLight[i++]		= LinkImage("img31h_highlight_9");
				Img.Ary_HighLight[i++]		= LinkImage("img31h_highlight_8");
				Img.Ary_HighLight[i++]		= LinkImage("img31h_highlight_7");
				Img.Ary_HighLight[i++]		= LinkImage("img31h_highlight_4");

				Num.Medal					= LinkNumber("number_remain_medal");
				Num.Cost_Diamond			= LinkNumber("number_cost_diamond");
				Num.Cost_Medal				= LinkNumber("number_cost_medal");
				Num.Ary_Item = new Number[Count_Item];
				// Item numbers are number_9_1 to number_9_8, one per slot in the same order as
				// Ary_Font.
				for (i = 0; i < Count_Item; i++)
				{
					Num.Ary_Item[i]			= LinkNumber("number_9_" + (i + 1));
				}
			} // public override void Init()

			public class NumColl
			{
				public Number Medal;
				public Number Cost_Diamond;
				public Number Cost_Medal;
				public Number[] Ary_Item;
			} // public class NumColl

			public class ImgColl
			{
				public Image Dark_L;
				public Image Dark_R;
				public Image Light_L;
				public Image Light_R;
				public Image Halo;
				public Image Font7;
				public Image Chara;
				public Image Gold2; // = fbg_gold_2
				public Image[] Ary_Font;
				public Image[] Ary_Icon;
				public Image[] Ary_Normal;
				public Image[] Ary_HighLight;
			}

			public class BtnColl
			{
				public Button Start_Diamond;
				public Button Start_Medal;
			}
		} // Page_Lottery
		#endregion //... Page_Lottery ...
	}
}
