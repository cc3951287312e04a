/*
 * Runs a scripted tutorial. At Start it reads "table" entries from a resource XML into GuidNode
 * objects. Every frame, Update compares the node at GameManager.guidIndex with the current level
 * number and the menu that MenuManager last finished opening; when both match and the node's delay
 * has run out (and, for grouped nodes, the matching monster group is active), openGuid shows the
 * two guide overlays and execCurrentNode reveals the listed controls, starts dialog text or ends
 * the guide. Taps go through touchDialog or the public button handlers, which call nextNode to
 * advance the shared index and clear the recorded level and menu so the next node can fire. While
 * a node waits for input, GameManager.timeStop is set.
 */
using UnityEngine;
using System.Globalization;
using System.Collections;
using System;
using System.Xml;

public class GuidManager : MonoBehaviour
{
    //单例
    public static GuidManager instance;
    /// <summary>
    /// bodyLevelup uses levelup to refresh the LevelupForm labels, and next uses plane to step the
    /// PlaneForm selection.
    /// </summary>
    public GameObject levelup;
    public GameObject plane;
    //指导部件
    public GameObject guid;
    /// <summary>
    /// upGuid is always switched on and off together with guid, and echoSel filters the children of
    /// both the same way.
    /// </summary>
    public GameObject upGuid;
    //对话部件
    public GameObject textLabel;
    /// <summary>
    /// hasDialog shows showDialog plus exactly one of the three dialog objects, chosen by the first
    /// dialog token in the node's objects.
    /// </summary>
    public GameObject showDialog;
    public GameObject dialog1;
    public GameObject dialog2;
    public GameObject dialog3;
    //指导节点
    public ArrayList guidList = new ArrayList();
    //是否开启引导
    public bool noGuid = true;
    //当前节点
    GuidNode currentNode;
    /// <summary>
    /// labelIndex is the index into currentNode.contexts of the line being shown; execCurrentNode
    /// resets it to 0 and touchDialog advances it.
    /// </summary>
    int labelIndex;
    //当前条件菜单
    string currentMenu = null;
    //本关卡编号
    string currentLevel = null;
    //指导用的时间
    float time = 0;

