/*
 * Ship selection screen. init lists the characterRes keys in dictionary enumeration order and
 * finds the selected ship's index, and initSelect rebuilds the preview: it destroys and recreates
 * the static plane and selectAnim, then fills the description, level labels, stars and a button
 * label reading equipped, select or a price. next and previous cycle the index with wraparound.
 * buy equips an owned ship, or buys one if money covers its price, and otherwise opens the
 * recharge dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaneForm : FormInit {

	bool isLabel=false;
	public UnityEngine.GameObject animLabel=null;
	public UnityEngine.GameObject descLabel=null;
	public UnityEngine.GameObject buttonLabel=null;
	public UILabel CLabel;
	public UILabel WLabel;
	public static bool scaleFinished=false;
	/// <summary>
	/// ids holds the ship ids in the order selectIndex walks.
	/// </summary>
	ArrayList ids = new ArrayList();
	int num=0;
	int selectIndex = 0;
	public static GameObject plane;

	public static GameObject selectAnim;
	public static bool animFinished = false;
	public Stars stars;
	void Start () {
		
	}
	public override void init(){
		GameManager.getInstance().timeStop=false;
		animLabel.SetActive(false);
		Dictionary<string,GameManager.Character> chas = GameManager.getInstance().characterRes;
		ids = new ArrayList();
		// If selectPlayerId is not among the keys, selectIndex keeps its previous value, 0 on
		// first use.
		int i = 0;
		foreach(string key in chas.Keys){
			ids.Add(key);
			if(key.Equals(GameManager.getInstance().selectPlayerId)){
				selectIndex = i;
			}
			i++;
		}
		initSelect();
	}
	void initSelect(){
		Destroy(plane);
		Destroy(selectAnim);
		string id = (string)ids[selectIndex];
		GameManager.Character cha = GameManager.getInstance().characterRes[id];
		descLabel.GetComponent<UILabel>().text=cha.desc;
		plane = Instantiate(Resources.Load( "Prefabs/Character/player"+id) , new Vector3(1.6f ,2.8f ,0) , Quaternion.identity) as GameObject;
		int clevel;
		int wlevel;
		// An owned ship shows its saved levels. An unowned one is previewed, and its stars
		// computed, at the max levels, while its labels read Lv.1.
		if(GameManager.getInstance().characters.ContainsKey(id)){
			GameManager.PlayerSave ps =GameManager.getInstance().characters[id];
			clevel = ps.cStgLevel;
			wlevel = ps.wStgLevel;
			CLabel.text="Lv."+clevel;
			WLabel.text="Lv."+wlevel;
		}else{
			clevel = GameManager.getInstance().getCsMaxLevel(id);
			wlevel = GameManager.getInstance().getWsMaxLevel(id);
			CLabel.text="Lv."+1;
			WLabel.text="Lv."+1;
		}
		
		LevelupForm.makePlane(id,plane,clevel,wlevel);
		int p = GameManager.getInstance().powerRes[id][clevel][wlevel];
		
		stars.init(p, p);
		refreshButtonText(id);
		// The selection animation prefab path is built from the id followed by "hao".
		selectAnim= Instantiate( Resources.Load( "Prefabs/UI/"+id+"hao") ,new Vector3( 0 ,0 ,0 ), Quaternion.identity ) as GameObject;
	}
	private void refreshButtonText(string selectId){
		string buttonText;
		if(GameManager.getInstance().characters.ContainsKey(selectId)){
			if(selectId.Equals(GameManager.getInstance().selectPlayerId)){
				buttonText="已装备";
			}else{
				buttonText="选择";
			}
		}else{
			GameManager.Character cha = GameManager.getInstance().characterRes[selectId];
			buttonText ="花费"+cha.price+"";
		}
		buttonLabel.GetComponent<UILabel>().text = buttonText;
	}
	public void next(){
		// With 3 ids, next from 2 gives 0 and previous from 0 gives (0-1+3)%3 = 2.
		selectIndex=(selectIndex+1)%ids.Count;
		initSelect();
	}
	public void previous(){
		selectIndex = (selectIndex-1+ids.Count)%ids.Count;
		initSelect();
	}

	public void log(){
	}
	public void buy(){
		string id = (string)ids[selectIndex];
		// An owned ship is equipped only if it isn't already selected; an unowned one goes down
		// the purchase path.
		if(GameManager.getInstance().characters.ContainsKey(id)){
			//在选择
			if( !id.Equals(GameManager.getInstance().selectPlayerId ) ){
					GameManager.getInstance().selectPlayerId=id;
					Instantiate( Resources.Load( "Prefabs/Effect/ZB" ) , new Vector3( 0 , 0 , -20 ), Quaternion.identity );
			}
		}else{
				//购买
				GameManager.Character cha= GameManager.getInstance().characterRes[id];
				if(GameManager.getInstance().money>=cha.price){
					GameManager.getInstance().addCharacter(id);
					GameManager.getInstance().costMoney(cha.price);
					GameManager.getInstance().selectPlayerId = id;
					// initSelect is called again after buying so the preview and stars switch from
					// max levels to the new save.
					initSelect();
					Instantiate( Resources.Load( "Prefabs/Effect/BUY" ) , new Vector3( 0 ,0 , -20 ), Quaternion.identity );
				}else{
					Dialog.EnsureDelegate ensureDelegate = new Dialog.EnsureDelegate(RechargeManager.fuckRecharge);
					Dialog.CancelDelegate cancelDelegate = new Dialog.CancelDelegate(doNull);
					MenuManager.showEnsureDialog( false , RechargeManager.getFuckPayString() ,ensureDelegate , cancelDelegate );	
				}
		}
		// The button text is refreshed on every path, including a failed purchase.
		refreshButtonText(id);
	}
	public void gotoRechange(){
		Destroy(selectAnim);
		Destroy(plane);
		GameManager.getInstance().menuManager.open(MenuConst.MENU_PAY);
	}
	private void doNull(){
	}
	/// <summary>
	/// The static preview objects are destroyed before leaving because they live outside the form
	/// and would otherwise stay in the scene.
	/// </summary>
	public void back()
	{
		Destroy(selectAnim);	
		Destroy(plane);
		GameManager.getInstance().menuManager.open(MenuConst.MENU_SECTION);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
