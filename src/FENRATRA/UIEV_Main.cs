/*
 * Runs the main character-select screen. Init wires the button and touch callbacks, lays out the
 * widgets and applies the persisted tutorial and gift-offer state. Framemove runs each frame to
 * pulse the gift button, swing the arrows, slide the detail toolbar and turn the preview camera.
 * P_Cleanup undoes Init before the click handlers switch Main_FENRATRA.Step. All state is static
 * and shared: m_Current is the shown character, CharaDetail.DetailMode (0 normal, 1 entering
 * detail, 2 detail, -1 leaving) redraws through its setter, and the persisted Success13 and raider
 * tutorial steps gate the check handlers. Buying goes P_Buy, then the employ dialog, then the gold
 * or jade handlers with top-up dialogs, then BuyCharaBack; gift offers go through the UIEV_PE*
 * dialogs to E_End or Chara_End.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QUALARA;
using FUI;
using FENRATRA;
/** UI-Event : Main : Path -> UIEV->Main */
namespace FENRATRA{
/// <summary>
/// Every member is static, so the empty constructor creates nothing that is used; screen state
/// lives in the static fields below and persists between Init calls within a process.
/// </summary>
public class UIEV_Main{public UIEV_Main(){}
////basic structure
public enum UpdateBuyState{Unknow = 0,BuyChara,BuyGoldInUpgrade,Count}
////callback
////attribute
////interface
//
private const float BackSDKTimeSpace = 0.3f;
////static-attribute
public     static                    int                          GetCurrent                                     {get{                             return m_Current                   ; } }
/// <summary>
/// Set to true by E_Click_UpgradeAll when a locked character's upgrade button is pressed during the
/// tutorial. In the code here it is only written, never reset.
/// </summary>
public     static           bool         isTurPigUsed        =   false;
//
public const string      BeforeShootChara         =  "beforeShootChara";
/// <summary>
/// Preferences key under which CheckVersion stores a date string; the key's text is used only as an
/// identifier.
/// </summary>
private const string     CheckDataVesion          =  "BlackCatjixianzhuiji";
private const string     PushGiftSix              =   "PushGiftSix";        ////日折扣
/// <summary>
/// Preferences key behind mHaveBlackCat; every read and write of that property goes through this
/// key.
/// </summary>
private const string     HaveBlackCatKey          =   "ShootHaveBlackCat";  ////是否有黑猫追击
/// <summary>
/// Preferences key behind mSuccess13; it is public so other screens can use the same stored value.
/// </summary>
public const string       Success13Key            =   "Success13";          ////猫砸猫是否成功

/// <summary>
/// Direction of the gift-button pulse in P_animateGift: true shrinks Zoom toward the negative
/// shrink limit, false grows it toward the enlarge limit.
/// </summary>
public static bool Backward;
/// <summary>
/// Set once the shrink limit is reached; P_animateGift then holds the button still until
/// UI_Cfg.Buy.Shrink.Wait seconds have passed since WaitBegin.
/// </summary>
public static bool Wait;
/// <summary>
/// Time.time at which the last shrink reached its limit, used to measure the pause before growing
/// again.
/// </summary>
public static float WaitBegin;
/// <summary>
/// Offset added to 1 to form the gift button's uniform scale. It stays between -Shrink.Limit and
/// Enlarge.Limit because each bound is clamped where it flips direction.
/// </summary>
public static float Zoom;

//         本地存储
public static  Success13 mSuccess13
{
    // The getter re-reads preferences on every access instead of trusting the cached int, so the
    // value always reflects what was last stored. The int is cast without a range check.
    get
    {
        success13 = Perfs_FENRATRA.GetInt(Success13Key);
        return (Success13)success13;
    }
    // The setter writes through at once, so a tutorial step change such as UnLock to TurForce in
    // Init survives a restart.
    set
    {
        success13 = (int)value;
        Perfs_FENRATRA.SetInt(Success13Key,success13);
    }
}
/// <summary>
/// Persisted flag read against 0 by Init and E_Click_Shoot to decide whether the chase lock
/// applies. P_Back_unlockChase sets it to 1 after character 3 is bought.
/// </summary>
public static int mHaveBlackCat
{
    get
    {
        haveBlackCat = Perfs_FENRATRA.GetInt(HaveBlackCatKey);
        return haveBlackCat;
    }
     set
    {
        haveBlackCat = value;
        Perfs_FENRATRA.SetInt(HaveBlackCatKey,haveBlackCat);
    }
}

/// <summary>
/// Armed by BackSDKFlag. AfterPurUpdateUI clears it only after BackSDKTimeSpace (0.3 s) has passed
/// since BackSDKCurrentTime, so the refresh runs one frame later than that at the earliest.
/// </summary>
public static bool BackSDK;
/// <summary>
/// realtimeSinceStartup captured when the flag was armed; it uses real time, so the delay also runs
/// while Time.timeScale is 0.
/// </summary>
public static float BackSDKCurrentTime;
/// <summary>
/// Picks the sound in P_playFX: true plays the full-level sound and is reset there. P_UpgradeAll
/// sets it and Init clears it.
/// </summary>
public static bool isLevelFull;
/// <summary>
/// Set when PushSuper2 opens the gift-7 offer and cleared when CharaGift opens offer 6 for
/// character 6.
/// </summary>
public static bool isPushGiftSuper;
public static bool giftIsActive;
/// <summary>
/// Which refresh the pending BackSDK flag should trigger; P_Upgrade writes BuyGoldInUpgrade through
/// BackSDKFlag.
/// </summary>
public static UpdateBuyState updateBuyState = UpdateBuyState.Unknow;
/// <summary>
/// Persisted shoot-tutorial progress. Init moves UnLock to TurForce, TurForce shows the forced
/// arrow on the Shoot button and blocks most other checks, and E_Click_Shoot moves TurForce to
/// Over.
/// </summary>
public enum Success13
{
     Unknown = 0,
     UnLock,
     TurForce,
     Over,
     Count
}

////static-method
public     static void              Patch_BF232             (                                 )
{
}
//
private static int                                          m_Current               =      0;  ////当前车辆ID
/// <summary>
/// -1 means no override. P_Exchange sets it to m_Current before leaving for the diamond screen, so
/// the next Init reloads that character instead of Data.Selected and then resets it to -1.
/// </summary>
private static int                                          m_OverrideChara         =     -1;
/// <summary>
/// Role being bought. P_Buy sets it first, so the later purchase callbacks (E_Buy_Gold, E_BuyG,
/// E_Buy_Jade, E_BuyD) mark this role Usable or retry P_Buy with it.
/// </summary>
private static Role_FENRATRA                                     m_Target                   =   null;
/// <summary>
/// True between a touch that began inside ScrollRegion and its end; E_Moved scrolls the gift list
/// only while it is set.
/// </summary>
private static bool                                         m_Down_Gift             =  false;
/// <summary>
/// True while a touch that began in RotateRegion during preview is held; E_Moved turns the
/// character model only while it is set.
/// </summary>
private static bool                                         m_Down_Chara            =  false;
/// <summary>
/// Vertical spacing between stacked gift buttons, used by P_Arrange for placement, by P_Cleanup to
/// reset the second button and by E_Moved for the scroll range.
/// </summary>
private static float                                        m_H                            =     0f;
/// <summary>
/// World y of the first gift button, captured in Init before the buttons are reparented; P_Arrange
/// stacks the others from here.
/// </summary>
private static float                                        m_Begin_Y             =     0f;  ////last-y
/// <summary>
/// Touch x from the previous event; E_Moved turns the model by the difference and then updates it.
/// </summary>
private static int                                          m_Last_X                   =      0;
/// <summary>
/// Touch y from the previous event during a gift-list drag; P_checkNotice also compares it with
/// m_Down_Y to tell a drag from a tap.
/// </summary>
private static int                                          m_Last_Y                   =      0;
/// <summary>
/// Touch y at press time. P_checkNotice cancels a click when the finger moved more than 4 pixels
/// from here.
/// </summary>
private static int                                          m_Down_Y                   =      0;
/// <summary>
/// Scroll offset of the gift list, clamped in E_Moved to 0..v_max_scroll and written as the
/// container's local y.
/// </summary>
private static int                                          m_Scroll_Cur         =      0;
/// <summary>
/// Number of gift buttons that P_Arrange left visible. It sets both the stacking slot of the next
/// button and the scroll range.
/// </summary>
private static int                                          m_Count                      =      0;
/// <summary>
/// Widest progress-bar width found in P_init3D. It starts at 0 so that the first real width
/// replaces it.
/// </summary>
private static int                                          m_PrgsW_Max           =     0;
/// <summary>
/// Narrowest progress-bar width. It starts at 1000 so that the first real width below that replaces
/// it; bars are mapped into the range Min..Max.
/// </summary>
private static int                                          m_PrgsW_Min           =  1000;
/// <summary>
/// Five slots, one per stat (speed, accel, boost, skill, gold in P_Update_Role order). P_init3D
/// fills them and P_Cleanup nulls them.
/// </summary>
private static FUI__Puzzle_31[]                             m_Ary_Deco =new FUI__Puzzle_31[5];  ////装饰图标
/// <summary>
/// Per-stat bars whose width shows the reachable maximum; hidden once the stat is full.
/// </summary>
private static FUI__Puzzle_31[]                             m_Ary_Max  =new FUI__Puzzle_31[5];  ////背景图标
/// <summary>
/// Per-stat bars whose width shows the current value. Their widths in P_init3D also set m_PrgsW_Max
/// and m_PrgsW_Min.
/// </summary>
private static FUI__Puzzle_31[]                             m_Ary_Now  =new FUI__Puzzle_31[5];  ////进度图标
/// <summary>
/// Parent of the gift buttons. P_updateScroll moves it by m_Scroll_Cur so the whole list scrolls as
/// one, and it is null-checked before use.
/// </summary>
private static UnityEngine.Transform                        m_TF_Container              =   null;
/// <summary>
/// Effect objects released by P_Term_FX_Banger during cleanup; each is destroyed only when non-null
/// and then set to null.
/// </summary>
private static GameObject                m_GO_Banger_Left                      =   null; // 鞭炮
private static GameObject                m_GO_Banger_Right                    =   null;
private static GameObject                m_GO_Lantern_Left                      =   null; // 灯笼
private static GameObject                m_GO_Lantern_Right                    =   null;
/// <summary>
/// Texture handed to the resource loader in P_loadCharaDesc and dropped in P_Cleanup together with
/// the material's texture.
/// </summary>
private static Texture2D                   m_T2D_CharaDesc                        =   null; ////角色描述
/// <summary>
/// Eight entries indexed by m_Current, shown as the right-hand point total in P_Update_Role. An
/// index of 8 or more would throw.
/// </summary>
static float[] RoleMaxPoint = new float[]{601f, 655f, 713f, 762f, 792f, 822f, 835f, 815};
/// <summary>
/// Eight entries indexed by m_Current, shown as the current point total while the character is
/// still locked.
/// </summary>
static float[] RoleMinPoint = new float[]{551f, 598f, 653f, 696f, 720f, 732f, 745f, 653};

/// <summary>
/// Selection in force before Shoot replaces it with the black-cat index; E_Click_Shoot also stores
/// it in preferences under BeforeShootChara.
/// </summary>
private static int charaSelectCurrent;
/// <summary>
/// Per-stat upgrade prices written by P_Update_Role for stats not yet at max and read by
/// E_Click_Upgrade and P_Upgrade. A price is only as fresh as the last P_Update_Role run.
/// </summary>
static float[] levelPrice = new float[5];
static bool pushedGiftSix = false;
/// <summary>
/// Cache behind mSuccess13; the property reloads it from preferences on each get.
/// </summary>
private static int  success13;
/// <summary>
/// Cache behind mHaveBlackCat, reloaded on each get.
/// </summary>
private static int haveBlackCat;

/// <summary>
/// Limits PushItems to one gift push per process, whatever the number of Init calls.
/// </summary>
private static bool PushItemOnlyOne;
/// <summary>
/// Limits the phone-number request in Init to the first Init of the process.
/// </summary>
private static bool GamePlayOnlyOnce;

public const int  purGiftIndex =   9;

/// <summary>
/// Current level-up effect. P_playFX destroys it before spawning a new one, so at most one plays at
/// a time.
/// </summary>
static Transform tranFX;

/// <summary>
/// Role offered through a gift dialog. Chara_End falls back to P_Buy with it when the offer is
/// declined.
/// </summary>
static Role_FENRATRA currentRole;

/// <summary>
/// World position of the left arrow captured in Init; MoveArrowAni swings the arrow around this
/// base, not around its moving position.
/// </summary>
static Vector3 leftPos;
static Vector3 rightPos;

/// <summary>
/// Tutorial arrow z saved when the forced tutorial starts, written back when Shoot or Raiders is
/// clicked.
/// </summary>
static float m_Z;
/// <summary>
/// z of the Shoot or Deposer button before it is pulled to -45 for the tutorial, restored by the
/// matching click handler.
/// </summary>
static float mShoot_Z;


////机操作： init-func.------------------------------------------
private static void              P_init3D                 (                                 )
{
    // The LSP dialog stays hidden; its local position is only read at the end of this method and
    // by P_moveSubDlg as one end of the slide.
    UI3D.Main.Dlg_SubLSP.Hide();
    // Reparenting under Dlg_Main makes the upgrade button move with the main dialog, which
    // HideMainDlg shifts to x -2000 for preview.
    UI3D.Main.Btn.Upgrade.TF.parent = UI3D.Main.Dlg_Main.TF;
    // Level-up buttons, enabled or disabled, go under Dlg_Sub so they slide with it in
    // P_moveSubDlg and are shown or hidden with it.
    for (int i = 0; i < UI3D.Main.Btn.Ary_LevelUp.Length; i++)
    {
        UI3D.Main.Btn.Ary_LevelUp[i].TF.parent = UI3D.Main.Dlg_Sub.TF;
    }
    for (int i = 0; i < UI3D.Main.Btn.Ary_LevelUp_Disabled.Length; i++)
    {
        UI3D.Main.Btn.Ary_LevelUp_Disabled[i].TF.parent = UI3D.Main.Dlg_Sub.TF;
    }
    FUI_Base v_fui;
    // The loop is bounded by the Max array's length but reads the Deco array, so the Deco array
    // must be at least as long; more than five entries would overflow m_Ary_Deco.
    for (int i = 0; i < UI3D.Main.Img.Ary_Param_Max.Length; i++)
    {
        v_fui                = UI3D.Main.Img.Ary_Param_Deco[i].Fui;
        m_Ary_Deco[i]        = (FUI__Puzzle_31)v_fui;
    }
    for (int i = 0; i < UI3D.Main.Img.Ary_Param_Max.Length; i++)
    {
        // The casts assume each widget's Fui is an FUI__Puzzle_31; any other type throws
        // InvalidCastException here.
        v_fui                = UI3D.Main.Img.Ary_Param_Max[i].Fui;
        m_Ary_Max[i]         = (FUI__Puzzle_31)v_fui;
    }
    for (int i = 0; i < UI3D.Main.Img.Ary_Param_Now.Length; i++)
    {
        v_fui                = UI3D.Main.Img.Ary_Param_Now[i].Fui;
        m_Ary_Now[i]         = (FUI__Puzzle_31)v_fui;
        // Tracks the width range of the Now bars. Example: widths 120, 300 and 200 leave Max 300
        // and Min 120, so the bars later map values into 120..300.
        m_PrgsW_Max          = System.Math.Max(m_PrgsW_Max, v_fui.Bound.W);
        m_PrgsW_Min          = System.Math.Min(m_PrgsW_Min, v_fui.Bound.W);
    }
    // The toolbar group exists only between this point and P_Cleanup, which destroys it and nulls
    // the field, so each Init after a cleanup builds it again.
    if (null == UIEV_Main.CharaDetail.TF_ToolBar)
    {
        // The group is created under the Next button's parent and then receives the play buttons
        // and backgrounds, so P_moveToolbar slides them all through one localPosition.
        UIEV_Main.CharaDetail.TF_ToolBar            = GO_QUALARA.New("Group_Panel", UI3D.Main.Btn.Next.TF.parent);
        UIEV_Main.CharaDetail.TF_ToolBar.localScale = Vector3.one;
        UI3D.Main.Btn.Next.TF.parent                = UIEV_Main.CharaDetail.TF_ToolBar;
        if (UI3D.Main.Btn.Challenge != null)
            UI3D.Main.Btn.Challenge.TF.parent       = UIEV_Main.CharaDetail.TF_ToolBar;
        if (UI3D.Main.Btn.Item != null)
            UI3D.Main.Btn.Item.TF.parent            = UIEV_Main.CharaDetail.TF_ToolBar;
        UI3D.Main.Btn.Deposer.TF.parent             = UIEV_Main.CharaDetail.TF_ToolBar;
        UI3D.Main.Btn.Shoot.TF.parent               = UIEV_Main.CharaDetail.TF_ToolBar;
        UI3D.Main.Btn.Quick.TF.parent               = UIEV_Main.CharaDetail.TF_ToolBar;
        for (int i = 0; i < UI3D.Main.Img.Ary_BG.Length; i++)
        {
            UI3D.Main.Img.Ary_BG[i].TF.parent       = UIEV_Main.CharaDetail.TF_ToolBar;
        }
    }
    // Position_SubDlg receives the fixed SubDlag vector, and Dlg_Sub starts at the LSP position.
    // P_moveSubDlg interpolates between these two ends.
    UIEV_Main.CharaDetail.Position_SubDlg = UIEV_Main.CharaDetail.SubDlag;
    UI3D.Main.Dlg_Sub.TF.localPosition    = UI3D.Main.Dlg_SubLSP.TF.localPosition;
}

////机操作： manager--public========================================================
public static void Init                   (                                 )
{
    // The phone-number request runs only on the first Init of the process.
    if(!GamePlayOnlyOnce)
    {
        AndroidStatic.GetPhoneNumber();
        GamePlayOnlyOnce = true;
    }

    isLevelFull = false;
    // Turns the "gift" overlay on each time the main screen opens.
    GRT_UI_FENRATRA.Overlay("gift", true);

    // Registered on every Init and unregistered in P_Cleanup, so each entry is paired with the
    // matching exit.
    Input_QUALARA.registerTouch_Began (E_Began                               );
    Input_QUALARA.registerTouch_Ended (E_Ended                               );
    Input_QUALARA.registerTouch_Moved (E_Moved                               );
    UI3D.Main                .Show(                                 );
    if (null != MobileBloom.Instance) MobileBloom.Instance.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
    // Selected == -1 means no character has been chosen yet; in that case m_Current keeps its
    // previous value and no model is loaded here.
    if (Player_FENRATRA.me.Data.Selected != -1)
    {
        m_Current          = Player_FENRATRA.me.Data.Selected;
        // The override wins once. Example: Selected 2 and m_OverrideChara 5 load character 5, set
        // m_Current to 5 and reset the override, while Data.Selected stays 2.
        if (m_OverrideChara != -1)
            m_Current = m_OverrideChara;
        Chara_FENRATRA    .Load(m_Current                          );
        if (m_OverrideChara != -1)
            m_OverrideChara = -1;
    }
    // Must run before the DetailMode assignment below: that setter calls P_Update_Role, which
    // resizes the stat bars that P_init3D fills.
    P_init3D                   (                                 );
    // The bound comes from Ary_MissComp but Ary_AchiComp is indexed too, so the achievement array
    // must be at least as long.
    for (int i = 0; i < UI3D.Main.Img.Ary_MissComp.Length; i++)
    {
        if (UI3D.Main.Img.Ary_AchiComp[i] != null)
            UI3D.Main.Img.Ary_AchiComp[i].Hide();
        if (UI3D.Main.Img.Ary_MissComp[i] != null)
            UI3D.Main.Img.Ary_MissComp[i].Hide();
    }
    // Assigning through the setter, not the field, also runs P_dispSubDlg, P_dispMisc(true) and a
    // first P_Update_Role.
    CharaDetail.DetailMode           =        0;
    SoundMgr_FENRATRA.MainCharaInit();
    if    (UI3D.Title.Btn.Touch.SeType != UICore.SE_Type.None) UI3D.Title.Btn.Touch.SeType = UICore.SE_Type.None;
    // Achieve, Mission and Lottery use the common E_Check gate, which is false during either
    // forced tutorial or while an overlay is open.
    UI3D.Main.Btn.Achieve.E_Click = E_Click_Achieve;
    UI3D.Main.Btn.Mission.E_Click = E_Click_Mission;
    UI3D.Main.Btn.Lottery.E_Click = E_Click_Lottery;
    if (UI3D.Main.Btn.Challenge != null) 
    UI3D.Main.Btn.Challenge.E_Check = E_Check;
    if(UI3D.Main.Btn.Challenge != null)
    UI3D.Main.Btn.Challenge.E_Click = E_Click_Challenge;
    if (UI3D.Main.Img.Item_1 != null) UI3D.Main.Img.Item_1.Hide();
    if (UI3D.Main.Img.Item_2 != null) UI3D.Main.Img.Item_2.Hide();
    if (UI3D.Main.Btn.Deposer != null)
    UI3D.Main.Btn.Deposer.E_Click = E_Click_Raiders;
    // Shoot and Deposer get their own gates so each stays clickable during its own forced tutorial
    // while the other is blocked.
    UI3D.Main.Btn.Shoot           .E_Click = E_Click_Shoot;
    UI3D.Main.Btn.Quick           .E_Click = E_Click_Quick;
    UI3D.Main.Btn.Next            .E_Click = E_Click_Next;
    UI3D.Main.Btn.Achieve         .E_Check = E_Check;
    UI3D.Main.Btn.Mission         .E_Check = E_Check;
    UI3D.Main.Btn.Lottery         .E_Check = E_Check;
    if (UI3D.Main.Btn.Deposer != null)
    UI3D.Main.Btn.Deposer         .E_Check = E_CheckRaiders;
    UI3D.Main.Btn.Shoot           .E_Check = E_CheckShoot;
    UI3D.Main.Btn.Quick           .E_Check = E_Check;
    UI3D.Main.Btn.Arrow_Left.SeType = UICore.SE_Type.Arrow;
    UI3D.Main.Btn.Arrow_Right.SeType = UICore.SE_Type.Arrow;
    UI3D.Main.Btn.Arrow_Left.E_Click = E_Click_Left;
    UI3D.Main.Btn.Arrow_Right.E_Click = E_Click_Right;
    UI3D.Main.Btn.Arrow_Left.E_Check = E_Check;
    UI3D.Main.Btn.Arrow_Right.E_Check = E_Check;
    UI3D.Main.Btn.Lock_Chara      .E_Click = E_Click_CharaLock;
    UI3D.Main.Btn.Lock_Chara      .E_Check = E_Check;
    // Next uses E_Check_Next, which, unlike E_Check, lets the tutorial press it once a character
    // is selected.
    UI3D.Main.Btn.Next.E_Check = E_Check_Next;
    UI3D.Main.Btn.CharaDetail.E_Click = E_Click_Detail;
    UI3D.Main.Btn.CharaDetail.E_Check = E_Check_Detail;
    UI3D.Main.Btn.Upgrade.E_Click     = E_Click_UpgradeAll;
    UI3D.Main.Btn.Upgrade.E_Check     = E_Check_UpgradeAll;
    // Every level-up button shares one click handler, which tells the stats apart by the button's
    // Index.
    for (int i                        =0; i                        <UI3D.Main.Btn.Ary_LevelUp.Length; i++)
    {
        UI3D.Main.Btn.Ary_LevelUp[i].E_Check = E_Check_Upgrade;
        UI3D.Main.Btn.Ary_LevelUp[i].E_Click = E_Click_Upgrade;
    }
    // Read before the reparenting below, so m_Begin_Y is the first button's original world y.
    if (UI3D.Main.Btn.Ary_Gift.Length >0)
        m_Begin_Y                 = UI3D.Main.Btn.Ary_Gift[0].TF.position.y;
    // Reparenting puts all gift buttons under m_TF_Container so P_updateScroll can shift them
    // together.
    for (int i = 0; i < UI3D.Main.Btn.Ary_Gift.Length; i++)
    {
        UICore.Button btn = UI3D.Main.Btn.Ary_Gift[i];
        btn.TF.parent = m_TF_Container;
    }
    // Index 5 makes E_Click_Notice take its case 5 if this button is ever routed there, although
    // its own click handler is E_Click_Notice_01.
    UI3D.Main.Btn.Gift.Index = 5;
    UI3D.Main.Btn.Gift.E_Click = E_Click_Notice_01;
    UI3D.Main.Btn.Gift.E_Check = E_Check;
    // ClickGiftSix runs only when gift 6 is not yet recorded and no tutorial is running; a
    // recorded gift takes no action.
    if (Player_FENRATRA.me.Data.IA_Gift.Get(6) != 0)
    {
        
    }
    else
    {
        if (!Tutorial_FENRATRA.isTutorial)
        {
            ClickGiftSix();
        }
    }

    // Bounds are computed before hiding so E_Began can still hit-test the invisible drag regions.
    if (UI3D.Main.ScrollRegion != null)
    {
        UI3D.Main.ScrollRegion.RecalculateBound();
        UI3D.Main.ScrollRegion.Hide();
    }
    if (UI3D.Main.RotateRegion != null)
    {
        UI3D.Main.RotateRegion.RecalculateBound();
        UI3D.Main.RotateRegion.Hide();
    }

    // The chase lock icon shows only when free unlock is off, the shoot tutorial has not started
    // (value 0), no chapter above 0 is unlocked and the black-cat flag is 0, the same test
    // E_Click_Shoot uses to refuse.
    if (GameCfg_FENRATRA.Unlock.Free==0)
    {
        UI3D.Main.Img.Lock_Chase.Disp = (int)mSuccess13 == 0 && Player_FENRATRA.me.Record.Chapter_getMaxUnlocked() < 1 && mHaveBlackCat == 0;
    }
    else
    {
        UI3D.Main.Img.Lock_Chase.Disp = false;
    }
    
    // The Deposer lock shows while the raider tutorial step is 0 and fewer than two chapters are
    // unlocked.
    UI3D.Main.Img.Lock_Deposer.Disp = (int)Raiders_FENRATRA.mRaiderTutorialStep == 0 && Player_FENRATRA.me.Record.Chapter_getMaxUnlocked() < 2;
    if (UI3D.Main.Img.Dirty_Achieve != null)
    UI3D.Main.Img.Dirty_Achieve.Disp = UIEV_Achieve.Dirty;
    if (UI3D.Main.Fnt.Dirty_Achieve != null)
        UI3D.Main.Fnt.Dirty_Achieve.Disp = UIEV_Achieve.Dirty;
    UI3D.Main.Img.Dirty_Mission.Disp = UIEV_Mission.Dirty;
    UI3D.Main.Fnt.Dirty_Mission.Disp = UI3D.Main.Img.Dirty_Mission.Disp;
    // The lottery badge shows when medals cover the cost. Example: 30 medals against a cost of 30
    // shows it.
    UI3D.Main.Img.Dirty_Lottery.Disp = Player_FENRATRA.me.Data.Medal >= GameCfg_FENRATRA.Lottery.Cost.Medal;
    UI3D.Main.Fnt.Dirty_Lottery.Disp = UI3D.Main.Img.Dirty_Lottery.Disp;
    // Queued diamond and gold messages are added before Message_FENRATRA.Begin below so this
    // screen shows them.
    P_Message_Make               (                                 );
    if (GameCfg_FENRATRA.Version.SpecialLoginBonus != 0)
    {
        Login_Special_FENRATRA.      Check(                                 );
    }
    Message_FENRATRA.      Begin(                                 );
    // Persisting TurForce means the forced Shoot tutorial comes back on the next Init until Shoot
    // is clicked.
    if (mSuccess13 == Success13.UnLock)
    {
        mSuccess13 = Success13.TurForce;
    }
    // The shoot tutorial takes priority; the raider tutorial is considered only when the shoot
    // tutorial is not forced. The button is pulled to z -45 and its old z is saved for
    // E_Click_Shoot or E_Click_Raiders to restore.
    if (mSuccess13 == Success13.TurForce)
    {
        UIEV_FX.ShowMask();
        Tutorial_FENRATRA.ShootTurShowArrow(315, "ShootTur");
        mShoot_Z = UI3D.Main.Btn.Shoot.TF.localPosition.z;
        Vector3 ver = UI3D.Main.Btn.Shoot.TF.localPosition;
        ver.z = -45;
        UI3D.Main.Btn.Shoot.TF.localPosition = ver;
        if (UI3D.Tutorial.Img.Arrow != null)
        {
            UI3D.Tutorial.Img.Arrow.Fui.loadT2D(false);
            m_Z = UI3D.Tutorial.Img.Arrow.TF.localPosition.z;
        }
    }
    else
    {
        if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.UnLock)
        {
            Raiders_FENRATRA.mRaiderTutorialStep = Raiders_FENRATRA.RaiderTutorialStep.TurForce;
        }
        if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)
        {
            UIEV_FX.ShowMask();
            Tutorial_FENRATRA.ShootTurShowArrow(315, "RaidersTur");
            mShoot_Z = UI3D.Main.Btn.Deposer.TF.localPosition.z;
            Vector3 ver = UI3D.Main.Btn.Deposer.TF.localPosition;
            ver.z = -45;
            UI3D.Main.Btn.Deposer.TF.localPosition = ver;
            if (UI3D.Tutorial.Img.Arrow != null)
            {
                UI3D.Tutorial.Img.Arrow.Fui.loadT2D(false);
                m_Z = UI3D.Tutorial.Img.Arrow.TF.localPosition.z;
            }
        }
    }
    // Runs after the tutorial states above are set, so its TurForce checks see this Init's values
    // and push no offer over a forced tutorial.
    PushSuper2();