    // Use this for initialization
    void Start()
    {
        // Other scripts reach the guide through instance, so it is null until this Start has run.
        instance = this;
        ReadXml();
    }
    /* 读取配置文件，放到 guidList 中 */
    void ReadXml()
    {
        XmlDocument xml = new XmlDocument();
        // The loaded resource's string form is parsed as XML; if the resource is missing, Load
        // returns null and the ToString call throws.
        xml.LoadXml(Resources.Load("Xml/guid").ToString());

        // Only the first ROOT element is read. Its children's document order becomes guidList
        // order, which is the order guidIndex walks.
        XmlNode rootNode = xml.GetElementsByTagName("ROOT")[0];

        foreach (XmlNode element in rootNode.ChildNodes)
        {
            // Children with any other name are skipped and take no index.
            if (element.Name == "table")
            {
                string group =null;
                // group is optional; when absent the node gets -1, which Update treats as not tied
                // to a monster group.
                if (element.Attributes["group"] !=null) {
                    group = element.Attributes["group"].Value;		 
                }
                // id, parent, time, objects and contexts must all be present, or the missing
                // attribute throws. time is parsed with InvariantCulture, so "1.5" reads as 1.5
                // seconds under any locale.
                GuidNode node = new GuidNode(element.Attributes["id"].Value, element.Attributes["parent"].Value, float.Parse(element.Attributes["time"].Value, CultureInfo.InvariantCulture), element.Attributes["objects"].Value, element.Attributes["contexts"].Value, group != null ? int.Parse(group) : -1);
                guidList.Add(node);
            }
        }
    }
    //  当前执行的引导node下标
    public int getGuidIndex()
    {
        // The index is kept in GameManager rather than here. A negative stored value is read as 0.
        int index = GameManager.getInstance().guidIndex;
        if (index < 0)
        {
            return 0;
        }
        return index;
    }
    GuidNode getFirstNode()
    {
        // Past the last node this returns null, which makes Update do nothing from then on.
        if (getGuidIndex() >= guidList.Count)
        {
            return null;
        }
        GuidNode node = guidList[getGuidIndex()] as GuidNode;
        return node;
    }
    /* 条件判断 */
    void Update()
    {
        // While PrizeScript.prizeRun is set, no node is checked and the delay timer does not
        // advance.
        if (PrizeScript.prizeRun)
        {
            return;
        }
        GuidNode node = getFirstNode();
         
        // A null node means the tutorial list has been exhausted.
        if (node == null)
        {
            return;
        }
        //引导系统介绍完毕，关闭所有引导功能
        if (GameManager.getInstance().currentLevel > GameManager.getInstance().maxLevel)
        {
            // For example, with maxLevel 3 the guide stays silent from level 4 on.
            return;
        }
        //当前节点游戏的关卡数 等于 单例类中保存的数属于第1关等
        if (node.id.Equals(GameManager.getInstance().currentLevel + string.Empty)
            && node.parent.Equals(MenuManager.openMenu))
        {
            // For example, a node with id "1" and parent "Shop" matches on level 1 once
            // MenuManager.openMenu is "Shop". This inner check stops an already-opened node from
            // reopening every frame; nextNode clears both fields so the next node passes it.
            if (node.id != currentLevel || node.parent != currentMenu)
            {
                if (node.group != -1)
                {
                    // time is not reset while a different group is active, so delay already
                    // counted carries over until the group matches.
                    if (node.group == MonsterManager.instance.currentGrop)
                    //如果是特殊怪物组 当前遇到该特殊怪物的时候再开启引导
                    {
                        // time sums frame deltas in seconds; with node.time 2 at 60 fps the node
                        // opens after about 120 frames, and then time restarts at 0.
                        time += Time.deltaTime;
                        if (time >= node.time)
                        {
                            // The level and menu are recorded before openGuid because
                            // execCurrentNode compares the node against them and would close the
                            // overlays if they differed.
                            currentMenu = node.parent;
                            currentLevel = node.id;
                            openGuid();
                            time = 0;
                        }
                    }
                }
                else
                {
                    // Ungrouped nodes count their delay as soon as level and menu match.
                    time += Time.deltaTime;
                    if (time >= node.time)
                    {
                        currentMenu = node.parent;
                        currentLevel = node.id;
                        //当前节点有执行的内容之后，开启该节点
                        openGuid();
                        time = 0;
                    }
                }

            }
        }


    }
    /* 开启引导部件 */
    public void openGuid()
    {
        //开启guid和upGuid模块
        guid.SetActive(true);
        upGuid.SetActive(true);
        // The node is re-read at the current index rather than reusing the one Update found.
        currentNode = guidList[getGuidIndex()] as GuidNode;
        execCurrentNode();
    }

