/*
 * Result screen: init copies the score, gold and kill totals from GameManager into their labels,
 * then spawns the rating prefab named by eva at (0, 1, -20). Start calls init.
 */
using UnityEngine;

public class RecordManager : FormInit
{
    public UILabel goldLabel;
    public UILabel killLabel;
    public UILabel soccerLabel;
    private string eva = "sss";
	// Use this for initialization
    public override void init()
    {
        soccerLabel.text = GameManager.getInstance().soccer + "";
        goldLabel.text = GameManager.getInstance().gold + "";
        killLabel.text = GameManager.getInstance().kill + "";

        //获取评价
        GameObject o = Instantiate(Resources.Load("Prefabs/Eva/" + eva), new Vector3(0, 1, -20), Quaternion.identity) as GameObject;
    }
	void Start ()
	{
        init();
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