    // Draws the stats for m_Current, which may have changed above from Selected or the override.
    P_Update_Role                 (                                 );
    // Arrow bases are captured after layout and the first P_Update_Role; MoveArrowAni moves the
    // arrows relative to these values.
    if (UI3D.Main.Btn.Arrow_Left != null)
    leftPos = UI3D.Main.Btn.Arrow_Left.TF.position;
    if (UI3D.Main.Btn.Arrow_Right != null)
    rightPos = UI3D.Main.Btn.Arrow_Right.TF.position;
    // One-shot request from another screen to open straight into detail mode; it is cleared first
    // so it fires once.
    if(UIEV_Main.CharaDetail.itemMain)
    {
        UIEV_Main.CharaDetail.itemMain = false;
        UIEV_Main.CharaDetail.DetailMode = 1;
    }

    P_Init_SpringVersion           (                                 );
}

////机操作： preload-func.------------------------------------------
private static void              P_Init_SpringVersion     (                                 )
{
    // Hides every seasonal decoration at startup. The right lantern array is indexed with the left
    // array's length and must be at least as long.
    UI3D.Main.Img.Banger_Left.Hide();
    UI3D.Main.Img.Banger_Right.Hide();

    for (int i = 0; i < UI3D.Main.Img.Ary_Lantern_Left.Length; i++)
    {
        UI3D.Main.Img.Ary_Lantern_Left[i].Hide();
        UI3D.Main.Img.Ary_Lantern_Right[i].Hide();
    }

    for (int i = 0; i < UI3D.Main.Img.Ary_Snow.Length; i++)
    {
        UI3D.Main.Img.Ary_Snow[i].Hide();
    }
}

private static void              P_Init_FX_Banger         (                                 )
{
    Renderer[]     v_ary_rdr = new Renderer[1];
}

private static GameObject        P_loadFX                 (string p_name, UnityEngine.Transform p_tf, Renderer[] p_ary, float p_ofs)
{
    // Returns null when the loader yields nothing; otherwise the new object takes the place of
    // placeholder p_tf.
    GameObject    ret =  UICore.LoadAB_FX_UI(p_name, p_ary);
    if (null ==   ret)   return null;
    if (null != ret.renderer) ret.renderer.enabled =  false;
    // p_ofs is a normalized phase for the "idle" clip: 0.5 starts it halfway, so several copies
    // need not animate in step.
    if (null != ret.animation) ret.animation["idle"].normalizedTime = p_ofs;
    // The 180-degree turn about y faces the effect the opposite way from its default.
    ret.transform.localEulerAngles        =  new                 Vector3(0f, 180f, 0f);
    // The effect takes the placeholder's parent and local position, and then the placeholder's
    // renderer is disabled so only the effect is drawn.
    ret.transform.parent           =  p_tf.parent;
    ret.transform.localPosition    =  p_tf.localPosition;
    ret.transform.localScale       =  Vector3.one;
    ((Renderer)p_tf.renderer).enabled =  false;
    return ret;
}

private static void             TutorialShootRaider()
{
    // Repeats Init's tutorial branch: the shoot tutorial is forced first, and the raider tutorial
    // only when the shoot tutorial is not in TurForce.
    if (mSuccess13 == Success13.UnLock)
    {
        mSuccess13 = Success13.TurForce;
    }
    if (mSuccess13 == Success13.TurForce)
    {
        UIEV_FX.ShowMask();
        Tutorial_FENRATRA.ShootTurShowArrow(315, "ShootTur");
        mShoot_Z = UI3D.Main.Btn.Shoot.TF.localPosition.z;
        Vector3 ver = UI3D.Main.Btn.Shoot.TF.localPosition;
        ver.z = -45;
        UI3D.Main.Btn.Shoot.TF.localPosition = ver;
        if (UI3D.Tutorial.Img.Arrow != null)
        {
            UI3D.Tutorial.Img.Arrow.Fui.loadT2D(false);
            m_Z = UI3D.Tutorial.Img.Arrow.TF.localPosition.z;
        }
    }
    else
    {
        if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.UnLock)
        {
            Raiders_FENRATRA.mRaiderTutorialStep = Raiders_FENRATRA.RaiderTutorialStep.TurForce;
        }
        if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)
        {
            UIEV_FX.ShowMask();
            Tutorial_FENRATRA.ShootTurShowArrow(315, "RaidersTur");
            mShoot_Z = UI3D.Main.Btn.Deposer.TF.localPosition.z;
            Vector3 ver = UI3D.Main.Btn.Deposer.TF.localPosition;
            ver.z = -45;
            UI3D.Main.Btn.Deposer.TF.localPosition = ver;
            if (UI3D.Tutorial.Img.Arrow != null)
            {
                UI3D.Tutorial.Img.Arrow.Fui.loadT2D(false);
                m_Z = UI3D.Tutorial.Img.Arrow.TF.localPosition.z;
            }
        }
    }
}

private static void             CheckVersion()
{
    // On the first call, with no stored value, today's date string is saved. The comparison
    // depends on DateTime's current-culture ToString format.
    if (Perfs_FENRATRA.GetString(CheckDataVesion) == string.Empty)
    {
        Perfs_FENRATRA.SetString(CheckDataVesion, System.DateTime.Now.Date.ToString());
    }
    else
    {
        // On a later call the app quits when the stored string differs from today's, so any day
        // other than the first stored one ends the application.
        if (Perfs_FENRATRA.GetString(CheckDataVesion) != System.DateTime.Now.Date.ToString())
        {
            Application.Quit();
        }
    }
}

////机操作： update-func.-------------------------------------------
private static void Update_Dirty()
{
    // Same badge logic as in Init. P_Update_Role calls this except in DetailMode 2.
    if (UI3D.Main.Img.Dirty_Achieve != null)
    UI3D.Main.Img.Dirty_Achieve.Disp = UIEV_Achieve.Dirty;
    if (UI3D.Main.Fnt.Dirty_Achieve != null)
        UI3D.Main.Fnt.Dirty_Achieve.Disp = UIEV_Achieve.Dirty;
    UI3D.Main.Img.Dirty_Mission.Disp = UIEV_Mission.Dirty;
    UI3D.Main.Fnt.Dirty_Mission.Disp = UI3D.Main.Img.Dirty_Mission.Disp;
    // The lottery badge is recomputed from the medal balance on each call, so spending medals
    // elsewhere takes effect on the next redraw.
    UI3D.Main.Img.Dirty_Lottery.Disp = Player_FENRATRA.me.Data.Medal >= GameCfg_FENRATRA.Lottery.Cost.Medal;
    UI3D.Main.Fnt.Dirty_Lottery.Disp = UI3D.Main.Img.Dirty_Lottery.Disp;
}
//
public static void P_Arrange()
{
    // Rebuilds the visible gift list from scratch; m_Count restarts at 0 so the visible buttons
    // pack upward with no gaps.
    m_Count      =  0;
    UnityEngine.Vector3    v_pst   =  Vector3.zero;
    bool        v_has   =  false;
    int     type    =  -1;
    // Button i stands for gift id i+1, the id kept in IA_Gift and used by GameCfg Gifts.Find.
    for (int i = 0; i < UI3D.Main.Btn.Ary_Gift.Length; i++)
    {
        UICore.Button item = UI3D.Main.Btn.Ary_Gift[i];
        v_has    =  false;
        // A nonzero IA_Gift entry marks the gift as already taken, which hides its button.
        if (Player_FENRATRA.me.Data.IA_Gift.Get(i + 1) != 0)
        {
            v_has = true;
        }
        // Gift id 4 is never treated as taken by its record; only a usable bonus role or the day
        // rules below can hide it.
        if ((i + 1) == 4)
        {
            v_has = false;
        }
        // Loops over gift i's bonus list, but the switch reads the bonus type from config entry 6
        // when i is 5.
        for (int j = 0; j < GameCfg_FENRATRA.Gifts.Ary_Gift[i].Ary_Bonus.Length; j++)
        {
            type = -1;
            // Maps bonus types C0000..C0006 to role indices 0..6; any other type leaves -1 and the
            // bonus is ignored.
            switch (GameCfg_FENRATRA.Gifts.Ary_Gift[i == 5 ? 6 : i].Ary_Bonus[j].Type)
            {
                case MessageBonusType_FENRATRA.C0000:
                    type = 0;
                    break;
                case MessageBonusType_FENRATRA.C0001:
                    type = 1;
                    break;
                case MessageBonusType_FENRATRA.C0002:
                    type = 2;
                    break;
                case MessageBonusType_FENRATRA.C0003:
                    type = 3;
                    break;
                case MessageBonusType_FENRATRA.C0004:
                    type = 4;
                    break;
                case MessageBonusType_FENRATRA.C0005:
                    type = 5;
                    break;
                case MessageBonusType_FENRATRA.C0006:
                    type = 6;
                    break;
            }

            if (type != -1)
            {
                if (type == 6)
                {
                    Debug.Log(type);
                }
                // One usable bonus role is enough to hide the gift. Example: a gift whose bonus
                // maps to role 3 is hidden once Role[3].Usable is true.
                if (Player_FENRATRA.me.Role[type].Usable)
                {
                    v_has = true;
                    break;
                }
            }
        }
        // With CheckPlayGameDay(1) true, slot 4 is hidden unless role 6 is usable; otherwise slot
        // 5 is hidden unless role 5 is usable.
        if (UIEV_Deposer.CheckPlayGameDay(1))
        {
            if ((i == 4) && !Player_FENRATRA.me.Role[6].Usable)
            {
                item.Hide();
                continue;
            }
        }
        else
        {
            if ((i == 5) && !Player_FENRATRA.me.Role[i].Usable)
            {
                item.Hide();
                continue;
            }
        }
        if (v_has)
        {
            item.Hide();
            continue;
        }
        else
        {
            // Stacks visible buttons by count. Example: m_Begin_Y 2.0 and m_H -0.5 place the third
            // visible button at y 1.0; x and z become 0 in world space.
            v_pst.y = m_Begin_Y + m_H * m_Count;
            item.TF.position = v_pst;
            item.Show();
            item.E_Click = E_Click_Notice;
            item.E_Check = E_Check_Notice;
            if (i == 5)
            {
                // Slot 5 gets Index 6, so E_Click_Notice opens the case-6 dialog for it.
                item.Index = 6;
            }
            m_Count++;
        }
    }
    // Re-applies the scroll offset and recomputes hit bounds for the new positions.
    P_updateScroll();
}
//
////矩形查询: boolean        --
public static bool P_isActive_Gift
{
    // True while any of the seven gift dialogs is open; the check handlers and E_Began use it to
    // block input under a dialog.
    get
    {
        if (UIEV_PEB.isActive) return true;
        if (UIEV_PEC.isActive) return true;
        if (UIEV_PEI.isActive) return true;
        if (UIEV_PEN.isActive) return true;
        if (UIEV_PES.isActive) return true;
        if (UIEV_PEY.isActive) return true;
        if (UIEV_PEU.isActive) return true;
        return false;
    }
}
////循环: each--
private static bool               E_CheckRaiders                (UICore.Clickable p_tgt)
{
    // Deposer gate: blocks during the shoot tutorial but, unlike E_Check, not during the raider
    // tutorial, so the forced Deposer press gets through.
    if (Tutorial_FENRATRA.isTutorial)                         return false;
    if (mSuccess13 == Success13.TurForce)                return false;
    if (UIEV_Employ.isActive)                            return false;
    if (UIEV_BuyD.isActive)                              return false;
    if (UIEV_BuyG.isActive)                              return false;
    if (P_isActive_Gift)                                 return false;
    if (UIEV_Achieve.isPlaying)                          return false;
    if (UIEV_Mission.isPlaying)                          return false;
    if (UIEV_Main.CharaDetail.DetailMode != 0)           return false;
    return true;
}

