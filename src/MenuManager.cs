/*
 * Switches between UI screens. Each screen is a child of the up, ui or down root whose name
 * contains a MenuConst id. open records the id and plays a transition; when changeState is next
 * seen true, Update shows the matching children, hides the rest, calls init on matching FormInit
 * scripts, plays the sound and publishes the id in openMenu, which GuidManager reads. Static
 * helpers overlay dialogs or in-battle menus without hiding other screens.
 */
using UnityEngine;

/// <summary>
/// The ids are matched as substrings of child names, so "Plane" selects every child whose name
/// contains "Plane".
/// </summary>
public class MenuConst
{
    public const string MENU_SECTION = "Sections";
    public const string MENU_LEVELUP = "Levelup";
    public const string MENU_SOCCER = "Soccer";
    public const string MENU_SETTING = "Setting";
    public const string MENU_HELP = "Help";
    public const string MENU_PLANE = "Plane";
    public const string MENU_SHOP = "Shop";
    public const string MENU_PAY = "Recharge";
}

public class MenuManager : MonoBehaviour
{
    public AudioClip loading;
    public Transform up;
    public Transform ui;
    public Transform down;
    public GameObject changeAnim;
    public string currentMenu;
    //控制转换的
    public static bool changeState = false;
    public static bool isLoading = false;
    /// <summary>
    /// These are static copies of the roots, assigned in Start, so the static dialog methods can
    /// reach them. Before that they are null and travseMenu skips them.
    /// </summary>
    static Transform uptrans;
    static Transform uitrans;
    static Transform downtrans;

