/*
 * Upgrade screen for the selected ship's body level (c) and wingman level (w). init hides the
 * battle objects when the scene is "level1" (in-battle use) or resumes time otherwise, then
 * refreshLabel builds one shared preview ship and fills the cost labels, level labels and stars.
 * bodyLevelup and wingmanLevelup check the max level and money through GameManager, deduct and
 * upgrade, or open a recharge confirmation. The static make helpers configure a preview ship and
 * its two wingmen and are also called from PlaneForm.
 */
using UnityEngine;

public class LevelupForm : FormInit
{

    public UILabel bodyCostLabel;
    public UILabel wingCostLabel;
    public UILabel nextclevel;
    public UILabel nextwlevel;
    public Stars stars;

    /// <summary>
    /// planeLevelup is static so GuidManager, MenuManager.Pay and the handlers here can destroy it.
    /// refreshLabel only instantiates it when it is null, so it must be destroyed before the
    /// selected ship changes or the old model is kept.
    /// </summary>
    public static GameObject planeLevelup;


    public override void init()
    {
        // The scene name "level1" marks use from inside a battle, where the field is hidden behind
        // the form.
        if (Application.loadedLevelName.Equals("level1"))
        {
            hideAll();
		}
		else{
			GameManager.getInstance().timeStop=false;
		}
        refreshLabel();

    }
    /// <summary>
    /// Deactivates the player, every live bullet and gift, and defObject if present; null entries
    /// (already destroyed) are skipped. showAll reverses this and is called when leaving in battle.
    /// </summary>
    void hideAll()
    {
        GameManager.getInstance().playerControl.gameObject.SetActive(false);
        foreach (GameObject bullet in GameManager.getInstance().bulletList)
        {
            if (bullet != null)
            {
                bullet.SetActive(false);
            }
        }
        foreach (GameObject gift in GameManager.getInstance().giftList)
        {
            if (gift != null)
            {
                gift.SetActive(false);
            }
        }
        if (GameManager.getInstance().playerControl.defObject != null)
        {
            GameManager.getInstance().playerControl.defObject.SetActive(false);
        }
    }
    public void showAll()
    {
        GameManager.getInstance().playerControl.gameObject.SetActive(true);
        foreach (GameObject bullet in GameManager.getInstance().bulletList)
        {
            if (bullet != null)
            {
                bullet.SetActive(true);
            }
        }
        foreach (GameObject gift in GameManager.getInstance().giftList)
        {
            if (gift != null)
            {
                gift.SetActive(true);
            }
        }
        if (GameManager.getInstance().playerControl.defObject != null)
        {
            GameManager.getInstance().playerControl.defObject.SetActive(true);
        }
    }
    public void refreshLabel()
    {
        GameManager.PlayerSave save = GameManager.getInstance().getCurrentPlayerSave();
        // The cost shown is the one stored for the current level's entry, looked up by cStgLevel
        // and wStgLevel.
        bodyCostLabel.text = "花费" + GameManager.getInstance().getCurrentCStrengthen(save.cStgLevel).cost + "";
        wingCostLabel.text = "花费" + GameManager.getInstance().getCurrentWStrengthen(save.wStgLevel).cost + "";
        string id = GameManager.getInstance().selectPlayerId;
        // In battle the preview uses the prefab family with the "fuckplayer" prefix and
        // FuckPlayerControl, and the levels are also copied into the live playerControl's
        // baseCLevel and baseWLevel.
        if (Application.loadedLevelName.Equals("level1"))
        {
			if(planeLevelup==null){
            planeLevelup = Instantiate(Resources.Load("Prefabs/Character/fuckplayer" + id), new Vector3(0.0f, -0.7873731f, 0.0f), Quaternion.identity) as GameObject;
			}
            int cLevel = save.cStgLevel;
            int wLevel = save.wStgLevel;
            makeFuckPlane(id, planeLevelup, cLevel, wLevel);
            GameManager.getInstance().playerControl.baseCLevel = cLevel;
            GameManager.getInstance().playerControl.baseWLevel = wLevel;
            nextclevel.text = "Lv." + cLevel + "";
            nextwlevel.text = "Lv." + wLevel + "";
            // powerRes is indexed by ship id, then body level, then wingman level; for id "1" at c
            // 2 and w 3 it reads powerRes["1"][2][3]. The value is passed as both arguments of
            // stars.init.
            int p = GameManager.getInstance().powerRes[id][save.cStgLevel][save.wStgLevel];

            stars.init(p, p);
        }
        else
        {
			if(planeLevelup==null){
            planeLevelup = Instantiate(Resources.Load("Prefabs/Character/player" + id), new Vector3(0.0f, -0.7873731f, 0.0f), Quaternion.identity) as GameObject;
			}
            int cLevel = save.cStgLevel;
            int wLevel = save.wStgLevel;
            makePlane(id, planeLevelup, cLevel, wLevel);
            nextclevel.text = "Lv." + cLevel + "";
            nextwlevel.text = "Lv." + wLevel + "";
            int p = GameManager.getInstance().powerRes[id][save.cStgLevel][save.wStgLevel];
            stars.init(p, p);
        }
    }