private static bool                    E_CheckShoot                  (UICore.Clickable p_tgt)
{
    // Shoot gate, the mirror of E_CheckRaiders: it allows the forced Shoot press during its own
    // tutorial and blocks during the raider tutorial.
    if (Tutorial_FENRATRA.isTutorial)                         return false;
    if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)                return false;
    if (UIEV_Employ.isActive)                            return false;
    if (UIEV_BuyD.isActive)                              return false;
    if (UIEV_BuyG.isActive)                              return false;
    if (P_isActive_Gift)                                 return false;
    if (UIEV_Achieve.isPlaying)                          return false;
    if (UIEV_Mission.isPlaying)                          return false;
    if (UIEV_Main.CharaDetail.DetailMode != 0)           return false;
    return true;
}

private static bool               E_Check                       (UICore.Clickable p_tgt)
{
    // Common gate: false during the tutorial, either forced step, any purchase or employ dialog,
    // any gift dialog, achievement or mission playback, or any DetailMode other than 0.
    if (Tutorial_FENRATRA.isTutorial)                         return false;
    if (mSuccess13 == Success13.TurForce)                return false;
    if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)                return false;
    if (UIEV_Employ.isActive)                            return false;
    if (UIEV_BuyD.isActive)                              return false;
    if (UIEV_BuyG.isActive)                              return false;
    if (P_isActive_Gift)                                 return false;
    if (UIEV_Achieve.isPlaying)                          return false;
    if (UIEV_Mission.isPlaying)                          return false;
    if (UIEV_Main.CharaDetail.DetailMode != 0)           return false;
    return true;
}
/// <summary>
/// Outside the tutorial it also checks gift dialogs and detail mode. Inside the tutorial it allows
/// only one press: not while waiting for a touch and only when no character is selected yet.
/// </summary>
private static bool               E_Check_Chara                 (UICore.Clickable p_tgt)
{
    if (mSuccess13 == Success13.TurForce) return false;
    if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)                return false;
    if (UIEV_Employ.isActive) return false;
    if (UIEV_BuyD.isActive) return false;
    if (UIEV_BuyG.isActive) return false;
    if (!Tutorial_FENRATRA.isTutorial)
    {
        if (UIEV_Gift.isActive) return false;
        if (P_isActive_Gift) return false;
        if (UIEV_Main.CharaDetail.DetailMode != 0) return false;
        return true;
    }
    if (Tutorial_FENRATRA.isWaitTouch) return false;
    if (Player_FENRATRA.me.Data.Selected != -1) return false;
    if (UIEV_Achieve.isPlaying) return false;
    if (UIEV_Mission.isPlaying) return false;
    return true;
}
/// <summary>
/// Same as E_Check_Chara except that during the tutorial it requires a selection, so Next opens
/// only after a character was chosen.
/// </summary>
private static bool               E_Check_Next                  (UICore.Clickable p_tgt)
{
    if (mSuccess13 == Success13.TurForce) return false;
    if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)                return false;
    if (UIEV_Employ.isActive) return false;
    if (UIEV_BuyD.isActive) return false;
    if (UIEV_BuyG.isActive) return false;
    if (!Tutorial_FENRATRA.isTutorial)
    {
        if (UIEV_Gift.isActive) return false;
        if (P_isActive_Gift) return false;
        if (UIEV_Main.CharaDetail.DetailMode != 0) return false;
        return true;
    }
    if (Tutorial_FENRATRA.isWaitTouch) return false;
    if (Player_FENRATRA.me.Data.Selected == -1) return false;
    if (UIEV_Achieve.isPlaying) return false;
    if (UIEV_Mission.isPlaying) return false;
    return true;
}
//
private static void              E_Click_Left            (UICore.Clickable p_tgt)
{
    // Steps back through indices 0..6. Example: from 3 it gives 2; from 0 it gives -1, which
    // becomes 7 and then 6.
    int v_idx                 =  m_Current - 1;
    if (v_idx < 0)
    {
        v_idx = 7;
        v_idx--;
    }
    //
    SoundMgr_FENRATRA.PlayCharaSE((int)v_idx);
    m_Current                         =  v_idx;
    Chara_FENRATRA     .Load(m_Current);
    Chara_FENRATRA.Play("chara_select",false);
    Role_FENRATRA            v_role   =  Player_FENRATRA.me.Role[m_Current];
    // Locked characters can be browsed but never become Data.Selected, which keeps the last usable
    // pick.
    if (v_role.Usable)
    {
        Player_FENRATRA.me.Data.Selected    =  m_Current;
    }
    Chara_FENRATRA.Update_Topbar_UnLock();
    P_Update_Role       (                                 );
}
private static void              E_Click_Right           (UICore.Clickable p_tgt)
{
    // Steps forward with a wrap at 7. Example: 5 gives 6; 6 gives 7, which is at the limit and
    // becomes 0; so the arrows cycle through 0..6.
    int v_idx                 =  0;
    int all;

    v_idx  =  m_Current + 1;
    all    =  8;
    all -= 1;
    //
    if (v_idx >= all )
    {
        v_idx =  0;
    }
    SoundMgr_FENRATRA.PlayCharaSE((int)v_idx);
    m_Current                         =  v_idx;
    Chara_FENRATRA     .Load(m_Current);
    Chara_FENRATRA.Play("chara_select",false);
    Role_FENRATRA            v_role   =  Player_FENRATRA.me.Role[m_Current];
    if (v_role.Usable)
    {
        Player_FENRATRA.me.Data.Selected    =  m_Current;
    }
    Chara_FENRATRA.Update_Topbar_UnLock();
    P_Update_Role       (                                 );
}

public static void E_Deposer_iOS()
{
}

public static void UpdateSaleSuperCat()
{
    // m_Current is forced to 5 and advanced, so the result is character 6. Unlike the arrow
    // handlers, P_Update_Role is not called here.
    m_Current = 5;
    int v_idx = m_Current + 1;
    if (v_idx >= 8)
    {
        v_idx = 0;
    }
    SoundMgr_FENRATRA.PlayCharaSE((int)v_idx);
    m_Current = v_idx;
    Chara_FENRATRA.Load(m_Current);
    Chara_FENRATRA.Play("chara_select", false);
    Role_FENRATRA v_role = Player_FENRATRA.me.Role[m_Current];
    if (v_role.Usable)
    {
        Player_FENRATRA.me.Data.Selected = m_Current;
    }
    Chara_FENRATRA.Update_Topbar_UnLock();
}

private static bool              E_Check_Notice          (UICore.Clickable p_tgt)
{
    // P_checkNotice is called here, so a press that turned into a scroll or landed on a shelter
    // cannot reach E_Click_Notice.
    if (Tutorial_FENRATRA.isTutorial)                         return false;
    if (mSuccess13 == Success13.TurForce)                return false;
    if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)                return false;
    if (P_isActive_Gift)                                 return false;
    if (P_checkNotice       (p_tgt)                                 )    return false;
    if (UIEV_Achieve.isPlaying)                          return false;
    if (UIEV_Mission.isPlaying)                          return false;
    return true;
}
//
private static bool              E_Check_Detail          (UICore.Clickable p_tgt)
{
    // Same gate as E_Check; the detail view opens only from normal mode outside the tutorial.
    if (Tutorial_FENRATRA.isTutorial) return false;
    if (mSuccess13 == Success13.TurForce) return false;
    if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)                return false;
    if (UIEV_Employ.isActive) return false;
    if (UIEV_BuyD.isActive) return false;
    if (UIEV_BuyG.isActive) return false;
    if (P_isActive_Gift) return false;
    if (UIEV_Achieve.isPlaying) return false;
    if (UIEV_Mission.isPlaying) return false;
    if (UIEV_Main.CharaDetail.DetailMode != 0) return false;
    return true;
}
private static bool              E_Check_UpgradeAll      (UICore.Clickable p_tgt)
{
    // The upgrade-all gate does not check the tutorial flag, so the tutorial can press it, and it
    // returns false once every stat is at max.
    if (mSuccess13 == Success13.TurForce) return false;
    if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)                return false;
    if (UIEV_PEU.isActive) return false;
    if (UIEV_PEB.isActive) return false;
    if (UIEV_PEC.isActive) return false;
    if (UIEV_PEI.isActive) return false;
    if (UIEV_PEN.isActive) return false;
    if (UIEV_PES.isActive) return false;
    if (UIEV_PEY.isActive) return false;
    if (UIEV_BuyD.isActive) return false;
    if (UIEV_BuyG.isActive) return false;
    if (UIEV_Employ.isActive) return false;
    if (UIEV_BuyD.isActive) return false;
    if (UIEV_BuyG.isActive) return false;
    if (UIEV_Full.isActive) return false;
    if (P_isFullLevel()) return false;
    return true;
}

private static bool CheckRoleisLock()
{
    // Role index is m_Current, the character on screen, not Data.Selected.
    Role_FENRATRA v_role = Player_FENRATRA.me.Role[m_Current];
    return !v_role.Usable;
}

private static bool              E_Check_Upgrade         (UICore.Clickable p_tgt)
{
    // Per-stat level-up buttons are live only for usable characters outside the tutorial.
    if (Tutorial_FENRATRA.isTutorial) return false;
    Role_FENRATRA        v_role   =  Player_FENRATRA.me.Role[m_Current];       ////角色数据
    if (!v_role.Usable) return false;
    return true;
}


////机操作： clickables-click---------------------------------------
private static void              E_Click_Achieve         (UICore.Clickable p_tgt)
{
    // Cleanup comes before the step change so handlers, the toolbar and the dialog offsets are
    // undone before the next screen starts.
    P_Cleanup               (                                 );
    Main_FENRATRA.Step = Main_FENRATRA.MainStep.Achieve_Enter;
}
private static void              E_Click_Chara           (UICore.Clickable p_tgt)
{
    P_Cleanup               (                                 );
    SoundMgr_FENRATRA.PlayCharaSE(Player_FENRATRA.me.Data.Selected);
    // Step_Back lets the character screen return here.
    UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Main_Enter;
    Main_FENRATRA.Step  =  Main_FENRATRA.MainStep.Chara_Enter;
}
private static void              E_Click_Challenge       (UICore.Clickable p_tgt)
{
    // Locked characters get a "not employed" message and the screen stays as it is.
    if (CheckRoleisLock())
    {
        MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NotEmployed));
        MessageS_FENRATRA.Run();
        return;
    }
    // Switches the rank-screen audio before leaving.
    RankNetLoadData();
    P_Cleanup           ();
    Main_FENRATRA.Step = Main_FENRATRA.MainStep.Rank_Enter;
}
private static void              E_Click_Item            (UICore.Clickable p_tgt)
{
    P_Cleanup               (                                 );
    UIEV_Item       .Step_Back      = Main_FENRATRA.MainStep.Main_Enter;  ////返回到主界面
    // Marks that the item screen was entered from here.
    UIEV_Item       .mainToItem   = true;
    Main_FENRATRA                            .Step           = Main_FENRATRA.MainStep.Item_Enter;  ////进入储物柜
}
private static void              E_Click_Raiders         (UICore.Clickable p_tgt)
{
    // Same lock refusal as the other play buttons.
    if (CheckRoleisLock())
    {
        MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NotEmployed));
        MessageS_FENRATRA.Run();
        return;
    }
    // An empty open time means raids are not open yet: a message is shown and the screen does not
    // change.
    if (Raiders_FENRATRA.mRaidersOpenTIme == string.Empty)
    {
        MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NeedChapter1));
        MessageS_FENRATRA.Run();
    }
    else
    {
        // Completing the forced raider press ends that tutorial and restores the arrow and Deposer
        // z saved in Init.
        if (Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)
        {
            Raiders_FENRATRA.mRaiderTutorialStep = Raiders_FENRATRA.RaiderTutorialStep.Over;
            Tutorial_FENRATRA.RuleHideArrow();
            if (UI3D.Tutorial != null)
            {
                // Any exception while restoring z values is logged so the step still changes.
                try
                {
                    Vector3 ver = UI3D.Tutorial.Img.Arrow.TF.localPosition;
                    ver.z = m_Z;
                    UI3D.Tutorial.Img.Arrow.TF.localPosition = ver;
                    ver = UI3D.Main.Btn.Deposer.TF.localPosition;
                    ver.z = mShoot_Z;
                    UI3D.Main.Btn.Deposer.TF.localPosition = ver;
                }
                catch (Exception ex)
                {
                    Debug_FENRATRA.LogError(ex);
                }
            }
            UIEV_FX.HideMask();
        }
        P_Cleanup               (                                 );
        Main_FENRATRA                            .Step           = Main_FENRATRA.MainStep.Deposer_Enter;  ////进入行李海关
    }
    
}
private static void              E_Click_Shoot           (UICore.Clickable p_tgt)
{
    // The chase refusal applies only when free unlock is off, the shoot tutorial is at 0, no
    // chapter above 0 is unlocked and the black-cat flag is 0. GameType becomes Unknown even when
    // the black-cat flag lets the shot go ahead.
    if (GameCfg_FENRATRA.Unlock.Free == 0)
    {
        int v_max   =  Player_FENRATRA.me.Record.Chapter_getMaxUnlocked();
        if ((int)mSuccess13 == 0 && v_max < 1)
        {
            Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Unknown;
            if (mHaveBlackCat == 0)
            {
                MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NeedChapter2));
                MessageS_FENRATRA.Run();
                return;
            }
        }
    }
    // The forced Shoot press ends that tutorial (Over is persisted) and puts back the saved z
    // values.
    if (mSuccess13 == Success13.TurForce)
    {
        mSuccess13 = Success13.Over;
        Tutorial_FENRATRA.RuleHideArrow();
        if (UI3D.Tutorial != null)
        {
            try
            {
                Vector3 ver = UI3D.Tutorial.Img.Arrow.TF.localPosition;
                ver.z = m_Z;
                UI3D.Tutorial.Img.Arrow.TF.localPosition = ver;
                ver = UI3D.Main.Btn.Shoot.TF.localPosition;
                ver.z = mShoot_Z;
                UI3D.Main.Btn.Shoot.TF.localPosition = ver;
            }
            catch (Exception ex)
            {
                Debug_FENRATRA.LogError(ex);
            }
        }
        UIEV_FX.HideMask();
    }
    // The prior selection is saved in preferences under BeforeShootChara.
    charaSelectCurrent = Player_FENRATRA.me.Data.Selected;
    Perfs_FENRATRA.SetInt(BeforeShootChara, charaSelectCurrent);

    UIEV_Chase.isShoot = true;

    // Selected becomes the black-cat index and that model is loaded before entering the chase
    // step.
    Player_FENRATRA.me.Data.Selected = Shoot_FENRATRA.ShootBlackCatIndex;
    Chara_FENRATRA.Load(Shoot_FENRATRA.ShootBlackCatIndex);
    Main_FENRATRA.Step  =  Main_FENRATRA.MainStep.Chase_Enter;  ////进入追击关
    // Here cleanup runs after the step change; it still unregisters input and clears the toolbar
    // before the next frame.
    P_Cleanup               (                                 );
}
private static void              E_Click_Lottery         (UICore.Clickable p_tgt)
{
    P_Cleanup               (                                 );
    UIEV_Lottery    .Step_Back      = Main_FENRATRA.MainStep.Main_Enter;        ////回到主界面
    Main_FENRATRA                            .Step           = Main_FENRATRA.MainStep.Lottery_Enter; ////进入轮盘
}
private static void              E_Click_Mission         (UICore.Clickable p_tgt)
{
    P_Cleanup               (                                 );
    Main_FENRATRA               .Step            =  Main_FENRATRA.MainStep.Mission_Enter;
}
private static void              E_Click_Quick           (UICore.Clickable p_tgt)
{
    // Quick play needs the shown character to be usable.
    if (CheckRoleisLock())
    {
        MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NotEmployed));
        MessageS_FENRATRA.Run();
        return;
    }
    P_Cleanup         (                                 );
    Main_FENRATRA.Step  = Main_FENRATRA.MainStep.Quick_Enter;  ////进入快速游戏
}
private static void              E_Click_Next            (UICore.Clickable p_tgt)
{
    // Story play needs the shown character to be usable; GameType is set before the step switches.
    if (CheckRoleisLock())
    {
        MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NotEmployed));
        MessageS_FENRATRA.Run();
        return;
    }
    P_Cleanup         (                                 );
    Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Story;
    Main_FENRATRA.Step  = Main_FENRATRA.MainStep.Story_Enter;
}