    public static MenuManager instance;
    /* 关卡中开启对话框 */
    public static bool showDialog = false;
    /// <summary>
    /// openMenu changes only after a switch completes in Update, not when open is called.
    /// </summary>
    public static string openMenu = null;
    // Use this for initialization
    void Start()
    {
        instance = this;
        // open does not use the static roots, so calling it before they are assigned is harmless.
        open(MenuConst.MENU_SECTION);
        uptrans = up;
        uitrans = ui;
        downtrans = down;
        GameManager.getInstance().initMenuManager(this);
    }
    /* 切换ui */
    void Update()
    {
        if (changeState)
        {
            travse();
            audio.PlayOneShot(loading);
            // Publishing the id only after travse lets GuidManager match nodes against a screen
            // that is already visible.
            openMenu = currentMenu;
            changeState = false;
        }
    }
    /*  travse() 判断当前的菜单，关闭不是当前菜单的模块 */
    void travse()
    {
        // Only the ui root passes init=true, so each matching form's init runs once per switch.
        travseMenu(currentMenu, up, false , false);
        travseMenu(currentMenu, ui, true , false);
        travseMenu(currentMenu, down , false , false);

    }
    /* 前菜单开启动画 */
    public void open(string id)
    {
        currentMenu = id;
        if (changeAnim != null)
        {
            // The parent is activated too, because an Animator inside an inactive hierarchy does
            // not play.
            changeAnim.transform.parent.gameObject.SetActive(true);
            changeAnim.SetActive(true);
            Animator anim = changeAnim.GetComponent<Animator>();
            anim.Play(0);
        }
    }
    /* 打开当前页面，关闭其它页面 */
    static void travseMenu(string id, Transform uiTransform , bool init , bool isDialog)
    {

        if (uiTransform != null)
        {
            GameObject ms = GameObject.FindGameObjectWithTag("MenuScripts");
            foreach (Transform guiObj in uiTransform)
            {
                // With isDialog true, non-matching children keep their state, so a menu or the
                // "Dialog" screen appears on top of whatever is open; with false, everything else
                // is hidden.
                if (guiObj.gameObject.name.Contains(id))
                {
                    guiObj.gameObject.SetActive(true);
                    //每个菜单都有一个FormInit脚本，调用该脚本，初始化显示
                    if (init)
                    {
                        foreach (Transform form in ms.transform)
                        {
                            if (form.gameObject.name.Contains(id))
                            {
                                // Every child of the MenuScripts object whose name contains the id
                                // gets init called, and it needs a FormInit component there.
                                FormInit fi = form.gameObject.GetComponent<FormInit>();
                                fi.init();
                            }
                        }
                    }
                }
                else if (!isDialog)
                {
                    guiObj.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// hideMenu deactivates only the matching children and leaves the others as they are.
    /// </summary>
    void hideMenu(string id, Transform uiTransform)
    {
        foreach (Transform guiObj in uiTransform)
        {

            if (guiObj.gameObject.name.Contains(id))
            {
                guiObj.gameObject.SetActive(false);
            }
        }
    }
    /* 以ui显示菜单，但是隐藏背景上更改 */
    public void openInBattle(string menu)
    {
        // The battle panel and downUI are hidden before the menu is overlaid; closeInBattle turns
        // them back on.
        BattleManager.instance.gamePanel.SetActive(false);
        BattleManager.instance.downUI.SetActive(false);
        travseMenu(menu, uptrans , false , true);
        travseMenu(menu, uitrans , true , true);
        travseMenu(menu, downtrans, false , true);


    }
    /* 关卡内关闭开启的菜单 */
    public void closeInBattle(string menu)
    {
        BattleManager.instance.gamePanel.SetActive(true);
        BattleManager.instance.downUI.SetActive(true);
        hideMenu(menu, uptrans);
        hideMenu(menu, uitrans);
        hideMenu(menu, downtrans);


    }

    /// <summary>
    /// Defaults to isRise false and the "fh" image.
    /// </summary>
    public static void showEnsureDialog(string text, Dialog.EnsureDelegate ensure, Dialog.CancelDelegate cancel)
    {
        showEnsureDialog(false, text, ensure, cancel);
    }
    public static void showEnsureDialog(bool isRise, string text, Dialog.EnsureDelegate ensure, Dialog.CancelDelegate cancel)
    {
        // Both delegates are cleared and then set, so the net effect is plain assignment.
        Dialog.ensureDelegate = null;
        Dialog.cancelDelegate = null;
        Dialog.ensureDelegate = ensure;
        Dialog.cancelDelegate = cancel;
        Dialog.text = text;
        Dialog.isRise = isRise;
		Dialog.imgName = "fh";
        string openMenu = "Dialog";
        travseMenu(openMenu, uptrans, false , true);
        travseMenu(openMenu, uitrans, true , true);
        travseMenu(openMenu, downtrans, false , true);

    }
    public static void showEnsureDialog(bool isRise, string text, Dialog.EnsureDelegate ensure, Dialog.CancelDelegate cancel,string imgName)
    {
		Debug.Log("isRise"+isRise);
        Dialog.ensureDelegate = null;
        Dialog.cancelDelegate = null;
        Dialog.ensureDelegate = ensure;
        Dialog.cancelDelegate = cancel;
        Dialog.text = text;
        Dialog.isRise = isRise;
		Dialog.imgName = imgName;
        string openMenu = "Dialog";
        travseMenu(openMenu, uptrans, false , true);
        travseMenu(openMenu, uitrans, true , true);
        travseMenu(openMenu, downtrans, false , true);

    }

    /// <summary>
    /// The cancel action stays null and imgName is not touched, so the image from the last confirm
    /// dialog remains set.
    /// </summary>
    public static void showMsgDialog( string text , Dialog.EnsureDelegate ensure )
    {
        Dialog.ensureDelegate = null;
        Dialog.cancelDelegate = null;
        Dialog.ensureDelegate = ensure;
        Dialog.isRise = false;
        Dialog.text = text;
        string openMenu = "Dialog";
        travseMenu(openMenu, uptrans, false , true);
        travseMenu(openMenu, uitrans, true, true);
        travseMenu(openMenu, downtrans, false, true);
    }
	
	public void Pay()
	{
		// Ignored while the recharge panel is active. Otherwise the static previews from the shop,
		// section, levelup and plane forms are destroyed before the pay menu opens, since they are
		// not children of those forms.
		if( RechargeManager.pre_static!=null && RechargeManager.pre_static.activeSelf ){
				return;
		}

		ShopManager.destroyList();
		Destroy(SectionForm.boss);
		Destroy(LevelupForm.planeLevelup);
		Destroy(PlaneForm.plane);
		Destroy(PlaneForm.selectAnim);
		open (MenuConst.MENU_PAY);
	}
	
}
