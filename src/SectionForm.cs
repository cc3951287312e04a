/*
 * Level-select menu. init clears the temporary item counts, saves, and calls setCurrentLevelInfo;
 * next and previous also call it after moving the level index. That method chooses the start, lock
 * or activation look, fills labels and stars from the level description and the selected plane's
 * power table, and replaces the static boss preview. Every route to another menu destroys that
 * preview first. startGame branches to the activation panel, the shop or a power warning dialog,
 * and several handlers do nothing while the recharge overlay is up.
 */
using System.Collections.Generic;
using UnityEngine;

public class SectionForm : FormInit
{
    public static SectionForm instance;

    public GameObject startGameAnim, lockAnim, bossInfo;
    public Stars monsterStars, playerStars;
    public UILabel bossInfoLabel;
    public UILabel wlabel, cLabel;
    public UISprite sectionSprite;
    public UISprite planeSprite;
    public UILabel planeName;
    public UIPanel[] clipPanels;

    private GameManager.LevelDesc currentLevelDesc;
    /// <summary>
    /// Raised by UIAnim.echoBossInfo and consumed by Update, which shows bossInfoLabel once and
    /// then clears the flag.
    /// </summary>
    public static bool bossInfoEnable;
    /// <summary>
    /// Static so other forms, such as ShopManager.gotoRechange, can destroy the boss preview
    /// spawned here.
    /// </summary>
    public static GameObject boss;
    
    //激活
    public GameObject activeAnim;
    public GameObject activeUI;
    public UILabel activeLabel;

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public override void init()
    {
        // A fresh dictionary is assigned each time the menu opens, before the save.
        GameManager.getInstance().tempItemCounts = new Dictionary<int, int>();
        GameManager.getInstance().Save(true);
        setCurrentLevelInfo();
    }

    // Update is called once per frame
    void Update()
    {
        if (bossInfoEnable)
        {
            bossInfoLabel.enabled = true;
            bossInfoEnable = false;
        }
    }

    public void next()
    {
        // Levels are 1-based, so the index is shifted to 0-based for the modulo and then back;
        // with maxLevel 5, level 5 wraps to 1.
        GameManager.getInstance().currentLevel = (GameManager.getInstance().currentLevel - 1 + 1) % GameManager.getInstance().maxLevel + 1;
        setCurrentLevelInfo();
    }

    public void previous()
    {
        // Adding maxLevel keeps the modulo operand non-negative; with maxLevel 5, level 1 becomes
        // (1 - 2 + 5) % 5 + 1 = 5.
        GameManager.getInstance().currentLevel = (GameManager.getInstance().currentLevel - 1 - 1 + GameManager.getInstance().maxLevel) % GameManager.getInstance().maxLevel + 1;
        setCurrentLevelInfo();
    }

    //设置显示关卡信息
    public void setCurrentLevelInfo()
    {
        // Levels past maxLevel show the lock sprite instead of the start animation.
        if (GameManager.getInstance().currentLevel > GameManager.getInstance().maxLevel)
        {
            lockAnim.GetComponent<UISprite>().spriteName = "lock";
            startGameAnim.SetActive(false);
            lockAnim.SetActive(true);
        }
        else
        {
            // Level 2 stays behind the activation sprite until active is nonzero; startGame
            // applies the same check.
            if(GameManager.getInstance().currentLevel == 2 && GameManager.getInstance().active ==0)
            {
                lockAnim.GetComponent<UISprite>().spriteName = "activegame";
                startGameAnim.SetActive(false);
                lockAnim.SetActive(true);
            }
            else
            {
                startGameAnim.SetActive(true);
                lockAnim.SetActive(false);
            }

        }

        int currentLevel = GameManager.getInstance().currentLevel;
        // The description table is keyed by the level number as a string, for example "3", and the
        // section sprite name is s0 followed by that number, for example s03.
        currentLevelDesc = GameManager.getInstance().levelDescDict[currentLevel + ""];
        bossInfoLabel.text = currentLevelDesc.desc;
        sectionSprite.spriteName = "s0" + GameManager.getInstance().currentLevel;

        // The previous preview is destroyed before a new one is spawned, so paging through levels
        // keeps a single boss preview.
        Destroy(boss);
        boss = Instantiate(Resources.Load("Prefabs/Monsters/" + currentLevelDesc.bossPrefab), new Vector3(0, 3.3f, 0), Quaternion.identity) as GameObject;
        boss.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        cLabel.text = "Lv." + GameManager.getInstance().getCurrentPlayerSave().cStgLevel + "";
        wlabel.text = "Lv." + GameManager.getInstance().getCurrentPlayerSave().wStgLevel + "";
        planeSprite.spriteName = "p" + GameManager.getInstance().selectPlayerId;
        planeName.text = GameManager.getInstance().characterRes[GameManager.getInstance().selectPlayerId].name;
        int cLevel = GameManager.getInstance().getCurrentPlayerSave().cStgLevel;
        int wLevel = GameManager.getInstance().getCurrentPlayerSave().wStgLevel;
        string characterId = GameManager.getInstance().selectPlayerId;
        // Power is looked up by plane id, then by the two strengthen levels.
        int power = GameManager.getInstance().powerRes[characterId][cLevel][wLevel];
        // The monster row shows the level's star count with power-many lit; star 4 and power 2
        // light two stars and leave two in state 2. The player row lights all of its power stars.
        monsterStars.init(currentLevelDesc.star, power);
        playerStars.init(power, power);

        replayAnim();
        replayClips();
    }