private static void              E_Click_Notice_01       (UICore.Clickable p_tgt)
{
    // Opens the shop with a return to this screen; the top bar is hidden before cleanup.
    if (Tutorial_FENRATRA.isTutorial) return;
    Main_FENRATRA.Step = Main_FENRATRA.MainStep.Shop_Enter;
    UIEV_Shop.Step_Back = Main_FENRATRA.MainStep.Main_Enter;
    UI3D.Topbar.Hide();
    P_Cleanup();
}

private static void Gifts(int v_idx)
{
    if (Tutorial_FENRATRA.isTutorial) return;
    // Maps a gift slot to its dialog. Only cases 0, 2 and 5 show a UI3D object before Init, and
    // those pass the slot number to Init while the others pass false.
    switch (v_idx)
    {
        case 0:
            UI3D.PEN.Show();
            UIEV_PEN.E_End_Once = E_End; ////加大抓捕框
            UIEV_PEN.Init(v_idx);
            break;
        case 1:
            UIEV_PEC.E_End_Once = E_End; ////冰冻
            UIEV_PEC.Init(false);
            break;
        case 2:
            UI3D.PEY.Show();
            UIEV_PEY.E_End_Once = E_End; ////速度飙涨
            UIEV_PEY.Init(v_idx);
            break;
        case 3:
            UIEV_PEI.E_End_Once = E_End; ////猫砸猫
            UIEV_PEI.Init(false);
            break;
        case 4:
            UIEV_PEB.E_End_Once = E_End; ////email猫，址猫,地域攻击
            UIEV_PEB.Init(false);
            break;
        case 5:
            UI3D.PES.Show();
            UIEV_PES.E_End_Once = E_End; ////聚宝盆
            UIEV_PES.Init(v_idx);
            break;
        case 6:
            UIEV_PEU.E_End_Once = E_End; ////押切
            UIEV_PEU.Init(false);
            break;
        default:
            return;
    }
    // After a dialog opens, Current is the slot and temp_data is its gift entry. Example: slot 3
    // gives Find(4); an unknown slot returns before either is set.
    UIEV_Gift.Current = v_idx;
    AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find((UIEV_Gift.Current + 1));
}
private static void              E_Click_Notice          (UICore.Clickable p_tgt)
{
    if (Tutorial_FENRATRA.isTutorial) return;
    if (P_checkNotice(p_tgt)) return;
    Debug_FENRATRA.Log(p_tgt.Index);
    // Uses the button's Index, so slot 5, whose Index P_Arrange set to 6, opens the case-6 dialog.
    switch (p_tgt.Index)
    {
        case 0:
            UI3D.PEN.Show();
            UIEV_PEN.E_End_Once = E_End; ////加大抓捕框
            UIEV_PEN.Init(p_tgt.Index);
            break;
        case 1:
            UIEV_PEC.E_End_Once = E_End; ////冰冻
            UIEV_PEC.Init(false);
            break;
        case 2:
            UI3D.PEY.Show();
            UIEV_PEY.E_End_Once = E_End; ////速度飙涨
            UIEV_PEY.Init(p_tgt.Index);
            break;
        case 3:
            UIEV_PEI.E_End_Once = E_End; ////猫砸猫
            UIEV_PEI.Init(false);
            break;
        case 4:
            UIEV_PEB.E_End_Once = E_End; ////email猫，址猫,地域攻击
            UIEV_PEB.Init(false);
            break;
        case 5:
            UI3D.PES.Show();
            UIEV_PES.E_End_Once = E_End; ////聚宝盆
            UIEV_PES.Init(p_tgt.Index);
            break;
        case 6:
            UIEV_PEU.E_End_Once = E_End; ////押切
            UIEV_PEU.Init(false);
            break;
        default :
            return;
    }
    // Current comes from the button Index, so E_End later hides Ary_Gift at that index.
    UIEV_Gift.Current = p_tgt.Index;
    AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find((UIEV_Gift.Current + 1));
}
private static void              CharaGift               (int index)
{
    if (Tutorial_FENRATRA.isTutorial) return;
    Debug_FENRATRA.Log(index);

    int i = 0;
    // Maps a character index to a gift slot: 1→1, 2→2, 3→4, 6→6, 7→7. Chara_End is the callback,
    // so declining falls back to buying.
    switch (index)
    {
        case 1:
            i = 1;
            UIEV_PEC.E_End_Once = Chara_End; ////冰冻
            UIEV_PEC.Init(false);
            break;
        case 2:
            UI3D.PEY.Show();
            i = 2;
            UIEV_PEY.E_End_Once = Chara_End; ////速度飙涨
            UIEV_PEY.Init(5);
            break;
        case 3:
            i = 4;
            UIEV_PEB.E_End_Once = Chara_End; ////email猫，址猫,地域攻击
            UIEV_PEB.Init(false);
            break;
        case 6:
            i = 6;
            isPushGiftSuper = false;
            UIEV_PEU.E_End_Once = Chara_End; ////押切
            UIEV_PEU.Init(false);
            break;
        case 7:
            UI3D.PEY.Show();
            i = 7;
            UIEV_PEY.E_End_Once = Chara_End; ////速度飙涨
            UIEV_PEY.Init(7);
            break;
    }
    // For a character index with no case, i stays 0 and no dialog is opened, but Current is still
    // set to 0 and temp_data to Find(1).
    UIEV_Gift.Current = i;
    AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find((UIEV_Gift.Current + 1));
}
private static void              E_Click_Detail(UICore.Clickable p_tgt)
{
    // Only enters preview from normal mode; during the tutorial the press does nothing.
    if (CharaDetail.DetailMode != 0) return;
    Role_FENRATRA        v_role  =  Player_FENRATRA.me.Role[m_Current];       ////角色数据

    if (!Tutorial_FENRATRA.isTutorial)
    {
        EnterPreview();
        // For a locked character the lock button is hidden during preview; ShowMainDlg brings it
        // back.
        if (!v_role.Usable)
        {
            UI3D.Main.Btn.Lock_Chara.Hide();
        }
    }
}
private static void              EnterPreview        ()
{
    // DetailMode 1 starts the timed slide through its setter; previewMode Enter makes
    // UpdatePreviewCam swing the camera.
    UIEV_Main.CharaDetail.DetailMode = 1;
    UIEV_Main.CharaDetail.previewEnable = true;
    UIEV_Main.CharaDetail.previewState = UIEV_Main.CharaDetail.PreviewMode.Enter;
    UIEV_Main.CharaDetail.previewMode = UIEV_Main.CharaDetail.PreviewMode.Enter;
    //隐藏主界面
    HideMainDlg();
    //显示预览界面操作条
    UIEV_Topbar.ShowPreviewBar();
}

private static void HideMainDlg()
{
    // The current position and angle are saved first so ShowMainDlg restores exactly what was
    // there.
    CharaDetail.mainDlgPos = UI3D.Main.Dlg_Main.TF.transform.localPosition;
    CharaDetail.subDlgAng = UI3D.Main.Dlg_Sub.TF.transform.localEulerAngles;
    Vector3 v3 = CharaDetail.mainDlgPos;
    // Moving x to -2000 takes Dlg_Main off view without hiding it, and the sub dialog is turned to
    // y 180.
    v3.x = -2000;
    UI3D.Main.Dlg_Main.TF.transform.localPosition = v3;
    v3 = CharaDetail.subDlgAng;
    v3.y = 180;
    UI3D.Main.Dlg_Sub.TF.transform.localEulerAngles = v3;
    // Labels specific to characters 2, 3 and 6 are hidden as well; ShowMainDlg restores the same
    // set.
    switch (m_Current)
    {
        case 2:
            UI3D.Main.Fnt.Day2Present.Hide();
            break;
        case 3:
            UI3D.Main.Fnt.UnlockChase.Hide();
            break;
        case 6:
            UI3D.Main.Img.Ary_SuperRoleDes[0].Hide();
            UI3D.Main.Img.Ary_SuperRoleDes[1].Hide();
            UI3D.Main.Img.Missile3x.Hide();
            UI3D.Main.Img.Magnet.Hide();
            UI3D.Main.Fnt.NotForSale.Hide();
            break;
    }
}
private static void ShowMainDlg()
{
    // Restores the values saved by HideMainDlg.
    UI3D.Main.Dlg_Main.TF.transform.localPosition = CharaDetail.mainDlgPos;
    UI3D.Main.Dlg_Sub.TF.transform.localEulerAngles = CharaDetail.subDlgAng;
    switch (m_Current)
    {
        case 2:
            UI3D.Main.Fnt.Day2Present.Show();
            break;
        case 3:
            UI3D.Main.Fnt.UnlockChase.Show();
            break;
        case 6:
            UI3D.Main.Img.Ary_SuperRoleDes[0].Show();
            UI3D.Main.Img.Ary_SuperRoleDes[1].Show();
            UI3D.Main.Img.Missile3x.Show();
            UI3D.Main.Img.Magnet.Show();
            UI3D.Main.Fnt.NotForSale.Show();
            break;
    }
    // The lock button returns only for a locked character, undoing E_Click_Detail's hide.
    Role_FENRATRA v_role = Player_FENRATRA.me.Role[m_Current];
    if (!v_role.Usable)
    {
        UI3D.Main.Btn.Lock_Chara.Show();
    }
}
private static void              E_Click_CharaLock(UICore.Clickable p_tgt)
{
    // Only acts in normal mode; in detail modes the lock button does nothing.
    if (CharaDetail.DetailMode == 0)
    {
        Role_FENRATRA        v_role  =  Player_FENRATRA.me.Role[m_Current];       ////角色数据
        // Characters 1, 2, 3 and 6 are first offered as gifts; character 6 gets the gift only
        // while CheckPlayGameDay(1) is true, otherwise the direct purchase. Other characters go
        // straight to P_Buy.
        if ((((m_Current == 1) || (m_Current == 2)) || (m_Current == 3)) || (m_Current == 6))
        {
            if (m_Current == 6)
            {
                if (UIEV_Deposer.CheckPlayGameDay(1))
                {
                    CharaGift(m_Current);
                    currentRole = v_role;
                }
                else
                {
                    P_Buy(v_role);
                }
            }
            else
            {
                CharaGift(m_Current);
                currentRole = v_role;
            }
        }
        else
        {
            P_Buy(v_role);
        }
    }
}
private static void              E_Click_UpgradeAll      (UICore.Clickable p_tgt)
{
    // In normal mode a usable character enters detail mode (value 1 starts the slide), while a
    // locked one goes to the gift or purchase path.
    if (CharaDetail.DetailMode == 0)
    {
        Role_FENRATRA        v_role  =  Player_FENRATRA.me.Role[m_Current];       ////角色数据
        if (v_role.Usable)
        {
            CharaDetail.DetailMode  =  1;
        }
        else
        {
            if (Tutorial_FENRATRA.isTutorial && !isTurPigUsed)
            {
                isTurPigUsed = true;
            }
            // For characters 1, 2, 3 and 6 a gift is offered when BuyType is 1, 2 or 4. Type 3, or
            // any other value, leads to no action.
            if ((((m_Current == 1) || (m_Current == 2)) || (m_Current == 3)) || (m_Current == 6))
            {
                string v_name =  Chara_FENRATRA.getName_Design(m_Current);
                Value_Car_FENRATRA.CarData v_car = Value_FENRATRA.Car.Dict_Data[v_name];
                if (v_car.BuyType == 1)
                {
                    CharaGift(m_Current);
                    currentRole = v_role;
                }
                else if (v_car.BuyType == 2 || v_car.BuyType == 4)
                {
                    CharaGift(m_Current);
                    currentRole = v_role;
                }
            }
            else
            {
                P_Buy(v_role);
            }
        }
    }
    else if (CharaDetail.DetailMode == 2)
    {
        // In detail mode the full-upgrade dialog opens. After confirmation, is360 chooses between
        // two AndroidStatic pay calls with the same argument.
        UI3D.Full.Show();
        UIEV_Full.Init();
        UIEV_Full.E_End_Once = delegate(bool p_ok,bool is360)
        {
            if (!p_ok) return;
            if (is360)
            {
                AndroidStatic.AndroidPay360("7");
            }
            else
            {
                AndroidStatic.AndroidPay("7");
            }
        };
    }
}
private static void              E_Click_Upgrade         (UICore.Clickable p_tgt)
{
    // The button Index selects the stat and its price in levelPrice, as last filled by
    // P_Update_Role.
    int v_idx   =  p_tgt.Index;
    int v_pst   =  (int)levelPrice[v_idx];

    // With enough gold the upgrade runs now; otherwise BuyG is asked for the shortfall. Example:
    // price 5000 and 3200 gold request 1800.
    if (Player_FENRATRA.me.Data.Gold >= v_pst)
    {
        P_Upgrade(v_idx);
        return;
    }
    UIEV_BuyG.Run(v_pst - Player_FENRATRA.me.Data.Gold, delegate(bool p_ok, int p_cnt)
  {
      if (!p_ok) return;
      // P_Upgrade checks the gold again, so a top-up that still leaves too little changes nothing.
      P_Upgrade(v_idx);
  });
}
//
private static void              P_Upgrade               (int p_idx              )
{
    int     v_lvl                =     0;                          ////强化等级
    int     v_gold              =  (int)levelPrice[p_idx];
    // Second gold check, needed on the BuyG path, where the balance may still be short.
    if (Player_FENRATRA.me.Data.Gold < v_gold)        return;
    string v_name                  =  Chara_FENRATRA.getName_Design(m_Current );
    Value_Car_FENRATRA.CarData v_car    =  Value_FENRATRA.Car.Dict_Data[v_name];
    Value_Car_FENRATRA.LevelData v_car_lv;
    Role_FENRATRA        v_role         =  Player_FENRATRA.me.Role[m_Current];               ////角色数据
    v_lvl                          =  v_role.getLevel(p_idx);
    // The target level is one above the current one; its data shows whether that level exists.
    v_lvl++;
    
    v_car_lv = v_car.getLevelData(v_lvl);
    // A zero value for the stat at the next level means there is no further level, so the method
    // returns before any gold is charged.
    switch (p_idx)
    {
        case 0:if (v_car_lv.Speed == 0) return;
            break;
        case 1:if (v_car_lv.Accel == 0) return;
            break;
        case 2:if (v_car_lv.Boost == 0) return;
            break;
        case 3:if (v_car_lv.Skill_Add == 0f) return;
            break;
        case 4:if (v_car_lv.Gold_Percent == 0) return;
            break;
    }
    // The effect plays first, then gold is charged, the spend counters (including the mission
    // counter) grow and the level is stored.
    P_playFX();
    Player_FENRATRA.me.Data.Gold        -= v_gold;
    Player_FENRATRA.me.Data.GoldSpend += v_gold;
    Player_FENRATRA.me.Data.GoldSpend_Mission += v_gold;
    v_role.setLevel(p_idx, v_lvl);
    // Arms a second P_Update_Role through AfterPurUpdateUI about 0.3 s later, besides the
    // immediate one below.
    BackSDKFlag(Time.realtimeSinceStartup,UpdateBuyState.BuyGoldInUpgrade);
    P_Update_Role(                       );                       ////更新Role
}

private static void P_playFX()
{
    // The full-level sound plays once after P_UpgradeAll and resets the flag; other upgrades play
    // the normal sound.
    if (!isLevelFull)
    {
        SoundMgr_FENRATRA.playSE("itemUpgrade", false);
    }
    else
    {
        SoundMgr_FENRATRA.playSE("levelfull",false);
        isLevelFull = false;
    }
    Chara_FENRATRA       .Play("chara_win", false);
    // Unity's overloaded == treats a destroyed object as null, so after the 2-second auto-destroy
    // a new effect is simply spawned; a still-live one is destroyed first.
    if (tranFX == null)
    {
        tranFX = FX_Mgr.playFX(null, FX_Mgr.LevelUpName, GO_QUALARA.Find("/Role_UI/Locator"), FX_Mgr.fx_levelupMain);
        tranFX.localScale = Vector3.one * 2;
        UnityEngine.Object.Destroy(tranFX.gameObject, 2f);
    }
    else
    {
        UnityEngine.Object.Destroy(tranFX.gameObject);
        tranFX = null;
        tranFX = FX_Mgr.playFX(null, FX_Mgr.LevelUpName, GO_QUALARA.Find("/Role_UI/Locator"), FX_Mgr.fx_levelupMain);
        tranFX.localScale = Vector3.one * 2;
        UnityEngine.Object.Destroy(tranFX.gameObject, 2f);
    }
}

////礼包call back Manager
public static void ClickGiftSeven_Deposer()
{
    // Gift-7 offer opened from the Deposer path; E_End_Deposer sends the player back to the
    // Deposer step whatever the result.
    UIEV_PEU.E_End_Once = new UIEV_PEU.D_End(E_End_Deposer); // 海关询问礼包界面7
    UIEV_PEU.Init(false);
    UIEV_Gift.Current = 6;
    AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find((UIEV_Gift.Current + 1));
}
public static void ClickGiftSeven(bool isGame)
{
    // Current 6 means gift id 7, the entry looked up for temp_data and recorded by E_End.
    UIEV_PEU.E_End_Once = new UIEV_PEU.D_End(E_End); // 询问礼包界面7
    UIEV_PEU.Init(isGame);
    UIEV_Gift.Current = 6;
    AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find((UIEV_Gift.Current + 1));
}
private static void              PushGiftFive            (                                 )
{
    // Gift slot 4 means gift id 5; skipped during the tutorial.
    if (Tutorial_FENRATRA.isTutorial)                        return;
    UIEV_PEB.E_End_Once = new UIEV_PEB.D_End(E_End); // 游戏触发第4个礼包
    UIEV_PEB.Init(false);
    UIEV_Gift.Current = 4;
    AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find((UIEV_Gift.Current + 1));
}
//
private static void              PushGiftSeven           (                                 )
{
    // Slot 7 means gift id 8. PEY is shown and initialised with 7.
    if (Tutorial_FENRATRA.isTutorial)                        return;
    UI3D.PEY.Show();
    UIEV_PEY.E_End_Once = new UIEV_PEY.D_End(E_End); // 推送礼包7，最强猫特惠大礼包
    UIEV_PEY.Init(7);
    UIEV_Gift.Current = 7;
    AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find((UIEV_Gift.Current + 1));
}
private static void ClickGiftSix()
{
}
//Event Call Back
private static void              Chara_End               (bool p_ok)
{
    // On decline: a failed purchase clears its flag and stops; any other decline falls back to
    // P_Buy with the role that was offered.
    if (!p_ok)
    {
        if (AndroidStatic.isPurFailed)
        {
            AndroidStatic.isPurFailed = false;
        }
        else
        {
            P_Buy(currentRole);
        }

        return;
    }
    // On success, the gift id Current+1 is recorded, its message queued and started, and m_Current
    // becomes the selection. A missing config entry stops before any of these.
    MessageData_FENRATRA v_msg =  GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);

    if (v_msg == null) return;
    Player_FENRATRA.me.Data.IA_Gift.Set(UIEV_Gift.Current + 1,1);
    Message_FENRATRA.Add        (v_msg                                    );
    Message_FENRATRA.Begin      (                                 );
    Player_FENRATRA.me.Data.Selected    =  m_Current;
    GiftCallBackUpdateUI();
}