    /// <summary>
    /// Hides every direct child except BlackBg, then activates each child whose name equals any
    /// entry in currentNode.objects. Entries that match no child have no effect.
    /// </summary>
    void echoSel(GameObject guid)
    {
        //先把全部控件隐藏
        foreach (Transform tt in guid.transform)
        {
            if (!tt.name.Equals("BlackBg"))
            {
                tt.gameObject.SetActive(false);
            }
        }
        //根据objects 数组打开所有要显示的控件
        foreach (Transform tt in guid.transform)
        {
            foreach (string id in currentNode.objects)
            {
                if (tt.name.Equals(id))
                {
                    tt.gameObject.SetActive(true);
                }
            }
        }
    }
    /* 执行当前引导 */
    void execCurrentNode()
    {
        // currentNode stays null until openGuid or nextNode first sets it.
        if (currentNode == null)
        {
            return;
        }
        //菜单有变化的时候执行该语句
        if (currentNode.id != currentLevel || currentNode.parent != currentMenu)
        {
            // openGuid is public, so it can be called when the node doesn't match the recorded
            // level and menu; in that case both overlays are closed instead of shown.
            guid.SetActive(false);
            upGuid.SetActive(false);
            return;
        }

        //指向游戏中的控件，让玩家点击
        echoSel(this.guid);
        echoSel(this.upGuid);

        //如果含有对话模式，打开对话框
        if (hasDialog())
        {
            // Dialog nodes start showing contexts[0] and stop game time until touchDialog reaches
            // the last line.
            DialogLabel dl = textLabel.GetComponent<DialogLabel>();
            labelIndex = 0;
            dl.setInputting(true, currentNode.contexts[0]);
            GameManager.getInstance().timeStop = true;
        }
        else if (currentNode.objects[0].Equals("Finish"))
        {//执行到最后一条，执行完毕之后，要关闭当前引导模块
            // A node whose first object is "Finish" resumes time and hides the overlays without
            // calling nextNode. guidIndex stays on it, and because the recorded level and menu
            // already match, Update does not reopen it.
            GameManager.getInstance().timeStop = false;
            guid.SetActive(false);
            upGuid.SetActive(false);

        }
        else {
            // Any other node waits for one of the button handlers below to advance, with time
            // stopped.
            GameManager.getInstance().timeStop = true;
        }
    }
    /* 对话框判断 */
    bool hasDialog()
    {
        // Besides answering, this switches the dialog widgets on every call, so touchDialog
        // reapplies the same layout.
        if (currentNode == null)
        {
            return false;
        }
        //判断是否含有对话框
        foreach (string s in currentNode.objects)
        {
            //老板
            if (s.Equals("dialog"))
            {
                // Token "dialog" shows dialog1, "dialog1" shows dialog2 and "dialog2" shows
                // dialog3. Objects are checked in order, and the first dialog token found wins.
                showDialog.SetActive(true);
                dialog1.SetActive(true);
                dialog2.SetActive(false);
                dialog3.SetActive(false);
                return true;
            }
            //主角
            if (s.Equals("dialog1"))
            {
                showDialog.SetActive(true);
                dialog1.SetActive(false);
                dialog2.SetActive(true);
                dialog3.SetActive(false);
                return true;
            }
            //辅助飞机
            if (s.Equals("dialog2"))
            {
                showDialog.SetActive(true);
                dialog1.SetActive(false);
                dialog2.SetActive(false);
                dialog3.SetActive(true);
                return true;
            }
        }
        // With no dialog token, all dialog widgets are hidden.
        showDialog.SetActive(false);
        dialog1.SetActive(false);
        dialog2.SetActive(false);
        dialog3.SetActive(false);
        return false;
    }
    /* 对话框响应 */
    public void touchDialog()
    {
        // Taps are ignored unless the current node has a dialog token.
        if (hasDialog())
        {
            textLabel.SetActive(true);
            DialogLabel dl = textLabel.GetComponent<DialogLabel>();
            //当前对话框文字滚动中
            if (dl.isInputing)
            {
                // A tap while text is still being typed calls setInputting(false, empty) instead
                // of moving to the next line.
                dl.setInputting(false, string.Empty);
            }
            else if (labelIndex < currentNode.contexts.Length - 1)
            {
                labelIndex++;
                dl.setInputting(true, currentNode.contexts[labelIndex]);
            }
            else
            {
                //文字滚动完成，开启下一个guid
                GameManager.getInstance().timeStop = false;
                nextNode();
            }
        }
    }
    /* 执行下一个节点 */
    void nextNode()
    {
        // On the last node this does nothing, so guidIndex never goes past guidList.Count-1.
        if (getGuidIndex() < guidList.Count - 1)
        {
            GameManager.getInstance().guidIndex++;
            currentNode = guidList[getGuidIndex()] as GuidNode;
            guid.SetActive(false);
            upGuid.SetActive(false);
            // Clearing to empty lets Update open the new node even when its id and parent equal
            // those of the previous node.
            currentLevel = string.Empty;
            currentMenu = string.Empty;
        }

    }
    /* 再次开启游戏按钮关联的本方法 */
    public void startGame()
    {
        // Within the guided levels, the boss preview is removed and the shop opens; nextNode runs
        // either way.
        if (GameManager.getInstance().currentLevel <= GameManager.getInstance().maxLevel)
        {
            Destroy(SectionForm.boss);
            GameManager.getInstance().menuManager.open(MenuConst.MENU_SHOP);
        }
        nextNode();
    }
    /* 再次开启道具 */
    public void useSkill()
    {
        // The skill fires only if the player is neither already in a skill nor dead; the guide
        // advances either way.
        if (!GameManager.getInstance().playerControl.isSkill && !GameManager.getInstance().playerControl.isDead)
            GameManager.getInstance().playerControl.userSkill();
        nextNode();
        GameManager.getInstance().timeStop = false;
    }
    /* 打开强化页面 */
    public void gotoLevelup()
    {
        Destroy(SectionForm.boss);
        GameManager.getInstance().menuManager.open(MenuConst.MENU_LEVELUP);

        nextNode();
    }
    /* 下一架飞机 */
    public void next()
    {
        GameManager.getInstance().timeStop = false;
        plane.GetComponent<PlaneForm>().next();
        nextNode();
    }
    /* 强化主角 */
    public void bodyLevelup()
    {
        // Time resumes first. On success the cost is deducted before the level goes up; otherwise
        // a message dialog appears. The guide advances in every case.
        GameManager.getInstance().timeStop = false;
        if (!GameManager.getInstance().isCsMax())
        {

            if (GameManager.getInstance().money >= GameManager.getInstance().bodyCost())
            {
                GameManager.getInstance().money -= GameManager.getInstance().bodyCost();
                GameManager.getInstance().bodyLevelup();
				levelup.GetComponent<LevelupForm>().refreshLabel();
				Instantiate( Resources.Load( "Prefabs/Effect/SJ" ) , new Vector3( 0 ,0 , 0 ), Quaternion.identity );
            }
            else
            {
                MenuManager.showMsgDialog("星钻不足",null);
            }

        }
        else
        {
            MenuManager.showMsgDialog("已强化满级",null);
        }

        nextNode();
    }
    /// <summary>
    /// Destroys each bullet object; the list itself still holds the destroyed references until a
    /// caller replaces it, as gotoPlane does.
    /// </summary>
    private void freeBullet()
    {
        foreach (GameObject bullet in GameManager.getInstance().bulletList)
        {
            Destroy(bullet);
        }
    }
    /* 返回Section页面 */
    public void back()
    {
        // The static preview objects from the plane and levelup forms are destroyed before
        // leaving, since those forms only rebuild them when they are null or on their own init.
        freeBullet();
        Destroy(PlaneForm.plane);
        Destroy(PlaneForm.selectAnim);
        
        Destroy(LevelupForm.planeLevelup);
        GameManager.getInstance().menuManager.open(MenuConst.MENU_SECTION);
        nextNode();
    }
    /* 打开飞机选取页面 */
    public void gotoPlane()
    {
        freeBullet();
        GameManager.getInstance().bulletList = new ArrayList();
        Destroy(SectionForm.boss);
        GameManager.getInstance().menuManager.open(MenuConst.MENU_PLANE);
        nextNode();
    }
    /* 商店最后关闭 开始游戏 */
    public void shopStart()
    {
        // The save call and the scene name for the loading scene come first. Application.LoadLevel
        // takes effect at the end of the frame, so nextNode still runs.
        GameManager.getInstance().Save(true);
        GameManager.getInstance().loadScence = "level1";
        Application.LoadLevel("loading");

        nextNode();
    }

    /// <summary>
    /// Holds one table entry. objects and contexts are comma-split, so an empty contexts string
    /// gives [""] with length 1. The five-argument constructor leaves group at -1.
    /// </summary>
    public class GuidNode
    {
        public string id;
        public string parent;
        public string[] objects;
        public string[] contexts;
        public float time;
        public int group = -1;
        public GuidNode(string id, string parent, float time, string objects, string contexts)
        {
            this.id = id;
            this.parent = parent;
            this.objects = objects.Split(',');
            this.contexts = contexts.Split(',');
            this.time = time;

        }
        public GuidNode(string id, string parent, float time, string objects, string contexts, int group)
        {
            this.id = id;
            this.parent = parent;
            this.objects = objects.Split(',');
            this.contexts = contexts.Split(',');
            this.time = time;
            this.group = group;

        }

    }

}