    void replayClips()
    {
        for (int i = 0; i < clipPanels.Length; i++)
        {
            UIPanel p = clipPanels[i];
            // Sets the third clip component to 1 on each panel, keeping x, y and w, before the
            // Clip sizes are set.
            p.clipRange = new Vector4(p.clipRange.x, p.clipRange.y, 1, p.clipRange.w);
            Clip pic = p.GetComponent<Clip>();
            if (p.name.Equals("PowerLinePanel"))
            {
                pic.size = (int)(pic.MAX_SIZE);
            }

            // Hp and atk are read as percentages of MAX_SIZE: hp 50 with MAX_SIZE 200 gives size
            // 100. PowerLinePanel always gets the full MAX_SIZE.
            if (p.name.Equals("HpPanel"))
            {
                pic.size = (int)(currentLevelDesc.hp * pic.MAX_SIZE / 100);
            }
            else if (p.name.Equals("AtkPanel"))
            {
                pic.size = (int)(currentLevelDesc.atk * pic.MAX_SIZE / 100);
            }
            else if (p.name.Equals("StarPanel"))
            {
            }
        }
    }
    public void Restore()
    {
        // Returns at once if the recharge overlay is already shown; otherwise shows the overlay
        // and asks AppStore to restore purchases.
        if (RechargeManager.pre_static != null && RechargeManager.pre_static.activeSelf)
            return;

        RechargeManager.pre_static.SetActive(true);
        AppStore.RestoreBuy();
    }
    private void replayAnim()
    {
        playAnim(bossInfo);
    }

    /// <summary>
    /// Sets the back trigger and replays the animator, so the boss info animation runs again on
    /// each level change.
    /// </summary>
    private void playAnim(GameObject o)
    {
        Animator ator = o.GetComponent<Animator>();
        ator.SetTrigger("back");
        ator.Play(0);
    }

    /// <summary>
    /// Each navigation handler destroys the boss preview first, because it is spawned in the scene
    /// rather than under this menu.
    /// </summary>
    public void gotoLevelup()
    {
        Destroy(boss);
        GameManager.getInstance().menuManager.open("Levelup");
    }

    public void gotoSetting()
    {
        Destroy(boss);
        GameManager.getInstance().menuManager.open("Setting");
    }

    public void gotoSoccer()
    {
        Destroy(boss);
        GameManager.getInstance().menuManager.open("Soccer");
    }
    public void gotoHelp()
    {
        Destroy(boss);
        GameManager.getInstance().menuManager.open("Help");
    }
    public void gotoPlane()
    {
        Destroy(boss);
        GameManager.getInstance().menuManager.open("Plane");
    }
    /// <summary>
    /// True when the plane's power reaches the level's star rating; power 3 against star 3 passes.
    /// </summary>
    private bool checkPower()
    {
        int cLevel = GameManager.getInstance().getCurrentPlayerSave().cStgLevel;
        int wLevel = GameManager.getInstance().getCurrentPlayerSave().wStgLevel;
        string characterId = GameManager.getInstance().selectPlayerId;
        int currentlevel = GameManager.getInstance().currentLevel;
        int star = GameManager.getInstance().levelDescDict[currentlevel + ""].star;//当前关卡星级

        if (GameManager.getInstance().powerRes[characterId][cLevel][wLevel] >= star)        
            return true;
        
        return false;
    }

    public void startGame()
    {

        // Levels past maxLevel do nothing here.
        if (GameManager.getInstance().currentLevel <= GameManager.getInstance().maxLevel)
        {
            if(GameManager.getInstance().currentLevel == 2&& GameManager.getInstance().active ==0)
            {
                //显示激活界面
                activeAnim.SetActive(true);
                activeUI.SetActive(true);
                // getActiveMoney is divided by 100 for the price text, so 600 shows as 6.
                activeLabel.text = "花费" + RechargeManager.getActiveMoney() / 100f + "元解锁游戏";
            }
            else if (checkPower())
            {
                gotoShop();
            }
            else
            {
                // Confirming opens the level-up menu, and cancelling still continues to the shop.
                MenuManager.showEnsureDialog("战力不足，升级战机", new Dialog.EnsureDelegate(gotoLevelup), new Dialog.CancelDelegate(gotoShop));
            }
        }
    }

    private void gotoShop()
    {
        Destroy(boss);
        GameManager.getInstance().menuManager.open("Shop");
    }

    public void ActiveGame()
    {
        if (RechargeManager.pre_static != null && RechargeManager.pre_static.activeSelf)
            return;

        RechargeManager.recharge(102);
    }

    /// <summary>
    /// Restores normal time scale and hides the activation panel; CancelActive does the same but is
    /// ignored while the recharge overlay is up.
    /// </summary>
    public void hideActive()
    {
        Time.timeScale = 1;
        activeAnim.SetActive(false);
        activeUI.SetActive(false);
    }

    public void CancelActive()
    {
        if (RechargeManager.pre_static != null && RechargeManager.pre_static.activeSelf)
            return;

        Time.timeScale = 1;
        activeAnim.SetActive(false);
        activeUI.SetActive(false);
    }
    void dispose()
    {
        Destroy(boss);
    }
}