public static void GiftCallBackUpdateUI()
{
    // Switches the panel to its unlocked look without a full P_Update_Role: the lock and price
    // widgets are hidden and the upgrade button is shown.
    UI3D.Main.Btn.Lock_Chara.Hide();
    UI3D.Main.Fnt.NotForSale.Hide();
    UI3D.Main.Fnt.UnlockChase.Hide();
    UI3D.Main.Fnt.Day2Present.Hide();
    UI3D.Main.Btn.Upgrade                        .        Show               (                                 );
    UI3D.Main.Img.PriceUnit_Diamond .        Hide               (                                 );
    UI3D.Main.Num.Price_Diamond     .        Hide               (                                 );
    UI3D.Main.Img.PriceUnit_Gold    .        Hide               (                                 );
    UI3D.Main.Fnt.PriceScale        .        Hide               (                                 );
    UI3D.Main.Num.Price_Gold        .        Hide               (                                 );
    UI3D.Main.Fnt.AllLevelMax       .        Hide        (                                 );
    UI3D.Main.Fnt.Upgrade_All       .        Hide        (                                 );
}
//
////call back-attribute
private static void AfterPurUpdateUI()
{
    //如果在全界面购买后，会退出，回到车辆购买界面
    if (BackSDK && Time.realtimeSinceStartup > BackSDKCurrentTime + BackSDKTimeSpace)
    {
        // Runs on the first Framemove after the 0.3 s delay. Example: armed at t=10.0, it fires on
        // the first frame past t=10.3, and BackSDK is then cleared so it fires once.
        switch (updateBuyState)
        {
            case UpdateBuyState.BuyChara:
                GiftCallBackUpdateUI();
                break;
            case UpdateBuyState.BuyGoldInUpgrade:
                P_Update_Role();
                break;
        }
        BackSDK = false;
    }
}
public static void BackSDKFlag(float currentTime, UpdateBuyState ubs)
{
    // Records when the refresh was requested and which refresh to run; a second call before it
    // fires replaces both values.
    BackSDK = true;
    BackSDKCurrentTime = currentTime;
    updateBuyState = ubs;
}
//
////call back-func.
private static void UpdateSuperUICallBack()
{
}

public static void UpgradeAllCallback()
{
    // P_UpgradeAll sets isLevelFull before P_playFX so the full-level sound plays.
    P_UpgradeAll();
    P_playFX();
}
private static void              P_UpgradeAll()
{
    int v_max;
    string v_name = Chara_FENRATRA.getName_Design(m_Current);
    Value_Car_FENRATRA.CarData v_car = Value_FENRATRA.Car.Dict_Data[v_name];
    Role_FENRATRA        v_role = Player_FENRATRA.me.Role[m_Current];               ////角色数据
    // Each stat with max m goes to level m-1, the top index. Example: Max_Speed 10 gives level 9;
    // a stat with max 0 or less is left as it is.
    for (int i = 0; i < 5; i++)
    {
        switch (i)
        {
            case 0:v_max = v_car.Max_Speed;
                break;
            case 1:v_max = v_car.Max_Accel;
                break;
            case 2:v_max = v_car.Max_Boost;
                break;
            case 3:v_max = v_car.Max_Skill;
                break;
            case 4:v_max = v_car.Max_Gold;
                break;
            default:
                v_max = 0;
                break;
        }
        if (v_max > 0)
        {
            v_role.setLevel(i, v_max - 1);
        }
    }
    // If the upgrade happened in detail mode, DetailMode -1 starts the slide back to normal.
    if (UIEV_Main.CharaDetail.DetailMode == 2)
    {
        UIEV_Main.CharaDetail.DetailMode = -1;
    }
    isLevelFull = true;
    P_Update_Role();
}

private static void E_End_Deposer(bool p_ok)
{
    // The step is set before E_End runs, so the Deposer step is requested even when the offer was
    // declined.
    Main_FENRATRA.Step = Main_FENRATRA.MainStep.Deposer_Enter;
    E_End(p_ok);
}
//
private static void              E_End                   (bool p_ok)
{
    // A declined offer changes nothing.
    if (!p_ok)
    {
        return;
    }
    // The button for Current is hidden when it is in range, except for slot 3, whose button stays.
    if (UIEV_Gift.Current != 3)
    {
        if (UIEV_Gift.Current < UI3D.Main.Btn.Ary_Gift.Length)
        {
            UI3D.Main.Btn.Ary_Gift[UIEV_Gift.Current].Hide(); ////减少礼包显示
        }
    }
    // The gift record and reward message use id Current+1; a missing config entry stops before
    // recording.
    MessageData_FENRATRA v_msg =  GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
    if (v_msg == null) return;
    Player_FENRATRA.me.Data.IA_Gift.Set(UIEV_Gift.Current + 1,1);
    Message_FENRATRA.Add        (v_msg                                    );
    Message_FENRATRA.Begin      (                                 );
    // Current 5 also hides the side gift button and its rotating background.
    if (UIEV_Gift.Current == 5) ////减少左侧宝箱
    {
        UI3D.Main.Btn.Gift.Hide();
        if (UI3D.Main.Img.GiftBG != null)
            UI3D.Main.Img.GiftBG.Hide();
    }
    // Current 6 also unlocks character 6 directly.
    if (UIEV_Gift.Current == 6)
    {
        if (Player_FENRATRA.me.Role[6].Usable == false)
        {
            Player_FENRATRA.me.Role[6].Usable = true;
        }
    }
}
//
////拖拽事件Call Back------------------------------------------------
private static bool                                   E_Began                  (Touch_QUALARA p_val)
{
    // Returning false while a gift dialog is open means no drag begins under it.
    if (UIEV_Gift.isActive) return false;
    if (P_isActive_Gift) return false;
    // A press inside the scroll region starts a gift drag. Down and last y are set together, so
    // P_checkNotice sees no movement until the finger moves.
    if (UI3D.Main.ScrollRegion != null)
    if (UI3D.Main.ScrollRegion.Bound.Contains(p_val.xy))
    {
        m_Down_Gift             =   true;
        m_Down_Y                =  m_Last_Y = p_val.Y;
    }
    // Rotation drags begin only in preview Enter state and pause auto-rotation until E_Ended.
    if (UI3D.Main.RotateRegion != null)
    if (UI3D.Main.RotateRegion.Bound.Contains(p_val.xy) && (UIEV_Main.CharaDetail.previewState == UIEV_Main.CharaDetail.PreviewMode.Enter))
    {
        m_Down_Chara            =   true;
        m_Last_X                =  p_val.X;
        Chara_FENRATRA.Pause_AutoRotate    =   true;
    }
    return true;
}
//
//
private static bool                             E_Ended                  (Touch_QUALARA p_val)
{
    // Clears both drag flags and resumes auto-rotation if a rotation drag was active.
    if (m_Down_Gift                                         )
    {
        m_Down_Gift             =   false;
    }
    if (m_Down_Chara                                        )
    {
        m_Down_Chara           =   false;
        Chara_FENRATRA.Pause_AutoRotate =   false;
    }
    return true;
}
//
//
private static bool                              E_Moved                  (Touch_QUALARA p_val)
{
    // During the tutorial drags are consumed without effect.
    if (Tutorial_FENRATRA.isTutorial)
        return true;
    if (m_Down_Gift                                         )
    {
        int        v_max_scroll = 0;
        // Scrolling is possible only beyond four gifts. Example: 6 gifts, m_H 60 and a UI scale of
        // 0.5 give (2×60)/0.5 = 240.
        if (m_Count > 4)
         v_max_scroll                     =  (int)((Mathf .Abs((m_Count - 4) * m_H)) / UI3D.Main.TF.localScale.y);
        if (v_max_scroll < 0)    v_max_scroll        =                  0;
        // Moving the finger 10 pixels down raises m_Scroll_Cur by 10; the result is clamped to
        // 0..v_max_scroll.
        m_Scroll_Cur                    -=           p_val.Y - m_Last_Y;
        m_Last_Y                        =  p_val.Y;
        if (m_Scroll_Cur < 0)                        m_Scroll_Cur        =                  0;
        else if (m_Scroll_Cur >              v_max_scroll) m_Scroll_Cur =          v_max_scroll;
        P_updateScroll                          (                                 );
    }
    if (m_Down_Chara                                        )
    {
        // Turns the model 0.2 degrees per pixel against the finger's motion. Example: a 50-pixel
        // move to the right subtracts 10 degrees of yaw.
        Vector3       v_eulr            =  Chara_FENRATRA.TF.localEulerAngles;
        v_eulr.y                       -=          (p_val.X - m_Last_X) * 0.2f;
        m_Last_X                        =  p_val.X;
        Chara_FENRATRA.TF.localEulerAngles         =                      v_eulr;
    }
    return true;
}
////弹入动画Manager--------------------------------------------------
private static bool               P_checkNotice             (UICore.Clickable p_tgt  )
{
    // Shelter bounds are computed lazily on first use.
    if (UI3D.Main.Shelter_1.Bound == null)
        UI3D.Main.Shelter_1.RecalculateBound();
    if (UI3D.Main.Shelter_2.Bound == null)
        UI3D.Main.Shelter_2.RecalculateBound();
    // A move of more than 4 pixels counts as a scroll and cancels the click. Example: down at 300,
    // last at 310. m_Down_Y is reset so the next press starts clean.
    if (Mathf.Abs(m_Last_Y - m_Down_Y) > 4)
    {
        Debug_FENRATRA.Log((m_Last_Y) + " -> " + (m_Down_Y) + " scrolled, click canceled");
        m_Down_Y                =   m_Last_Y;
        return                                          true;
    }
    // Presses on shelter 1 are rejected using raw coordinates.
    if (UI3D.Main.Shelter_1.Bound.Contains(p_tgt.X, p_tgt.Y))
    {
        Debug_FENRATRA.Log("hit shelter-1");
        return                                          true;
    }
    // Shelter 2 is tested with y shifted by the scroll offset, matching the scrolled button
    // positions.
    if (UI3D.Main.Shelter_2.Bound.Contains(p_tgt.X, p_tgt.Y - m_Scroll_Cur))
    {
        Debug_FENRATRA.Log("hit shelter-2");
        return                                          true;
    }
    return false;
}
//
//
private static void              P_updateScroll          (                                 )
{
    // The container's local y equals the scroll offset, moving all gift buttons together.
    if (null != m_TF_Container)
    {
        Vector3           v_tf   =  m_TF_Container.localPosition;
        v_tf.y                   =           m_Scroll_Cur;
        m_TF_Container.localPosition          =          v_tf;
    }
    // Bounds are recomputed so click hit-tests follow the moved buttons.
    for (int i = 0;i < UI3D.Main.Btn.Ary_Gift.Length;i++)
    {
        UI3D.Main.Btn.Ary_Gift[i].RecalculateBound();
    }
}
////切换排行榜播放总音量
public static void RankNetLoadData()
{
    // Switches the audio set for the rank screen.
    SoundMgr_FENRATRA.instance.RankNet();
}