    /// <summary>
    /// Initialises the ship's own preview at the body level, then both wingmen at the wingman
    /// level.
    /// </summary>
    public static void makeFuckPlane(string id, GameObject plane, int clevel, int wlevel)
    {
        FuckPlayerControl fpc = plane.GetComponent<FuckPlayerControl>();
        fpc.initPreview(id, clevel);
        makeFuckWingman(id, "Wingman1", wlevel, plane);
        makeFuckWingman(id, "Wingman2", wlevel, plane);
    }

    public static void makeFuckWingman(string id, string name, int wlevel, GameObject plane)
    {
        // The wingmen are looked up by name under the ship's first child; a prefab laid out
        // otherwise makes FindChild return null and the next line throws.
        Transform bullets = plane.transform.GetChild(0);
        Transform wingmanTemp = bullets.FindChild(name);
        FuckWingMan wingman = wingmanTemp.GetComponent<FuckWingMan>();
        wingman.initPreview(id, wlevel);
    }

    /// <summary>
    /// Same as makeFuckPlane but for the PlayerControl and WingMan prefab family.
    /// </summary>
    public static void makePlane(string id, GameObject plane, int clevel, int wlevel)
    {
        PlayerControl pc = plane.GetComponent<PlayerControl>();
        pc.initPreview(id, clevel);
        makeWingman(id, "Wingman1", wlevel, plane);
        makeWingman(id, "Wingman2", wlevel, plane);
    }
    public static void makeWingman(string id, string name, int wlevel, GameObject plane)
    {
        Transform bullets = plane.transform.GetChild(0);
        Transform wingmanTemp = bullets.FindChild(name);
        WingMan wingman = wingmanTemp.GetComponent<WingMan>();
        wingman.initPreview(id, wlevel);
    }
    /* 强化机身 */
    public void bodyLevelup()
    {
        // Once the body is at max level, only a message is shown. Otherwise money must cover
        // bodyCost; it is deducted before the level rises, and the labels and spawned effect
        // follow.
        if (!GameManager.getInstance().isCsMax())
        {

            if (GameManager.getInstance().money >= GameManager.getInstance().bodyCost())
            {
                GameManager.getInstance().money -= GameManager.getInstance().bodyCost();
                GameManager.getInstance().bodyLevelup();
	            refreshLabel();
				Instantiate( Resources.Load( "Prefabs/Effect/SJ" ) , new Vector3( 0 ,0 , 0 ), Quaternion.identity );
            }
            else
            {
				// Without enough money, either scene opens a confirm dialog whose confirm action
				// is RechargeManager.fuckRecharge, whose cancel is doNull and whose text comes
				// from getFuckPayString.
				if(Application.loadedLevelName.Equals("level1")){
					Dialog.EnsureDelegate fuckEnsureDelegate = new Dialog.EnsureDelegate(RechargeManager.fuckRecharge);
					Dialog.CancelDelegate fuckCancelDelegate = new Dialog.CancelDelegate(doNull);
					MenuManager.showEnsureDialog( false , RechargeManager.getFuckPayString() ,fuckEnsureDelegate , fuckCancelDelegate );
				}
				else{
					Dialog.EnsureDelegate ensureDelegate = new Dialog.EnsureDelegate(RechargeManager.fuckRecharge);
					Dialog.CancelDelegate cancelDelegate = new Dialog.CancelDelegate(doNull);
					MenuManager.showEnsureDialog( false , RechargeManager.getFuckPayString() ,ensureDelegate , cancelDelegate );	
				}
                
            }

        }
        else
        {
            MenuManager.showMsgDialog("已强化满级",null);
        }
    }
	/// <summary>
	/// doNull gives the dialog a cancel action that does nothing.
	/// </summary>
	private void doNull(){
	}
    /* 强化副机 */
    public void wingmanLevelup()
    {
        // Mirrors bodyLevelup, using the wingman max check, wingCost and wingmanLevelup.
        if (!GameManager.getInstance().isWsMax())
        {

            if (GameManager.getInstance().money >= GameManager.getInstance().wingCost())
            {
                GameManager.getInstance().money -= GameManager.getInstance().wingCost();
                GameManager.getInstance().wingmanLevelup();
	            refreshLabel();
				Instantiate( Resources.Load( "Prefabs/Effect/SJ" ) , new Vector3( 0 ,0 , 0 ), Quaternion.identity );
            }
            else
            {
				if(Application.loadedLevelName.Equals("level1")){
					Dialog.EnsureDelegate fuckEnsureDelegate = new Dialog.EnsureDelegate(RechargeManager.fuckRecharge);
					Dialog.CancelDelegate fuckCancelDelegate = new Dialog.CancelDelegate(doNull);
					MenuManager.showEnsureDialog( false , RechargeManager.getFuckPayString() ,fuckEnsureDelegate , fuckCancelDelegate );
				}
				else{
					Dialog.EnsureDelegate ensureDelegate = new Dialog.EnsureDelegate(RechargeManager.fuckRecharge);
					Dialog.CancelDelegate cancelDelegate = new Dialog.CancelDelegate(doNull);
					MenuManager.showEnsureDialog( false , RechargeManager.getFuckPayString() ,ensureDelegate , cancelDelegate );	
				}
            }

        }
        else
        {
            MenuManager.showMsgDialog("已强化满级",null);
        }
    }

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    /*返回Section界面*/
    public void back()
    {
		// While the recharge panel pre_static is active, back is ignored, so the form can't be
		// left underneath it.
		if( RechargeManager.pre_static!=null && RechargeManager.pre_static.activeSelf ){
				return;
	    }
		Destroy(planeLevelup);
        GameManager.getInstance().menuManager.open(MenuConst.MENU_SECTION);
    }
    /* 关卡内返回游戏 */
    public void backInBattle()
    {
		 // Resumes time, drops the preview, lets closeInBattle restore the battle panels, and in
		 // "level1" re-shows what hideAll hid.
		 GameManager.getInstance().timeStop = false;
        Destroy(planeLevelup);
        MenuManager.instance.closeInBattle(MenuConst.MENU_LEVELUP);
        if (Application.loadedLevelName.Equals("level1"))
        {
            this.showAll();
        }

    }
    /* 前往充值 */
    public void gotoRechange()
    {
        Destroy(planeLevelup);
        GameManager.getInstance().menuManager.open(MenuConst.MENU_PAY);
    }
    public void gotoRechangeInBattle()
    {
        // Swaps this menu for the pay menu in battle and, unlike backInBattle, leaves timeStop as
        // it was.
        Destroy(planeLevelup);
        MenuManager.instance.closeInBattle(MenuConst.MENU_LEVELUP);
        MenuManager.instance.openInBattle(MenuConst.MENU_PAY);
        if (Application.loadedLevelName.Equals("level1"))
        {
            this.showAll();
        }
    }

}
