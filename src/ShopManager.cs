/*
 * Shop menu that sells the entries of GameManager.shopDict. init fills the cost, name-with-count
 * and description labels of each item slot, and spawns an icon prefab at the matching tagged
 * anchor, recording every icon in a static list. A purchase charges money and refreshes the
 * counts. When money is short, it hides one icon and box and offers a recharge dialog whose
 * handlers show them again. Leaving through back or gotoRechange destroys the listed icons and
 * resets the list.
 */
using System.Collections;
using UnityEngine;

public class ShopManager : FormInit
{

    public GameObject[] objects;
    /// <summary>
    /// Static so destroyList can clear icons without an instance; each init appends to it, and only
    /// back, destroyList and gotoRechange empty it.
    /// </summary>
    public static ArrayList list = new ArrayList();
    public GameObject itemBox2;
    /// <summary>
    /// Ends up holding the last icon spawned by init, which is the one hidden while the dialog is
    /// shown.
    /// </summary>
    private GameObject item2;
    public override void init()
    {
        // The last entry of objects is never filled; with four objects, slots 0 to 2 use shopDict
        // entries 0 to 2, matching buyItem0 to buyItem2.
        for (int i = 0; i < (objects.Length - 1); i++)
        {
            GameObject o = objects[i];

            GameManager.Shop shop = GameManager.getInstance().shopDict[i] as GameManager.Shop;
            Transform t = o.transform.FindChild("costLabel");
            t.gameObject.GetComponent<UILabel>().text = shop.cost + "";

            t = o.transform.FindChild("nameLabel");
            t.gameObject.GetComponent<UILabel>().text = shop.name + "X" + GameManager.getInstance().getItemCount(shop.type);

            t = o.transform.FindChild("descLabel");
            t.gameObject.GetComponent<UILabel>().text = shop.desc + "";

            // Anchors are found by tags numbered from 1, so slot 0 uses ItemAnim1.
            o = GameObject.FindGameObjectWithTag("ItemAnim" + (i + 1));
            GameObject g = Instantiate(Resources.Load("Prefabs/Icon/" + shop.prefab), o.transform.position, Quaternion.identity) as GameObject;
            item2 = g;
            list.Add(g);
        }

    }

    /// <summary>
    /// Only the name labels are rewritten, since they carry the item count.
    /// </summary>
    void refreshCount()
    {
        for (int i = 0; i < (objects.Length - 1) ; i++)
        {
            GameObject o = objects[i];

            GameManager.Shop shop = GameManager.getInstance().shopDict[i] as GameManager.Shop;

            Transform t = o.transform.FindChild("nameLabel");
            t.gameObject.GetComponent<UILabel>().text = shop.name + "X" + GameManager.getInstance().getItemCount(shop.type);
            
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

    public static void destroyList()
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy((GameObject)list[i]);
        }
        list = new ArrayList();
    }

    public void back()
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy((GameObject)list[i]);
        }
        GameManager.getInstance().menuManager.open("Sections");
        // The list is replaced after the menu switch, and the destroyed entries are dropped with
        // the old list.
        list = new ArrayList();
    }

    public void buyItem0()
    {
        buyItem(0);
    }

    public void buyItem1()
    {
        buyItem(1);
    }

    public void buyItem2()
    {
        buyItem(2);
    }

    private void buyItem(int i)
    {
        GameManager.Shop shop = GameManager.getInstance().shopDict[i] as GameManager.Shop;
        // A purchase needs money at least equal to the cost, so 100 money is enough for a 100-cost
        // item.
        if (GameManager.getInstance().money >= shop.cost)
        {
            GameManager.getInstance().addPackItem(shop.type);
            refreshCount();
            GameManager.getInstance().costMoney(shop.cost);
        }
        else
        {
            item2.SetActive(false);
            itemBox2.SetActive(false);
            
            Dialog.EnsureDelegate ed = new Dialog.EnsureDelegate(gotoFuckRecharge);
            Dialog.CancelDelegate cd = new Dialog.CancelDelegate(ok);
            MenuManager.showEnsureDialog(false, RechargeManager.getFuckPayString(), ed, cd);
        }
    }

    public void gotoFuckRecharge()
    {
        item2.SetActive(true);
        itemBox2.SetActive(true);
        RechargeManager.fuckRecharge();
    }

    /// <summary>
    /// Clears the shop icons and the static previews from the level, level-up and plane menus
    /// before opening Recharge.
    /// </summary>
    public void gotoRechange()
    {
        destroyList();
        item2.SetActive(true);
        itemBox2.SetActive(true);
        Destroy(SectionForm.boss);
        Destroy(LevelupForm.planeLevelup);
        Destroy(PlaneForm.plane);
        Destroy(PlaneForm.selectAnim);
        GameManager.getInstance().menuManager.open("Recharge");
    }

    void ok()
    {
        item2.SetActive(true);
        itemBox2.SetActive(true);
    }

    public void startGame()
    {

        GameManager.getInstance().Save(true);
        GameManager.getInstance().loadScence = "level1";
        // Saves and records level1 in loadScence, then loads the loading scene.
        Application.LoadLevel("loading");
    }
}