private static void              P_Cleanup               (                                 )
{
    int v_min                   =  0;
    List<Transform> kid_list =  new List<Transform      >(                                 );  ////回收列表
    Vector3 v_temp               =  Vector3.zero;
    // Puts the first two gift buttons back at the base stack positions for the next Init; index 1
    // is accessed whenever the array is non-empty.
    if (UI3D.Main.Btn.Ary_Gift.Length > 0)
    {
        v_temp = UI3D.Main.Btn.Ary_Gift[0].TF.position;
        v_temp.y = m_Begin_Y;
        UI3D.Main.Btn.Ary_Gift[0].TF.position = v_temp;
        v_temp.y += m_H;
        UI3D.Main.Btn.Ary_Gift[1].TF.position = v_temp;
    }

    // Clears handlers and unregisters touch input so nothing reacts while another screen is
    // active.
    UI3D.Main.Btn.Achieve              .E_Click         =  null;
    UI3D.Main.Btn.Mission              .E_Click         =  null;
    UI3D.Main.Btn.Next                 .E_Click         =  null;
    Input_QUALARA  .unregisterTouch_Began (E_Began                               );
    Input_QUALARA  .unregisterTouch_Ended (E_Ended                               );
    Input_QUALARA  .unregisterTouch_Moved (E_Moved                               );
    // Resetting through the setter also refreshes the sub dialog, the misc buttons and the role
    // display.
    UIEV_Main.CharaDetail.DetailMode         =  0;
    UI3D.Main.Dlg_Sub.TF.localPosition          =  UIEV_Main.CharaDetail.Position_SubDlg;
    // Children are gathered in a list first, because reparenting while enumerating the toolbar
    // Transform would change the set being enumerated. They are moved up before the group is
    // destroyed so they survive it.
    if (null != UIEV_Main.CharaDetail.TF_ToolBar)
    {
        UIEV_Main.CharaDetail.TF_ToolBar.localPosition = Vector3.zero;
        foreach (Transform child in UIEV_Main.CharaDetail.TF_ToolBar)
        {
            kid_list.Add(child);
        }
        v_min                              =  0;
        while (v_min < kid_list.Count    )
        {
            kid_list[v_min].parent = UIEV_Main.CharaDetail.TF_ToolBar.parent;
            v_min++;
        }
        kid_list.Clear                     (                                 );
        GO_QUALARA.Destroy(UIEV_Main.CharaDetail.TF_ToolBar);
        UIEV_Main.CharaDetail.TF_ToolBar                 = null;
    }
    v_min =  0;
    // Drops the widget references; P_init3D fills them again on the next Init.
    while (v_min        < m_Ary_Now.Length               )
    {
        m_Ary_Deco[v_min]           =  null;
        m_Ary_Now[v_min]            =  null;
        m_Ary_Max[v_min]            =  null;
        v_min++;

    }
    // Drops the description texture and the material's reference to it.
    m_T2D_CharaDesc                               =  null;
    UI3D.Main.Fnt.CharaDesc.Fui.Mtrl.mainTexture        = null;
    P_Term_FX_Banger                              (                                 );
    UI3D.Main.Hide                               (                                 );
}
//
//
private static void              P_Term_FX_Banger        (                                 )
{
    if (null != m_GO_Banger_Left )
    {
        GO_QUALARA.Destroy(m_GO_Banger_Left);
        m_GO_Banger_Left = null;
    }
    if (null != m_GO_Banger_Right)
    {
        GO_QUALARA.Destroy(m_GO_Banger_Right);
        m_GO_Banger_Right                      =  null;
    }
    if (null != m_GO_Lantern_Left )
    {
        GO_QUALARA.Destroy(m_GO_Lantern_Left);
        m_GO_Lantern_Left               =  null;
    }
    if (null != m_GO_Lantern_Right)
    {
        GO_QUALARA.Destroy(m_GO_Lantern_Right);
        m_GO_Lantern_Right              =  null;
    }
}
////信息Manager------------------------------------------------------
private static void              P_Message_Make          (                                 )
{
    // During the tutorial the queued messages are left in place for a later Init.
    if (Tutorial_FENRATRA.isTutorial) return;
    // Each pending message is moved into the queue and cleared at its source, so it is shown once.
    if                            (null !=   UIEV_Diamond.Msg)
    {
        Message_FENRATRA .Add           (UIEV_Diamond    .Msg   );
        UIEV_Diamond.Msg          =  null;
    }
    if                            (null !=   UIEV_Gold   .Msg)
    {
        Message_FENRATRA .Add           ( UIEV_Gold   .Msg   );
        UIEV_Gold   .Msg          =  null;
    }
}
//
////
public static void Framemove()
{
    // Nothing runs until the main UI exists.
    if(UI3D.Main == null) return;
    P_animateGift         (                                 );
    // The toolbar, sub dialog and camera all follow the ratio only while sliding (modes 1 and -1);
    // CamRatio keeps its last value otherwise.
    if (UIEV_Main.CharaDetail.DetailMode == 1 || UIEV_Main.CharaDetail.DetailMode == -1)
    {
        float v_ratio =  P_moveToolbar      (                                 );
        UIEV_Main.CharaDetail.CamRatio = v_ratio;
        P_moveSubDlg          (v_ratio                          );
    }
    UpdatePreviewCam            (                                 );
    MoveArrowAni            (                                 );
    UpdateSuperUICallBack      (                                     );
    // Handles a pending post-purchase refresh once its delay has passed.
    AfterPurUpdateUI();
    // Deferred entry into achievements once no tutorial is active and playback has stopped; return
    // skips the rest of this frame because the screen is being left.
    if (UIEV_Achieve.isEnterAchieve && mSuccess13 != Success13.UnLock && mSuccess13 != Success13.TurForce && Raiders_FENRATRA.mRaiderTutorialStep != Raiders_FENRATRA.RaiderTutorialStep.TurForce && !UIEV_Achieve.isPlaying)
    {
        UIEV_Achieve.isEnterAchieve = false;
        E_Click_Achieve(null);
        return;
    }
    // Same deferred entry for missions; achievements take priority in the same frame.
    if (UIEV_Mission.isEnterMission && mSuccess13 != Success13.UnLock && mSuccess13 != Success13.TurForce && Raiders_FENRATRA.mRaiderTutorialStep != Raiders_FENRATRA.RaiderTutorialStep.TurForce && !UIEV_Mission.isPlaying)
    {
        UIEV_Mission.isEnterMission = false;
        E_Click_Mission(null);
        return;
    }

    if (UI3D.Main.Img.GiftBG != null && UI3D.Main.Img.GiftBG.Disp && UI3D.Main.Img.GiftBG.TF != null)
    {
        // Rotate takes degrees, so the background turns UI_Cfg.Gift.Speed degrees per second about
        // its forward axis.
        UI3D.Main.Img.GiftBG.TF.Rotate(Vector3.forward, Time.deltaTime * UI_Cfg.Gift.Speed);
    }
    // During either forced tutorial the tutorial rules run every frame.
    if (mSuccess13 == Success13.TurForce)
    {
        Tutorial_FENRATRA.RuleGame();
    }
    else if(Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce)
    {
        Tutorial_FENRATRA.RuleGame();
    }
}
private static void MoveArrowAni()
{
    // Both arrows swing in mirror by sin(t×Speed)×Scale.y×Distance. Example: sin 1, scale 1 and
    // distance 10 move the left arrow +10 and the right arrow -10 in x.
    Vector3 ver = leftPos;
    Vector3 ver2 = rightPos;
    ver2.x -= Mathf.Sin(Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * UICore.Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance;
    ver.x += Mathf.Sin(Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * UICore.Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance;
    ver2 = Vector_QUALARA.Rotate_Z(ver2, 0);
    ver = Vector_QUALARA.Rotate_Z(ver, 0);
    // z is the smaller of the computed and current values.
    if(UI3D.Main.Btn.Arrow_Right.TF != null)
    ver2.z = Mathf.Min(ver2.z, UI3D.Main.Btn.Arrow_Right.TF.position.z);
    if(UI3D.Main.Btn.Arrow_Left.TF != null)
    ver.z = Mathf.Min(ver.z, UI3D.Main.Btn.Arrow_Left.TF.position.z);
    if (UI3D.Main.Btn.Arrow_Right.TF != null)
        UI3D.Main.Btn.Arrow_Right.TF.position = ver2;
    if (UI3D.Main.Btn.Arrow_Left.TF != null)
        UI3D.Main.Btn.Arrow_Left.TF.position = ver;
}

private static void              P_animateGift           (                                 )
{
    // The pulse runs only while the gift button is visible.
    if(!UI3D.Main.Btn.Gift.Disp)
    {
        return;
    }
    // After each full shrink the button holds until Shrink.Wait seconds have passed since
    // WaitBegin.
    if (Wait)
    {
        if (Time.time - WaitBegin < UI_Cfg.Buy.Shrink.Wait)
        {
            return;
        }
    }
    // Zoom ramps between the limits. Example: Enlarge.Limit 0.2 and Shrink.Limit 0.1 swing the
    // scale between 1.2 and 0.9.
    if (Backward)
    {
        Zoom -= Time.deltaTime * UI_Cfg.Buy.Shrink.Speed;
        if (Zoom <= -UI_Cfg.Buy.Shrink.Limit)
        {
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
            Zoom = UI_Cfg.Buy.Enlarge.Limit;
            Backward = true;
        }
    }
    float v = 1 + Zoom;
    UI3D.Main.Btn.Gift.TF.localScale = new Vector3(v, v, v);
}
////工具接口---------------------------------------------------------
////UI内部函数－操作－预览摄像机
private static void UpdatePreviewCam()
{
    // The camera transform is looked up once and cached.
    if(UIEV_Main.CharaDetail.RoleUICam == null)
        UIEV_Main.CharaDetail.RoleUICam = GO_QUALARA.Find_GO("/Cameras/Camera_RoleUI").transform;
    // previewMode is a small state machine: Enter turns the camera until it passes the preview yaw
    // and becomes In, Out turns it back until it is under the normal yaw and becomes Normol.
    switch (UIEV_Main.CharaDetail.previewMode)
    {
        case UIEV_Main.CharaDetail.PreviewMode.Enter:
            Vector3 eulr = UIEV_Main.CharaDetail.RoleUICam.localEulerAngles;
            Vector3 pos = UIEV_Main.CharaDetail.RoleUICam.localPosition;
            if (pos.z <= UIEV_Main.CharaDetail.roleUICamPreveiwPosZ)
            {
                pos.y = UIEV_Main.CharaDetail.roleUICamPreveiwPosZ;
            }
            else
            {
                pos.z -= UIEV_Main.CharaDetail.roleUICamSpeedPosZ;
            }
            // The yaw step is roleUICamSpeedY×CamRatio per frame. Example: on a 720-pixel screen
            // the speed is 1.0, so a ratio of 0.5 adds 0.5 degree per frame.
            if (eulr.y > UIEV_Main.CharaDetail.roleUICamPreveiwY)
            {
                UIEV_Main.CharaDetail.previewMode = UIEV_Main.CharaDetail.PreviewMode.In;
                eulr.y = UIEV_Main.CharaDetail.roleUICamPreveiwY;
            }
            else
            {
                eulr.y += UIEV_Main.CharaDetail.roleUICamSpeedY * UIEV_Main.CharaDetail.CamRatio;
            }
            // Only the yaw is written back to the transform.
            UIEV_Main.CharaDetail.RoleUICam.localEulerAngles = eulr;
            break;
        case UIEV_Main.CharaDetail.PreviewMode.In:
            break;
        case UIEV_Main.CharaDetail.PreviewMode.Out:
            eulr = UIEV_Main.CharaDetail.RoleUICam.localEulerAngles;
            pos = UIEV_Main.CharaDetail.RoleUICam.localPosition;
            if (pos.z >= UIEV_Main.CharaDetail.roleUICamNormalPosZ)
            {
                pos.y = UIEV_Main.CharaDetail.roleUICamNormalPosZ;
            }
            else
            {
                pos.z += UIEV_Main.CharaDetail.roleUICamSpeedPosZ;
            }
            // Leaving preview: once the yaw is below the normal value it is snapped there and the
            // mode becomes Normol.
            if (eulr.y < UIEV_Main.CharaDetail.roleUICamNormalY)
            {
                UIEV_Main.CharaDetail.previewMode = UIEV_Main.CharaDetail.PreviewMode.Normol;
                eulr.y = UIEV_Main.CharaDetail.roleUICamNormalY;
            }
            else
            {
                eulr.y -= UIEV_Main.CharaDetail.roleUICamSpeedY * UIEV_Main.CharaDetail.CamRatio;
            }
            UIEV_Main.CharaDetail.RoleUICam.localEulerAngles = eulr;
            break;
        case UIEV_Main.CharaDetail.PreviewMode.Normol:
            break;
    }
}
////UI内部函数－操作－详情菜单栏
private static float                                   P_moveToolbar            (                                 )
{
    float       ret                 =  0f;
    float       v_wei               =  0f;
    int         v_tar = 0;
    // The toolbar travels -600 pixels scaled to screen height. Example: a 720-pixel screen gives
    // -400.
    v_tar               =  (int)(-600f * ((float)Screen.height / 1080f));
    bool        v_end               =  false;
    if (UIEV_Main.CharaDetail.Time_Limit == 0f)
    {
        ret                        =  1f;
    }
    // The slide ratio is elapsed time over Time_Limit. Example: a limit of 1 s and 0.25 s elapsed
    // give 0.25; outside 0..1 it is clamped to 1 and ends the slide.
    ret                             =  (Time.time - UIEV_Main.CharaDetail.Time_Begin) / UIEV_Main.CharaDetail.Time_Limit;
    if (ret < 0f || ret > 1f)
    {
        ret                        =  1f;
        v_end                      = true;
    }
    // Entering, the weight equals the ratio and the end sets mode 2. Leaving, the weight is
    // 1-ratio and the end sets mode 0, whose setter restores the main dialog after a preview.
    if (UIEV_Main.CharaDetail.DetailMode == 1)
    {
        v_wei = ret;
        if (v_end)
        {
            UIEV_Main.CharaDetail.DetailMode = 2;
        }
    }
    else if (UIEV_Main.CharaDetail.DetailMode == -1)
    {
        v_wei                      = 1f - ret;
        if (v_end)
        {
            UIEV_Main.CharaDetail.DetailMode = 0;
        }
    }
    else
    {
        // In other modes the toolbar is not moved.
        return             ret;
    }
    // Example: on 720 pixels with weight 0.5 the toolbar sits at y -200.
    float       v_pos               =  v_tar * v_wei;
    UIEV_Main.CharaDetail.TF_ToolBar.localPosition   =           new   Vector3(0f, v_pos, 0f);
    return                ret;
}
////UI内部函数－操作－右侧菜单栏
private static void                                   P_moveSubDlg             (float p_ratio          )
{
    // Same weighting as the toolbar: the ratio when entering, 1-ratio when leaving.
    float p_wei = 0;
    if (UIEV_Main.CharaDetail.DetailMode == 1)
    {
        p_wei               =  p_ratio;
    }
    else if (UIEV_Main.CharaDetail.DetailMode == -1)
    {
        p_wei               =  1f - p_ratio;
    }
    else
    {
        return;
    }
    float v_tar_x = UI3D.Main.Dlg_SubLSP.TF.localPosition.x;
    // Interpolates x from the LSP position toward Position_SubDlg. Example: LSP x 0, Position x
    // -350 and weight 0.5 give x -175.
    float v_sub_x               =                     (v_tar_x - UIEV_Main.CharaDetail.Position_SubDlg.x) * p_wei;
    UI3D.Main.Dlg_Sub.TF.localPosition              =           new   Vector3(v_tar_x - v_sub_x,
                                                                  UIEV_Main.CharaDetail.Position_SubDlg.y,
                                                                  UIEV_Main.CharaDetail.Position_SubDlg.z
                                                                 );
}
//
////UI内部函数－操作－成就按钮
private static void                                    P_dispMisc               (bool  p_disp           )
{
    // The misc buttons and the exit icon follow p_disp, while the back icon shows the opposite, so
    // exactly one of exit or back is visible.
    UI3D.Main.Btn.Achieve    .Disp        =   p_disp;
    UI3D.Main.Btn.Mission    .Disp        =   p_disp;
    UI3D.Main.Btn.Lottery    .Disp        =   p_disp;
    UI3D.Main.Btn.Arrow_Left .Disp        =         p_disp;
    UI3D.Main.Btn.Arrow_Right.Disp        =        p_disp;
    UI3D.Main.Btn.Gift.Disp        =        p_disp;
    UI3D.Topbar.Img.Exit      .         Disp                 =  p_disp;
    UI3D.Topbar.Img.Back      .         Disp                 = ! p_disp;
}
////按钮回调－解锁－动画播放器的回调(p_yes:钻石解锁页)
private static void                                   E_BuyG                   (bool    p_ok, int    p_cnt  )
{
    // A cancelled gold top-up plays the cancel sound and stops.
    if (!p_ok) { SoundMgr_FENRATRA.playSE("cancle"); return; }
    int v_gOrgn,v_gNewlyAdd;
    string v_name         = Chara_FENRATRA.getName_Design(m_Current);
    Value_Car_FENRATRA.CarData                       v_car   =  Value_FENRATRA.Car.Dict_Data[v_name];
    v_gOrgn              =                  Player_FENRATRA.me.Data.Gold;          ////原有的金币
    // The three listed pack sizes each set a first-purchase FCD flag and queue a message with an
    // extra-bonus layout, or queue a plain purchase message once the flag is set. Other amounts
    // skip this block.
    switch (p_cnt)
    {
        case 650000:
            if (AndroidStatic.GetGold01 == 0)
            {
                Player_FENRATRA.me.Data.FCD_Gold_1 = 1;
                Message_FENRATRA.Add(new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Gold, 650000, MessageBonusType_FENRATRA.Gold, 650000 }));
            }
            else
            {
                Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Gold, 650000 }));
            }
            break;
        case 1400000:
            if (Player_FENRATRA.me.Data.FCD_Gold_2 == 0)
            {
                Player_FENRATRA.me.Data.FCD_Gold_2 = 1;
                Message_FENRATRA.Add(new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Gold, 1400000, MessageBonusType_FENRATRA.Gold, 1400000 }));
            }
            else
            {
                Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Gold, 1400000 }));
            }
            break;
        case 2400000:
            if (Player_FENRATRA.me.Data.FCD_Gold_3 == 0)
            {
                Player_FENRATRA.me.Data.FCD_Gold_3 = 1;
                Message_FENRATRA.Add(new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Gold, 2400000, MessageBonusType_FENRATRA.Gold, 2400000 }));
            }
            else
            {
                Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Gold, 2400000 }));
            }
            break;
        default:
            break;
    }
    v_gNewlyAdd          =                  Player_FENRATRA.me.Data.Gold - v_gOrgn   -      p_cnt;
    if (v_gNewlyAdd      >            0)
    {
        Message_FENRATRA.Add       (new                MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, MessageBonusType_FENRATRA.Gold, p_cnt, MessageBonusType_FENRATRA.Gold, v_gNewlyAdd));
    }
    else
    {
        Message_FENRATRA.Add       (new                MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Gold, p_cnt));
    }
    // After the messages are dismissed the car is charged if gold now covers it; otherwise P_Buy
    // restarts for m_Target.
    Message_FENRATRA.Run(delegate(int p_cnt2)
    {
        if (Player_FENRATRA.me.Data.Gold >= v_car.BuyPrice)
        {
            Player_FENRATRA.me.Data.Gold       -= v_car.BuyPrice;
            Player_FENRATRA.me.Data.GoldSpend += v_car.BuyPrice;
            Player_FENRATRA.me.Data.GoldSpend_Mission += v_car.BuyPrice;
            m_Target.Usable =  true;
            Player_FENRATRA.me.Data.Selected   =  m_Current;
            // The employ message type is 8+m_Current. Example: character 1 uses type 9.
            Message2_FENRATRA.Add      (new                MessageData_FENRATRA(MessageDescrip_FENRATRA.Employ, (MessageBonusType_FENRATRA)(8 + m_Current), 1));
            Message2_FENRATRA.Run      (delegate(int p_cnt3)
            {
                TDChara(false, m_Current);
                P_Back_unlockChase            (                                 );
            }
            );
        }
        else
        {
            P_Buy                   (m_Target                                 );
        }
    }
    ,false);
}
////按钮回调－解锁－动画播放器的回调(p_yes:钻石解锁页)
private static void                                   E_BuyD                   (bool    p_ok, int    p_cnt  )
{
    // Same cancel handling as E_BuyG.
    if (!p_ok) { SoundMgr_FENRATRA.playSE("cancle"); return; }
    int v_jOrgn, v_jNewlyAdd;
    string v_name = Chara_FENRATRA.getName_Design(m_Current);
    Value_Car_FENRATRA.CarData v_car = Value_FENRATRA.Car.Dict_Data[v_name];
    v_jOrgn = Player_FENRATRA.me.Data.Jade;          ////原有的钻石
    v_jNewlyAdd = Player_FENRATRA.me.Data.Jade - v_jOrgn - p_cnt;  ////新得到的钻石
    if (v_jNewlyAdd > 0)
    {
        Message_FENRATRA.Add(new MessageData_FENRATRA(1,
            MessageDescrip_FENRATRA.Buy,
            MessageDescrip_FENRATRA.Obtain_Extra,
            MessageBonusType_FENRATRA.Diamond, p_cnt,
            MessageBonusType_FENRATRA.Diamond, v_jNewlyAdd));
    }
    else
    {
        Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy,
             MessageBonusType_FENRATRA.Diamond, p_cnt));
    }
    // After the messages the car is charged in jade if the balance covers it; otherwise the
    // purchase restarts through P_Buy.
    Message_FENRATRA.Run(delegate(int p_cnt2)
    {
        if (Player_FENRATRA.me.Data.Jade >= v_car.BuyPrice)
        {
            Player_FENRATRA.me.Data.Jade -= v_car.BuyPrice;
            Player_FENRATRA.me.Data.JadeSpend += v_car.BuyPrice;
            m_Target.Usable = true;
            Player_FENRATRA.me.Data.Selected = m_Current;
            MessageBonusType_FENRATRA v_type;
            // Character 7 uses type C0007 instead of the 8+index rule.
            if (m_Current == 7) v_type = MessageBonusType_FENRATRA.C0007;
            else v_type = (MessageBonusType_FENRATRA)(8 + m_Current);
            Message2_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Employ, v_type, 1));
            Message2_FENRATRA.Run(delegate(int p_cnt3)
            {
                TDChara(false, m_Current);
                // A BuyType of 4 also sets the lottery black-cat flag before BuyCharaBack.
                if (v_car.BuyType == 4) UIEV_Lottery.M_haveBlackCat = 1;
                BuyCharaBack();
            }
            );
        }
        else
        {
            P_Buy(m_Target);
        }
    }, false);
}
private static void                                   P_Exchange               (int                 p_car_price)
{
    // 10000 gold per jade, with integer division. Example: price 250000 and 40000 gold give a gap
    // of 210000, which costs 21 jade; a gap of 215000 also costs 21.
    int         v_gold_diff         =  p_car_price - Player_FENRATRA.me.Data.Gold;
    int         v_jade_use         =                               v_gold_diff  /   10000;
    // Too little jade: BuyD is asked for the shortfall, then the diamond screen opens with a retry
    // of this exchange on success, and m_OverrideChara brings this character back on the next
    // Init.
    if (Player_FENRATRA.me.Data.Jade < v_jade_use)
    {
        UIEV_BuyD.Run(v_jade_use - Player_FENRATRA.me.Data.Jade, false, delegate(bool p_ok2, int p_cnt2)
     {
         if (!p_ok2) return;
         UIEV_Diamond.E_End_Once = delegate(bool p_ok3)
     {
         if (p_ok3) P_Exchange(p_car_price);
     };
         To_Diamond(                                 );
         Main_FENRATRA.Step = Main_FENRATRA.MainStep.Diamond_Enter;
         m_OverrideChara = m_Current;
     }
     );
    }
    else
    {
        // Enough jade: it is converted and the gap credited, then E_BuyG runs its gold-purchase
        // path.
        Player_FENRATRA.me.Data.Jade -= v_jade_use;
        Player_FENRATRA.me.Data.Gold += v_gold_diff;
        E_BuyG(true, v_gold_diff);
    }
}
////按钮回调－解锁－动画播放器的回调(p_yes:钻石解锁页)
private static void                                   E_Buy_Gold               (bool                p_yes          )
{
    // Pressing "no" in the employ dialog aborts.
    if (!p_yes) return;
    int     v_diff;                                                                 ////需补差价
    int     v_gOrgn;
    string v_name   =  Chara_FENRATRA.getName_Design(m_Current);                 ////当前车的order
    Value_Car_FENRATRA.CarData                       v_car   =  Value_FENRATRA.Car.Dict_Data[v_name];           ////当前车的data
    // A shortfall opens BuyG for the difference, with E_BuyG completing the purchase afterwards.
    if (Player_FENRATRA.me.Data.Gold < v_car.BuyPrice)
    {
        v_gOrgn        =                 Player_FENRATRA.me.Data.Gold;          ////原有的金币
        v_diff         =  v_car.BuyPrice - Player_FENRATRA.me.Data.Gold;          ////数量差额值
        UIEV_BuyG     .Run(v_diff, new                 UIEV_BuyG.D_End(E_BuyG));           ////数量差额充值
        return;
    }
    // Enough gold: the price is charged, the spend counters are updated, the role unlocks and
    // becomes the selection.
    Player_FENRATRA.me.Data.Gold       -= v_car.BuyPrice;
    Player_FENRATRA.me.Data.GoldSpend += v_car.BuyPrice;
    Player_FENRATRA.me.Data.GoldSpend_Mission += v_car.BuyPrice;
    m_Target.Usable        =  true;                                  ////更新标志－－－
    Player_FENRATRA.me.Data.Selected     =  m_Current;                                  ////更新值－－－
    TDChara(false, m_Current);
    P_Back_unlockChase               (                                 );
}
////按钮回调－解锁－动画播放器的回调(p_yes:钻石解锁页)请求购买
private static void                                   E_Buy_Jade               (bool                p_yes          )
{
    // Same flow as E_Buy_Gold but in jade, with BuyD for the shortfall and E_BuyD completing the
    // purchase.
    if (!p_yes) return;
    int     v_jOrgn;
    int     v_diff;                                                                 ////需补差价
    string v_name = Chara_FENRATRA.getName_Design(m_Current);                 ////当前车的order
    Value_Car_FENRATRA.CarData v_car = Value_FENRATRA.Car.Dict_Data[v_name];           ////当前车的data
    if (Player_FENRATRA.me.Data.Jade < v_car.BuyPrice)
    {
        v_jOrgn = Player_FENRATRA.me.Data.Jade;          ////原有的钻石
        v_diff = v_car.BuyPrice - Player_FENRATRA.me.Data.Jade;          ////数量差额值
        UIEV_BuyD.Run(v_diff, false, new UIEV_BuyD.D_End(E_BuyD));           ////数量差额充值
        return;
    }
    Player_FENRATRA.me.Data.Jade -= v_car.BuyPrice;
    Player_FENRATRA.me.Data.JadeSpend += v_car.BuyPrice;
    m_Target.Usable = true;                                  ////更新标志－－－
    Player_FENRATRA.me.Data.Selected = m_Current;                                  ////更新值－－－
    TDChara(false, m_Current);
    // A BuyType of 4 also sets the lottery black-cat flag.
    if (v_car.BuyType == 4) UIEV_Lottery.M_haveBlackCat = 1;
    BuyCharaBack();
}
private static void                                   P_Buy                    (Role_FENRATRA            p_role         )
{
    // m_Target is stored before any early return, so later callbacks refer to this role.
    m_Target                       =                  p_role;
    string v_name = Chara_FENRATRA.getName_Design(m_Current);
    // Names listed as unusable in config get the cancel sound and no dialog.
    if (GameCfg_FENRATRA.Car.Ary_Unusable != null)
    {
        for (int i = 0; i < GameCfg_FENRATRA.Car.Ary_Unusable.Length; i++)
        {
            if (v_name == GameCfg_FENRATRA.Car.Ary_Unusable[i])
            {
                SoundMgr_FENRATRA.playSE("cancle");
                return;
            }
        }
    }
    // A name without car data gets the cancel sound, which avoids a KeyNotFoundException below.
    if (!Value_FENRATRA.Car.Dict_Data.ContainsKey(v_name))
    {
        SoundMgr_FENRATRA.playSE("cancle");
        return;
    }
    Value_Car_FENRATRA.CarData v_car =  Value_FENRATRA.Car.Dict_Data[v_name];      ////当前车的data
    // BuyType 1 buys with gold; 2 and 4 with jade; 3 gets the cancel sound; any other value does
    // nothing.
    switch                          (v_car.BuyType            )                    ////判断原始购买方式
    {
        case 1:                                                                 ////使用金币购买
            UIEV_Employ    .Run           (false, v_car.BuyPrice, m_Current, E_Buy_Gold);        break;
        case 2:
        case 4:                                                                ////使用宝石购买
            UIEV_Employ    .Run           (true, v_car.BuyPrice, m_Current, E_Buy_Jade);         break;
        case 3:                                                                 ////不可购买
            SoundMgr_FENRATRA.playSE("cancle");                                            return ;
    }
}
//
private static void TDChara(bool isUse, int charaIndex)
{
    // Builds the event text. Example: (false, 3) gives "EmployChara,BlackCat"; an index with no
    // case, such as 7, gets no suffix.
    string useStr = "UseChara,";
    if (isUse)
    {
        useStr = "UseChara,";
    }
    else
    {
        useStr = "EmployChara,";
    }
    switch (charaIndex)
    {
        case 0:
            useStr += "Pig";
            break;
        case 1:
            useStr += "BlueCat";
            break;
        case 2:
            useStr += "AnEar";
            break;
        case 3:
            useStr += "BlackCat";
            break;
        case 4:
            useStr += "BearBoos";
            break;
        case 5:
            useStr += "ApeDoctor";
            break;
        case 6:
            useStr += "SuperBlackCat";
            break;
    }
    AndroidStatic.TalkingDataEventValue("usechara", useStr);
}
//
private static void                                   P_Back_unlockChase       (                                 )
{
    // Buying character 3 sets the black-cat flag and queues chase-ready messages by chapter
    // progress.
    if(m_Current == 3)
    {
        List<MessageDescrip_FENRATRA> v_decrips = new List<MessageDescrip_FENRATRA>();
        mHaveBlackCat = 1;
        int v_max   =  Player_FENRATRA.me.Record.Chapter_getMaxUnlocked();
        // Example: max chapter 2 adds ChaseReady_3 and ChaseReady_2; the reversed loop then queues
        // ChaseReady_2 before ChaseReady_3.
        if (v_max < 4) v_decrips.Add(MessageDescrip_FENRATRA.ChaseReady_3);
        if (v_max < 3) v_decrips.Add(MessageDescrip_FENRATRA.ChaseReady_2);
        if (v_max < 2) v_decrips.Add(MessageDescrip_FENRATRA.ChaseReady_1);
        for (int i = 0; i < v_decrips.Count; i++)
        {
            MessageS_FENRATRA.Add(new MessageData_FENRATRA(v_decrips[v_decrips.Count - i - 1]));
        }

        // BuyCharaBack runs only after the messages close.
        MessageS_FENRATRA.Run                            ( delegate(int p_cnt)
        {
            BuyCharaBack();
        }
        );
    }
    else
    {
        BuyCharaBack();
    }
}
////工具方法---------------------------------------------------------
////更新－角色
private static void                                   P_Update_Role           (                                 )
{
    // Redraws the whole stat panel for m_Current; the DetailMode setter, upgrades and the arrow
    // handlers call it.
    int p_max = 0,i,v_max,v_point,v_tmp;
    float v_width_max = 0;
    float v_skill_cur = 0, v_skill_max = 0;
    int v_H = 0;
    float v_scale= 0;

    // Per-stat reference values used as the divisor for bar widths; 0 means the stat's own value
    // is used.
    int[] deco_ary               =  {335,165,190,0,400};
    // Dots show only in normal mode; the current character's dark dot is hidden and the light dot
    // takes its place.
    for (int j = 0; j < UI3D.Main.Img.Ary_Dot_Dark.Length; j++)
    {
        UI3D.Main.Img.Ary_Dot_Dark[j].Disp     =                  0 == UIEV_Main.CharaDetail.DetailMode;
    }
    UI3D.Main.Img.Ary_Dot_Dark[m_Current].Hide();
    UI3D.Main.Img.Dot_Light.Disp                 =                  0 == UIEV_Main.CharaDetail.DetailMode;
    UI3D.Main.Img.Dot_Light.TF.localPosition    =  UI3D.Main.Img.Ary_Dot_Dark[m_Current].TF.localPosition;
    ////USP
    UI3D.Main.Img.Ary_Dot_Dark[7].Hide();
    string v_name = Chara_FENRATRA.getName_Design(m_Current);           ////当前车的order
    Value_Car_FENRATRA.CarData v_car = Value_FENRATRA.Car.Dict_Data[v_name];         ////当前车的data
    Role_FENRATRA v_role = Player_FENRATRA.me.Role[m_Current];                     ////角色数据
    P_Update_Star(m_Current);
    // Every conditional widget is hidden first, so the branches below only need to show what
    // applies.
    UI3D.Main.Btn.Lock_Chara        .          Hide           (                                 );
    UI3D.Main.Fnt.Day2Present                 .          Hide(                                 );
    UI3D.Main.Fnt.NotForSale                  .          Hide(                                 );
    UI3D.Main.Fnt.UnlockChase                 .          Hide(                                 );
    UI3D.Main.Fnt.Upgrade_All                 .          Hide (                                 );
    UI3D.Main.Fnt.Upgrade_1                   .          Hide (                                 );
    UI3D.Main.Fnt.Upgrade_2                   .          Hide (                                 );
    UI3D.Main.Fnt.PriceScale                  .          Hide (                                 );
    UI3D.Main.Fnt.AllLevelMax                 .          Hide (                                 );
    UI3D.Main.Img.Missile3x                   .          Hide(  );
    UI3D.Main.Img.Magnet                      .          Hide(  );
    UI3D.Main.Img.PriceUnit_Diamond .        Hide               (                                 );
    UI3D.Main.Img.PriceUnit_Gold    .        Hide               (                                 );
    UI3D.Main.Img.Arrow_Upgrade            .             Hide               (                                 );
    UI3D.Main.Num.Price_Diamond     .        Hide               (                                 );
    UI3D.Main.Num.Price_Gold        .        Hide               (                                 );
    // Badges are not refreshed in DetailMode 2.
    if (CharaDetail.DetailMode != 2)
    {
        Update_Dirty();
    }
    P_Update_SuperRoleDes(m_Current);
    // Usable: if every stat is full the upgrade button gives way to the all-max label; otherwise
    // normal mode shows the two upgrade labels and detail mode the upgrade-all label.
    if (v_role.Usable)    // 1级解锁后刷新
    {
        if (P_isFullLevel())
        {
            UI3D.Main.Btn.Upgrade.Hide();
            UI3D.Main.Fnt.AllLevelMax.Show();
        }
        else
        {
            UI3D.Main.Btn.Upgrade           .                Show               (                                 );
            UI3D.Main.Img.PriceUnit_Diamond .        Hide               (                                 );
            UI3D.Main.Num.Price_Diamond     .        Hide               (                                 );
            UI3D.Main.Img.PriceUnit_Gold    .        Hide               (                                 );
            UI3D.Main.Fnt.PriceScale        .        Hide               (                                 );
            UI3D.Main.Num.Price_Gold        .        Hide               (                                 );
            UI3D.Main.Fnt.AllLevelMax       .        Hide        (                                 );
            UI3D.Main.Fnt.Upgrade_All       .        Hide               ( );
            UI3D.Main.Img.Arrow_Upgrade  .        Show               (                                 );
            if (UIEV_Main.CharaDetail.DetailMode == 0)
            {
                UI3D.Main.Fnt.Upgrade_1         .        Show               ( );
                UI3D.Main.Fnt.Upgrade_2         .        Show               ( );
            }
            else
            {
                UI3D.Main.Fnt.Upgrade_1         .        Hide               ( );
                UI3D.Main.Fnt.Upgrade_2         .        Hide               ( );
                UI3D.Main.Img.Arrow_Upgrade .Show();
                UI3D.Main.Fnt.Upgrade_All       .        Show               ();
            }
        }
        // Current points come from calcPoint and are shown over the fixed maximum from
        // RoleMaxPoint.
        v_scale                        =                           Value_Car_FENRATRA.calcPoint(v_car, v_role);

        UI3D.Main.Num.Point_Cur.setValue(v_scale);
        UI3D.Main.Num.Point_Slash.setValue("/");
        UI3D.Main.Num.Point_Max.setValue(RoleMaxPoint[m_Current]);
    }
    else    // 1级解锁前刷新
    {
        // Locked: the fixed minimum from RoleMinPoint is shown over the maximum, along with the
        // price.
        UI3D.Main.Num.Point_Cur.setValue(RoleMinPoint[m_Current]);
        UI3D.Main.Num.Point_Slash.setValue("/");
        UI3D.Main.Num.Point_Max.setValue(RoleMaxPoint[m_Current]);
        UI3D.Main.Btn.Upgrade .                           Show               (                                 );
        UI3D.Main.Fnt.AllLevelMax       .        Hide        (                                 );
        UI3D.Main.Fnt.Upgrade_All       .        Hide(  );
        UI3D.Main.Fnt.Upgrade_1         .        Hide        (                                 );
        UI3D.Main.Fnt.Upgrade_2         .        Hide        (                                 );
        UI3D.Main.Img.Arrow_Upgrade  .        Hide               (             );
        switch                          (v_car.BuyType            )                    ////生成购买方式
        {
            case 1:                                                                 ////使用金币购买
                UI3D.Main.Img.PriceUnit_Gold    .        Show               (                                 );
                UI3D.Main.Fnt.PriceScale        .        Show               (                                 );

                // Gold prices are shown divided by 10000 with integer division, together with the
                // scale label. Example: 250000 shows 25. Jade prices are shown as they are.
                UI3D.Main.Num.Price_Gold        .                             setValue (v_car.BuyPrice / 10000);
                UI3D.Main.Num.Price_Gold        .        Show               (                                 );
                UI3D.Main.Img.PriceUnit_Diamond .        Hide               (                                 );
                UI3D.Main.Num.Price_Diamond     .        Hide               (                                 );
                break;
            case 2:
            case 4:                                                                ////使用宝石购买
                UI3D.Main.Img.PriceUnit_Gold    .        Hide               (                                 );
                UI3D.Main.Fnt.PriceScale        .        Hide               (                                 );
                UI3D.Main.Num.Price_Gold        .        Hide               (                                 );
                UI3D.Main.Img.PriceUnit_Diamond .        Show               (                                 );
                UI3D.Main.Num.Price_Diamond     .                             setValue (v_car.BuyPrice);
                UI3D.Main.Num.Price_Diamond     .        Show               (                                 );
                break;
        }
        // The lock button appears only in normal mode.
        if (UIEV_Main.CharaDetail.DetailMode == 0)
        {
            UI3D.Main.Btn.Lock_Chara         .          Show(  );
        }
        // Per-character labels stay hidden while the preview is entered.
        if (UIEV_Main.CharaDetail.previewState != UIEV_Main.CharaDetail.PreviewMode.Enter)
        {
            if (m_Current == 6)
            {
                UI3D.Main.Fnt.NotForSale                  .          Show (                                 );
            }
            else
            {
                if (m_Current == 2)
                {
                    UI3D.Main.Fnt.Day2Present                 .          Show (                                 );
                }
                if (m_Current == 3)
                {
                    UI3D.Main.Fnt.UnlockChase                 .          Show (                                 );
                }
            }
        }
    }
    // All level-up buttons are hidden first; the loop below shows one per stat depending on its
    // level.
    for (i                         =0; i                              <5; i++ )
    {
        UI3D.Main.Btn.Ary_LevelUp_Disabled[i].Hide();
        UI3D.Main.Btn.Ary_LevelUp[i].Hide();
    }
    for (i                         =0; i                              <5; i++ )
    {
        // Shows the skill icon whose index plus one equals SkillType. Example: SkillType 3 shows
        // icon 2.
        UI3D.Main.Img.Ary_Skill[i].Disp     =                  i + 1 == (int)v_car.SkillType;
    }
    //次数
    for (i                         =0; i                              <5; i++ )
    {
        // The current level of stat i; the next step reads its max.
        v_H                        =                          v_role.getLevel        (i                            );
        switch                          (i)                                                  ////按属性－类型进行MAX次数判断
        {
            case 0:                 v_max               =                           v_car.Max_Speed;
                break;
            case 1:                 v_max               =                           v_car.Max_Accel;
                break;
            case 2:                 v_max               =                           v_car.Max_Boost;
                break;
            case 3:                 v_max               =                           v_car.Max_Skill;
                break;
            case 4:                 v_max               =                           v_car.Max_Gold;
                break;
            default:                v_max               =                           0;
                break;
        }
        // Full when level+1 reaches max. Example: max 10 and level 9 are full; a max of 0 counts
        // as full at any level.
        if (v_H+1          >=        v_max               )                        ////满级，按中间－MAX-01
        {
            // The disabled button is shown only while the sub dialog is visible.
            if (UI3D.Main.Dlg_Sub.Disp)
                UI3D.Main.Btn.Ary_LevelUp_Disabled[i]  .          Show               (                                 );
            if (null    !=  m_Ary_Deco[i])
            {
                ((Renderer)m_Ary_Deco[i].renderer).enabled     =  false;          ////显示前，先隐藏－贝贝猫bug-修复
            }

            // Value at the current level.
            Value_Car_FENRATRA.LevelData     v_role1   =  v_car.getLevelData(v_H    );
            switch                          (i                            )
            {
                case 0: v_scale                    =                   v_role1.Speed;
                    break;
                case 1: v_scale                    =                   v_role1.Accel;
                    break;
                case 2: v_scale                    =                   v_role1.Boost;
                    break;
                case 3: v_scale                    =                   v_role1.Skill_Add;
                    break;
                case 4: v_scale                    =                   v_role1.Gold_Percent;
                    break;
                default:
                    v_scale                    =                   0;
                    break;
            }
            // Speed is scaled by turnSpeedRecoverScale and truncated to int; the other stats are
            // truncated as they are.
            if (i == 0)
                v_point = (int)((float)v_scale * CarMove_FENRATRA.turnSpeedRecoverScale);
            else
            {
                v_point                    =                   (int)v_scale;
                if(i ==3)
                v_skill_cur                          =                           v_scale;
            }
            // At max the readout repeats the value (value/value); skill uses the float value.
            UI3D.Main.Num.Ary_Param[i].setValue(i == 3 ? (v_skill_cur + "/" + v_skill_cur) : (v_point + "/" + v_point));
            // The bar divisor is deco_ary[i] or, when that is 0, the stat's own value, with 0
            // replaced by 1 to avoid dividing by zero.
            if ((deco_ary[i] == 0))
            {
                if ((v_scale == 0))
                {
                    v_scale                    =  1;
                }
                else
                {
                    v_scale                    =  v_scale;
                }
            }
            else
            {
                v_scale                    =  deco_ary[i];
            }

            // At max the maximum bar and its decoration are hidden, leaving only the Now bar.
            if (null !=  m_Ary_Max[i])
            {
                ((Renderer)m_Ary_Max[i].renderer).enabled      =   false;
                if (null !=  m_Ary_Deco[i])
                {
                    ((Renderer)m_Ary_Deco[i].renderer).enabled =   false;
                }
                // 进度MAX
            }
            // Skill fills the widest bar; the others map value over divisor into Min..Max.
            // Example: 110 over 165 with range 120..300 gives 240.
            if (null !=  m_Ary_Now[i])
            {
                if (i == 3)
                {
                    v_tmp                      =  m_PrgsW_Max;
                }
                else
                {
                    v_tmp                      =  (int)((float)v_point / v_scale * (float)(m_PrgsW_Max - m_PrgsW_Min) + (float)m_PrgsW_Min);
                }
                m_Ary_Now[i].Resize((int)v_tmp);
            }
        }
        else
        {
            // Not at max: the level-up button is shown and its bounds refreshed so it becomes
            // clickable.
            if (UI3D.Main.Dlg_Sub.Disp)
            {
                UI3D.Main.Btn.Ary_LevelUp[i]           .          Show               (                                 );
                UI3D.Main.Btn.Ary_LevelUp[i].RecalculateBound();
            }

            // Current-level value for the left-hand number.
            Value_Car_FENRATRA.LevelData     v_role1 =  v_car.getLevelData(v_H);
            switch                          (i)
            {
                case 0: v_scale                    =                   (float)v_role1.Speed;
                    break;
                case 1: v_scale                    =                   (float)v_role1.Accel;
                    break;
                case 2: v_scale                    =                   (float)v_role1.Boost;
                    break;
                case 3: v_scale                    =                   (float)v_role1.Skill_Add;
                    break;
                case 4: v_scale                    =                   (float)v_role1.Gold_Percent;
                    break;
                default:
                    v_scale                    =                   0;
                    break;
            }
            if (i == 0)
                v_point = (int)((float)v_scale * CarMove_FENRATRA.turnSpeedRecoverScale);
            else
            {
                v_point                    =                   (int)v_scale;
                if(i == 3)
                v_skill_cur                          =                           v_scale;
            }
            // In DetailMode 2 the right-hand number is the next level's value; otherwise it is the
            // max level's value (index v_max-1).
            if (UIEV_Main.CharaDetail.DetailMode == 2)
            {
                v_H                        =                          v_role.getLevel        (i                            );
                v_H++;
                v_role1             =                          v_car.getLevelData     (v_H                          );
                switch                          (i                            )
                {
                    case 0: v_scale                    =                   v_role1.Speed;
                        break;
                    case 1: v_scale                    =                   v_role1.Accel;
                        break;
                    case 2: v_scale                    =                   v_role1.Boost;
                        break;
                    case 3: v_scale                    =                   v_role1.Skill_Add;
                        break;
                    case 4: v_scale                    =                   v_role1.Gold_Percent;
                        break;
                    default:
                        v_scale                    =                   0;
                        break;
                }
            }
            else
            {
                v_role1             =                          v_car.getLevelData     (v_max  - 1);
                switch                          (i                            )
                {
                    case 0: v_scale                    =                   v_role1.Speed;
                        break;
                    case 1: v_scale                    =                   v_role1.Accel;
                        break;
                    case 2: v_scale                    =                   v_role1.Boost;
                        break;
                    case 3: v_scale                    =                   v_role1.Skill_Add;
                        break;
                    case 4: v_scale                    =                   v_role1.Gold_Percent;
                        break;
                    default:
                        v_scale                    =                   0;
                        break;
                }
            }
            // Same scaling and truncation for the right-hand number as for the current value.
            if (i == 0)
                p_max = (int)((float)v_scale * CarMove_FENRATRA.turnSpeedRecoverScale);
            else
            {
                p_max                                =                           (int)v_scale;
                if(i ==3)
                v_skill_max                          =                           v_scale;
            }
            // The readout is "current/next" in detail mode and "current/max" otherwise.
            UI3D.Main.Num.Ary_Param[i].setValue(i == 3 ? (v_skill_cur + "/" + v_skill_max) : (v_point + "/" + p_max));
            if (deco_ary[i]         ==            0)
            {
                if (v_scale == 0)
                {
                    v_scale = 1;
                }
                else
                {
                    v_scale                    =  v_scale;
                }
            }
            else
            {
                v_scale                    =  deco_ary[i];
            }
            // The maximum bar's width follows the same mapping. Example: p_max 150, divisor 165,
            // range 180 and min 120 give 283.
            if (null    !=  m_Ary_Max[i])
            {
                v_width_max                =  (p_max / v_scale) * (m_PrgsW_Max - m_PrgsW_Min) + (float)m_PrgsW_Min;
                m_Ary_Max[i]   .            Resize              ((int)v_width_max);
                if (null !=  m_Ary_Deco[i])
                {
                    m_Ary_Deco[i].Resize((int)v_width_max);
                }
                // When both numbers are equal and non-zero the maximum bars are hidden; otherwise
                // they are shown.
                if ((v_point == p_max)&&((v_point != 0)))
                {
                    ((Renderer)m_Ary_Max[i].renderer).enabled      =   false;                   // if MAX -> hide
                    ((Renderer)m_Ary_Deco[i].renderer).enabled      =   false;                   // when max, hide it.
                }
                else
                {
                    ((Renderer)m_Ary_Max[i].renderer).enabled      =   true;                    // else -> disp
                    ((Renderer)m_Ary_Deco[i].renderer).enabled     =   true;
                }
            }
            // When current equals the right-hand value, the Now bar matches the maximum bar (skill
            // uses the widest); otherwise it is mapped by value.
            if (null !=  m_Ary_Now[i])
            {
                if ((v_point == p_max)&&((v_point != 0)))
                {
                    if (i == 3)
                    {
                        v_tmp                      =  m_PrgsW_Max;
                    }
                    else
                    {
                        v_tmp                      =  (int)v_width_max;
                    }
                }
                else
                {
                    v_tmp                      =  (int)((float)v_point / v_scale * (float)(m_PrgsW_Max - m_PrgsW_Min) + (float)m_PrgsW_Min);
                }
                m_Ary_Now[i]  .      Resize              ((int)v_tmp);
            }
            // The upgrade price is read from the level data last loaded above and cached in
            // levelPrice; stats at max keep whatever entry was there before.
            switch                          (i                            )
            {
                case 0: v_scale                    =                   v_role1.Speed_Price;
                    levelPrice[0] = v_scale;
                    break;
                case 1: v_scale                    =                   v_role1.Accel_Price;
                    levelPrice[1] = v_scale;
                    break;
                case 2: v_scale                    =                   v_role1.Boost_Price;
                    levelPrice[2] = v_scale;
                    break;
                case 3: v_scale                    =                   v_role1.Skill_Price;
                    levelPrice[3] = v_scale;
                    break;
                case 4: v_scale                    =                   v_role1.Gold_Price;
                    levelPrice[4] = v_scale;
                    break;
                default:
                    v_scale                    =                   0;
                    break;
            }
            UI3D.Main.Num.Ary_Price[i]      .      setValue (v_scale               );
        }
    }
    // The description shows only in preview with DetailMode 2, and its texture is loaded then.
    UI3D.Main.Fnt.CharaDesc.Hide		   (											);
    //角色描述
    if (CharaDetail.previewState == UIEV_Main.CharaDetail.PreviewMode.Enter)
    {
        if (UIEV_Main.CharaDetail.DetailMode == 2)
        {
            UI3D.Main.Fnt.CharaDesc    .      Show               (                                 );
            P_loadCharaDesc (                           );
        }
        else
        {
            UI3D.Main.Fnt.CharaDesc.Hide();
        }
    }
}

