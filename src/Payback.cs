/*
 * Handles string messages about payments: PayInfo rebuilds RechargeManager.payList, Pause and
 * Cancel stop and resume game time, and Callback maps a paid code to a reward index that
 * rechargeResult applies.
 */
using UnityEngine;
using System.Collections;

public class Payback : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PayInfo(string msg){
		RechargeManager.payList=new ArrayList();
        Debug.Log(msg);
		// Records are split on | and each needs at least six comma fields, so
		// "a,b,c,d,e,f|g,h,i,j,k,l" yields two PayInfos; a shorter record throws.
		string[] result=msg.Split('|');
		Debug.Log(result.Length);
		for(int i=0;i<result.Length;i++){
			string [] r=result[i].Split(',');
			Debug.Log(result[i]);
			RechargeManager.PayInfos pi=new RechargeManager.PayInfos(r[0],r[1],r[2],r[3],r[4],r[5]);
			RechargeManager.payList.Add(pi);
		}
	}
	
	void Cancel(string msg){
		CameraManager.isQuit=false;
		Time.timeScale=1;
		PlayerControl.showRecharge=false;
	}
	
	void Pause(string msg){
		Time.timeScale=0;
	}
	
	void Callback(string msg){
		Debug.Log(msg);
		string websiteId=msg;
		// The pay info's func field holds the reward index as text.
		int index=int.Parse(RechargeManager.getPayInfoByCode(websiteId).func);
        Debug.Log("index" + index);
		rechargeResult(index);
	}
	
	public static void backDialog(){
		if(GameManager.getInstance().openBskill){
			GameManager.getInstance().playerControl.BuySkillDialog();
			return;
		}else if(GameManager.getInstance().openBlood){
			GameManager.getInstance().playerControl.BuyBloodDialog();
			return;
		}else if(GameManager.getInstance().openBprotect){
			GameManager.getInstance().playerControl.BuyDefDialog();
			return;
		}
	}
	
	public static void rechargeResult(int index){
		// Indexes up to 100 add the matching pay info's money, 101 revives the player, and 102
		// starts the timed event with 1000 money and character 2 if not yet owned.
		if(index<=100){
            Debug.Log("index1" + RechargeManager.getInfo(index));
            Debug.Log("index2" + RechargeManager.getInfo(index).money);
			GameManager.getInstance().money+=(int)(RechargeManager.getInfo(index).money);
            Debug.Log("index3" + GameManager.getInstance().money);
			GameManager.getInstance().Save(false);
			// Reopens whichever purchase dialog is flagged open, checked in the order skill,
			// blood, protect.
			backDialog();
		}else if(index==101){
			//直接复活
			GameManager.getInstance().playerControl.GenRise();
		}else if(index==102){
			//限时活动
			GameManager.getInstance().active=1;
			GameManager.getInstance().money+=1000;
			if(!GameManager.getInstance().characters.ContainsKey("2")){
				GameManager.getInstance().addCharacter("2");
			}
			
			GameManager.getInstance().Save(false);
			
			SectionForm.instance.hideActive();
			SectionForm.instance.setCurrentLevelInfo();
			Time.timeScale=1;
		}
	}
}