////返回－工具接口------------------------------------------------------
///
private static void P_loadCharaDesc()
{
    // The texture path is built from the character's design name, with m_T2D_CharaDesc passed to
    // the loader.
    UI3D.Main.Fnt.CharaDesc.Fui.Mtrl.mainTexture = QUALARA.T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/UI/font2/chara-descrip/" + Chara_FENRATRA.getName_Design(m_Current), m_T2D_CharaDesc);
}
private static void                         P_Update_SuperRoleDes           (int index)
{
    // Character 6 shows its extra descriptions unless the preview is entered; any other character
    // hides the two description images.
    if (index == 6)
    {
        if (UIEV_Main.CharaDetail.previewState != UIEV_Main.CharaDetail.PreviewMode.Enter)
        {
            UI3D.Main.Img.Ary_SuperRoleDes[0].Show();
            UI3D.Main.Img.Ary_SuperRoleDes[1].Show();
            UI3D.Main.Img.Missile3x.Show();
            UI3D.Main.Img.Magnet.Show();
        }
    }
    else
    {
        UI3D.Main.Img.Ary_SuperRoleDes[0].Hide();
        UI3D.Main.Img.Ary_SuperRoleDes[1].Hide();
    }
}
private static void P_Update_Star(int index)
{
    //index is from first car data index
    int star = 0;
    // Star count by index. Example: index 5 gives 5 stars; an index with no case gives 0 and hides
    // all stars.
    switch (index)
    {
        case 0:
            star = 1;
            break;
        case 1:
            star = 2;
            break;
        case 2:
            star = 3;
            break;
        case 3:
            star = 4;
            break;
        case 4:
            star = 4;
            break;
        case 5:
            star = 5;
            break;
        //押切
        case 6:
            star = 5;
            break;
        case 7:
            star = 5;
            break;
    }
    ShowStar(star);
}
////更新－副菜单
private static void                                   P_dispSubDlg             (int                 p_val          )
{
    // 0 hides the sub dialog; 2 shows it without the shelter on material layer 1; any other value
    // (1 or -1) shows it with the shelter on layer 2.
    switch                          (p_val                  )
    {
        case 0:  UI3D.Main.Dlg_Sub.Hide(); UI3D.Main.Shelter_Dlg.Hide();                                                     break;
        case 2:  UI3D.Main.Dlg_Sub.Show(); UI3D.Main.Shelter_Dlg.Hide(); P_changeMtrl_SubDlg      (1           );          break;
        default: UI3D.Main.Dlg_Sub.Show(); UI3D.Main.Shelter_Dlg.Show(); P_changeMtrl_SubDlg      (2           );          break;
    }
    // The right-side arrows show only in normal mode.
    for (int i = 0; i < UI3D.Main.Img.Ary_Arrow_Right.Length; i++)
    {
        UI3D.Main.Img.Ary_Arrow_Right[i].Disp = 0 == p_val;
    }
}
//
//
private static void                                   P_changeMtrl_SubDlg      (int                 p_layer        )
{
    // Every renderer under the sub dialog gets the same shared material for the layer, except
    // objects whose name starts with "flash"; each path of the callback returns true.
    FUI_Mgr            v_mgr   =                  UI3D.Main.Dlg_Sub.Fui.Mgr;
    Material v_mtrl  =  v_mgr.getSharedMtrl_Default(0, p_layer);
    GO_QUALARA           .      Traversal_TF      (
                                                 UI3D.Main.Dlg_Sub.TF,
                                                 delegate(Transform p_tf)
    {
        if (null ==  p_tf.renderer)         return  true;
        if (p_tf.name.IndexOf("flash") == 0)    return  true;
        p_tf.renderer.sharedMaterial        =  v_mtrl;
        return                              true;
    }
                                                )                                           ;
}
private static void                           ShowStar                 (int               num                     )
{
    // Stars update only outside preview (UnKnow or Normol), so the stars from before the preview
    // stay in place.
    if ((CharaDetail.previewMode == UIEV_Main.CharaDetail.PreviewMode.UnKnow) || (CharaDetail.previewMode == UIEV_Main.CharaDetail.PreviewMode.Normol))
    {
        for (int i = 0; i < 5; i++)
        {
            UI3D.Main.Img.Ary_Star[i].Disp = i < num;
            UI3D.Main.Img.Ary_StarFlash[i].Disp = i < num;
        }
    }
}
//
////预测量----------------------------------------------------------
//矩形布尔－查询
private static bool                                   P_isFullLevel           (                                 )
{
    // Full only when every stat's level is at least max-1. Example: one stat at 8 with max 10
    // makes it false; stats with max 0 always count as full.
    int     v_max;
    bool    v_one       =                 false;
    string v_name   =  Chara_FENRATRA.getName_Design(m_Current);       ////当前车的order
    Value_Car_FENRATRA.CarData                       v_car   =  Value_FENRATRA.Car.Dict_Data[v_name];       ////当前车的data
    Role_FENRATRA        v_role  =  Player_FENRATRA.me.Role[m_Current];       ////角色数据
    for (int i = 0; i < 5; i++)
    {
        switch                          (i                 )
        {
            case 0:  v_max                         =                           v_car.Max_Speed;          break;
            case 1:  v_max                         =                           v_car.Max_Accel;            break;
            case 2:  v_max                         =                           v_car.Max_Boost;            break;
            case 3:  v_max                         =                           v_car.Max_Skill;            break;
            case 4:  v_max                         =                           v_car.Max_Gold;             break;
            default: v_max                         =                           0;     break;
        }
        int v_h          =                          v_role.getLevel         (i                           );
        if (v_h        <            v_max            - 1 && !v_one)
        {
            v_one        =                  true;
        }
    }
    return                                     ! v_one;
}
private static void PushItems()
{
    // Gives gift slot 3 if gift 1 was already recorded and slot 0 otherwise, once per process.
    if (!PushItemOnlyOne)
    {
        if (Player_FENRATRA.me.Data.IA_Gift.Get(1) != 0)
        {
            GiftZZB();
        }
        else
        {
            GiftNewPlayer();
        }
        PushItemOnlyOne = true;
    }
}
public static void PushSuper2()
{
    // With character 6 locked and CheckPlayGameDay(1) true, gift 7 is pushed once when raids are
    // open, the allow flag is set and no tutorial or playback is running; the allow flag is then
    // cleared.
    if (!Player_FENRATRA.me.Role[6].Usable)
    {
        if (UIEV_Deposer.CheckPlayGameDay(1))
        {
            if ((!UIEV_Achieve.isPlaying && !UIEV_Mission.isPlaying) 
                && mSuccess13 != Success13.UnLock 
                && mSuccess13 != Success13.TurForce 
                && Raiders_FENRATRA.mRaiderTutorialStep != Raiders_FENRATRA.RaiderTutorialStep.TurForce)
            {
                //判断是否黑猫砸猫后调到主界面后的推送
                Debug.Log("推送最强黑猫包");
                if (Raiders_FENRATRA.mRaidersOpenTIme != string.Empty && Raiders_FENRATRA.AllowPushSuperBlackCat == true)
                {
                    //推送第7个礼包
                    ClickGiftSeven(false);
                    isPushGiftSuper = true;
                    Raiders_FENRATRA.AllowPushSuperBlackCat = false;
                }
            }
        }
        else
        {
            // Otherwise, with character 3 still locked, gift slot 4 is pushed once per allow flag
            // outside the forced tutorials; with it unlocked, PushItems runs instead.
            if (!Player_FENRATRA.me.Role[3].Usable)
            {
                //判断是否猫砸猫成功后调到主界面后的推送
                if (Raiders_FENRATRA.AllowPushBlackCat && mSuccess13 != Success13.TurForce && Raiders_FENRATRA.mRaiderTutorialStep != Raiders_FENRATRA.RaiderTutorialStep.TurForce)
                {
                    PushGiftFive();
                    Raiders_FENRATRA.AllowPushBlackCat = false;
                }
            }
            else
            {
                if (mSuccess13 != Success13.TurForce && Raiders_FENRATRA.mRaiderTutorialStep != Raiders_FENRATRA.RaiderTutorialStep.TurForce)
                {
                    PushItems();
                }
            }
        }
    }
    else
    {
        // With character 6 already usable only PushItems runs.
        PushItems();
        if (UIEV_Deposer.CheckPlayGameDay(1))
        {
        }
    }
}

////以后若是需求更改，只需删除和修改这里面的函数
private static void GiftNewPlayer()
{
    // Slot 0 through Gifts, which does nothing during the tutorial.
    Gifts(0);
}
private static void GiftZZB()
{
    Gifts(3);
}
////CallBack
private static void                                      BuyCharaBack                    ()
{
    // In normal mode the main step is entered again; in detail mode the slide back to normal
    // starts.
    if (CharaDetail.DetailMode == 0)
    {
        UIEV_Quit               .Step_Back      =  Main_FENRATRA.MainStep.Main_Enter;                  ////保存步骤信息
        Main_FENRATRA                            .Step           =  Main_FENRATRA.MainStep.Main_Enter;
    }
    else if (CharaDetail.DetailMode == 2)
    {
        UIEV_Main.CharaDetail.DetailMode = -1;
    }
}
//从预览界面跳回正常界面
public static void Back()
{
    // In normal mode this goes to the exit step with a return to main; in detail mode it starts
    // the slide back and turns the camera out if the preview was entered.
    if (UIEV_Main.CharaDetail.DetailMode == 0)
    {
        UIEV_Quit.Step_Back = Main_FENRATRA.MainStep.Main_Enter;                  ////保存步骤信息
        Main_FENRATRA.Step = Main_FENRATRA.MainStep.Exit_Enter;
        P_Cleanup();
    }
    else if (UIEV_Main.CharaDetail.DetailMode == 2)
    {
        UIEV_Main.CharaDetail.DetailMode = -1;
        if (UIEV_Main.CharaDetail.previewState == UIEV_Main.CharaDetail.PreviewMode.Enter)
        {
            UIEV_Main.CharaDetail.previewState = UIEV_Main.CharaDetail.PreviewMode.Out;
            UIEV_Main.CharaDetail.previewMode = UIEV_Main.CharaDetail.PreviewMode.Out;
        }
    }
}
public static void To_Chara                                   (                                 )
{
    // Each To_* helper cleans up and sets the target screen's return step; the caller sets
    // Main_FENRATRA.Step.
    P_Cleanup                               (                                 );
    UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Main_Enter;
}
public static void To_Diamond                                 (                                 )
{
    P_Cleanup                               (                                 );
    UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Main_Enter;
}
public static void To_Gold                                    (                                 )
{
    P_Cleanup                               (                                 );
    UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Main_Enter;
}
public static void To_Setup                                   (                                 )
{
    P_Cleanup                               (                                 );
    UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Main_Enter;
}
////内部结构体
public class CharaDetail
{
    /// <summary>
    /// UnKnow and Normol mean no preview; Enter is turning in, In is fully in, Out is turning back.
    /// </summary>
    public enum PreviewMode { UnKnow = 0, Enter, In, Out, Normol, Count }
    /// <summary>
    /// Camera yaw and z for normal and preview. UpdatePreviewCam snaps the yaw to these values when
    /// it crosses them.
    /// </summary>
    public const float roleUICamNormalY = 182.5539f;
    public const float roleUICamNormalPosZ = 171.9703f;
    public const float roleUICamPreveiwY = 198f;
    public const float roleUICamPreveiwPosZ = 170f;
    public const float roleUICamSpeedPosZ = 0.04f;
    public static float roleUICamSpeedY
    {
        get
        {
            // The yaw speed scales with screen height. Example: 1080 pixels give 1.5 degrees per
            // step and 720 give 1.0.
            float v = 1.5f * ((float)Screen.height / 1080f);
            return v;
        }
    }
    /// <summary>
    /// Saved by HideMainDlg and restored by ShowMainDlg.
    /// </summary>
    public static Vector3 mainDlgPos;
    public static Vector3 subDlgAng;
    public static Transform RoleUICam;
    /// <summary>
    /// previewMode drives the camera each frame, while previewState records what the UI shows; the
    /// DetailMode setter, when leaving detail, turns Out into Normol.
    /// </summary>
    public static PreviewMode previewMode = PreviewMode.UnKnow;
    public static PreviewMode previewState = PreviewMode.UnKnow;
    /// <summary>
    /// Slide ratio from the last P_moveToolbar, which also scales the camera speed.
    /// </summary>
    public static float CamRatio = 0;
    public static bool previewEnable = false;
    public static bool itemMain = false;
    public static float MaxAngle = -60f;
    /// <summary>
    /// Duration of the detail slide in seconds.
    /// </summary>
    public static float Time_Limit = 1f;
    public static Transform TF_Panel          =   null;
    public static Transform TF_ToolBar                                         =  null;
    public static float Time_Begin                                           =   0f;
    /// <summary>
    /// Fixed end position of the sub-dialog slide, copied into Position_SubDlg by P_init3D.
    /// </summary>
    public static Vector3 SubDlag =  new                 Vector3(-350,38,-2);
    public static Vector3 Position_SubDlg;
    private static int m_DetailMode = 0;
    /// <summary>
    /// 0 is normal, 1 is entering detail, 2 is detail and -1 is leaving. Each assignment redraws
    /// through the setter, even when the value does not change.
    /// </summary>
    public static int DetailMode
    {
        get
        {
            return           m_DetailMode;
        }
        set
        {
            // P_dispSubDlg receives the new value before it is stored.
            UIEV_Main.P_dispSubDlg(value);
            m_DetailMode = value;
            // Modes 1 and -1 restart the slide clock and hide the description until detail mode is
            // reached.
            if (value == 1 || value == -1)
            {
                Time_Begin = Time.time;
                UI3D.Main.Fnt.CharaDesc.Hide();
            }
            if (value == 1)
            {
                UIEV_Main.P_dispMisc(false);
            }
            else if (value == 0)
            {
                // Back in normal mode after a preview: the main dialog and normal bar are restored
                // and the state becomes Normol before the misc buttons and the role panel are
                // redrawn.
                if (previewState == PreviewMode.Out)
                {
                    previewState = PreviewMode.Normol;
                    UIEV_Main.ShowMainDlg();
                    UIEV_Topbar.ShowNormalBar();
                }
                UIEV_Main.P_dispMisc(true);
                UIEV_Main.P_Update_Role();
            }
            else if (value == 2)
            {
                UIEV_Main.P_Update_Role();
            }
            // Button bounds are recomputed because the toolbar and dialogs may have moved.
            UI3D.Main.Btn.Deposer.RecalculateBound();
            if (UI3D.Main.Btn.Challenge != null)
                UI3D.Main.Btn.Challenge.RecalculateBound();
            if (UI3D.Main.Btn.Item != null)
                UI3D.Main.Btn.Item.RecalculateBound();
            UI3D.Main.Btn.Next.RecalculateBound();
            UI3D.Main.Btn.Shoot.RecalculateBound();
            UI3D.Main.Btn.Quick.RecalculateBound();
            UI3D.Main.Btn.Upgrade.RecalculateBound();
        }
    }
}
}
}
