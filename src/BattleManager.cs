/*
 * Drives the battle HUD each frame by polling GameManager: item counts, the soccer value, player
 * and boss health bars, gift cooldown overlays, empty-stock splashes and the upgrade hint
 * animator. Static flags set elsewhere (echoRecord, echoRecordUI, boss) are read in Update to
 * switch to the end-of-level record screens or to show the boss bar. Health bars are fed by
 * setting size and isBlood on Clip components, which then animate toward that size. Button
 * handlers pause, resume, leave the level, use a skill or defence and open purchase dialogs,
 * mostly by calling into GameManager and its playerControl.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleManager : FormInit
{
	public static BattleManager instance;
	public UILabel soccerLabel;
	public UIPanel hpPanel;
	/// <summary>
	/// Cached copies of the live soccer and hp values; Update rewrites labels and bars only when
	/// the live value differs. Both start at 0, so the first frame with a nonzero value refreshes
	/// them.
	/// </summary>
	private float soccer;
	private float hp;
	public Clip clip;
	public GameObject bossPanel;
	public GameObject bossSprite;
	private Clip bossClip;
	private float bossHp;
	/// <summary>
	/// Non-null while a boss is active; BossUpdate shows the boss bar for as long as it is set, and
	/// initRecord clears it.
	/// </summary>
	public static Monster boss;
	public GameObject pausePanel;
	// Use this for initialization
	void Start ()
	{
		// Assigned in Start, so instance stays null until this object's Start has run.
		instance = this;
		clip = hpPanel.GetComponent<Clip> ();
		bossClip = bossPanel.GetComponent<Clip> ();

		// Every cooldown overlay starts hidden; cdPanelUpdate re-enables only those whose key
		// appears in giftUses.
		foreach (Transform child in CDPanel.transform) {
			child.gameObject.SetActive (false);
		}
		MenuManager.openMenu = "Battle";
	}
	
	public GameObject downUI;

	public GameObject CDPanel;
	public UILabel skillLabel;
	public UILabel defLabel;
	
	// Update is called once per frame
	void Update ()
	{
		// Each label shows pack count plus temp count, for example "2+1".
		skillLabel.text = GameManager.getInstance ().getPackItemCount (GameManager.Item.TYPE_SKILL) + "+" + GameManager.getInstance ().getTempItemCount (GameManager.Item.TYPE_SKILL);
		defLabel.text = GameManager.getInstance ().getPackItemCount (GameManager.Item.TYPE_DEF) + "+" + GameManager.getInstance ().getTempItemCount (GameManager.Item.TYPE_DEF);
		
		if (soccer != GameManager.getInstance().soccer) {
			soccerLabel.text = GameManager.getInstance().soccer+"";
			soccer = GameManager.getInstance().soccer;
		}
		if (hp != GameManager.getInstance().playerControl.hp) {
			hp = GameManager.getInstance().playerControl.hp;
			// At full health the bar snaps to MAX_SIZE with isBlood off; otherwise isBlood on
			// makes Clip ease toward the scaled size. Example: MAX_SIZE 200, hp 30 of hpMax 120
			// gives size 50.
			if (GameManager.getInstance().playerControl.hp != GameManager.getInstance().playerControl.hpMax) {
				clip.isBlood = true;
				clip.size = (int)((clip.MAX_SIZE) * hp / (GameManager.getInstance().playerControl.hpMax));
				Debug.Log ("this.hp" + hp);
			} else {
				clip.isBlood = false;
				clip.size = (int)clip.MAX_SIZE;
			}
		}
		cdPanelUpdate ();
		recordPanelupdate ();
		BossUpdate ();
		// Re-applies the freeze on every frame while the pause panel is open.
		if(pausePanel.activeSelf)
    	{
    		Time.timeScale = 0;
    	}
    	ItemWarn();
    	StregthWarn();
	}
	
	private void ItemWarn(){
		// The splash shows only when both the temp and the pack stock of that item are zero, and
		// hides as soon as either has one.
		if(GameManager.getInstance().getTempItemCount(GameManager.Item.TYPE_SKILL) == 0&&
			GameManager.getInstance().getPackItemCount(GameManager.Item.TYPE_SKILL) == 0){
			if(!skillSplash.activeSelf){
				skillSplash.SetActive(true);
			}
		}else{
			if(skillSplash.activeSelf){
				skillSplash.SetActive(false);
			}
		}
		
		if(GameManager.getInstance().getTempItemCount(GameManager.Item.TYPE_DEF) == 0&&
			GameManager.getInstance().getPackItemCount(GameManager.Item.TYPE_DEF) == 0){
			if(!defSplash.activeSelf){
				defSplash.SetActive(true);
			}
		}else{
			if(defSplash.activeSelf){
				defSplash.SetActive(false);
			}
		}
	}
	
	private void StregthWarn(){
		// Sets the animator's "enough" bool to match canStrength, writing only when the value
		// differs.
		if(canStrength()){
			if(!strength.GetBool("enough")){
				strength.SetBool("enough",true);
			}
		}else{
			if(strength.GetBool("enough")){
				strength.SetBool("enough",false);
			}
		}
	}

	private bool canStrength(){
		// True if the body upgrade is not at max and money covers its cost, otherwise if the same
		// holds for the wing upgrade.
		if(!GameManager.getInstance().isCsMax() && GameManager.getInstance().money>=GameManager.getInstance().bodyCost()){
		    return true;
		}else if(!GameManager.getInstance().isWsMax() && GameManager.getInstance().money >= GameManager.getInstance().wingCost()){
			return true;
		}
		return false;
	}
	
	private void BossUpdate(){
		if(boss!=null){
			if(!bossPanel.activeSelf){
				bossPanel.SetActive(true);
				bossSprite.SetActive(true);
			}
			// Same pattern as the player bar: the bar is recomputed only when boss hp changes, and
			// snaps to full when hp equals hpMax.
			if(bossHp != boss.hp){
				bossHp = boss.hp;
				if (boss.hp != boss.hpMax) {
					bossClip.isBlood = true;
					bossClip.size = (int)((bossClip.MAX_SIZE) * boss.hp / (boss.hpMax));
				} else {
					bossClip.isBlood = false;
					bossClip.size = (int)bossClip.MAX_SIZE;
				}
			}
		}else{
			if(bossPanel.activeSelf){
				bossPanel.SetActive(false);
				bossSprite.SetActive(false);
			}
		}
	}
	
	private void recordPanelupdate(){
		// First stage of the level end: the grade is computed, the record view replaces the game
		// panel, the grade goes to the animator as an int and the music switches. Clearing the
		// flag makes this run once per trigger.
		if(echoRecord){
			caulEva();
			upRecord.SetActive(true);
			gamePanel.SetActive(false);
			echoRecord = false;
			evaAnim.GetComponent<Animator>().SetInteger("state",int.Parse(eva));
			MusicChange.instance.changeToMenu();
		}
		// Second stage, run when the other flag is set: opens the record panel and fills it
		// through initRecord.
		if(echoRecordUI){
			recordPanel.SetActive(true);
			initRecord();
			echoRecordUI = false;
		}
	}
	
	private void cdPanelUpdate(){
		// While the player is dead every cooldown overlay is hidden.
		if(GameManager.getInstance().playerControl.isDead){
				foreach (Transform child in CDPanel.transform) {
				child.gameObject.SetActive (false);
			}
		}else{
			Dictionary<string,GiftUse> dic = GameManager.getInstance().giftUses;
			foreach(string key in dic.Keys){
				// Key "S" has no overlay; every other key is expected to name a child of CDPanel
				// holding a "Panel" child with a Clip.
				if(key.Equals("S")){
					continue;
				}
				GiftUse g = dic[key];
				Transform type = CDPanel.transform.FindChild(key);
				type.gameObject.SetActive(true);
				Transform panel = type.transform.FindChild("Panel");
				Clip c = panel.GetComponent<Clip>();
				float time = g.maxTime - g.time;
				float MAX_SIZE = c.MAX_SIZE;
				// Size is MAX_SIZE times (maxTime - time) / maxTime, plus 1. Example: MAX_SIZE
				// 100, maxTime 10, time 7 gives 30 + 1 = 31; at time 0 the size is 101, which
				// reaches MAX_SIZE and hides the overlay.
				c.size = (int)(c.MAX_SIZE * (time / (g.maxTime))) + 1;
				if(c.size >= c.MAX_SIZE){
					type.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void Pause()
	{
		// Pause is ignored while the record panel is open.
		if(!recordPanel.activeSelf){
			Time.timeScale = 0;
			pausePanel.SetActive(true);
		}
	}
	
	public void backToGame()
	{
		Time.timeScale = 1;
		pausePanel.SetActive(false);
	}
	
	
	public void ExitGame()
	{
		Time.timeScale = 1;
		pausePanel.SetActive(false);
		// Time and player control are restored before the loading scene starts with level0 as its
		// target.
		GameManager.getInstance().playerControl.outOfcontrol = false;
		GameManager.getInstance().loadScence = "level0";
		Application.LoadLevel("loading");
	}
	
	public void LoadDef(){
		// Defence loads only when the player is neither out of control nor dead.
		if(!GameManager.getInstance().playerControl.outOfcontrol && !GameManager.getInstance().playerControl.isDead){
			GameManager.getInstance().playerControl.LoadDef();
		}
	}
	
	public void useSkill(){
		if(!GameManager.getInstance().playerControl.isSkill
    		&& !GameManager.getInstance().playerControl.isDead){
			// Temp stock is spent before pack stock; with none of either, the buy-skill dialog
			// opens instead.
			if(GameManager.getInstance().getTempItemCount(GameManager.Item.TYPE_SKILL)>0){
				GameManager.getInstance().playerControl.userSkill ();
				GameManager.getInstance().removeTempItem(GameManager.Item.TYPE_SKILL);
			}else if(GameManager.getInstance().getPackItemCount(GameManager.Item.TYPE_SKILL)>0){
				GameManager.getInstance().playerControl.userSkill ();
				GameManager.getInstance().removePackItem(GameManager.Item.TYPE_SKILL);
			}else{
				GameManager.getInstance().openBskill = true;
			    GameManager.getInstance().playerControl.BuySkillDialog();
			}
		}
	}
	
	public void addBlood(){
		GameManager.getInstance().openBlood = true;
		GameManager.getInstance().playerControl.BuyBloodDialog();
	}
	
	/// <summary>
	/// One-shot flags set by other code and cleared by recordPanelupdate after it acts on them.
	/// </summary>
	public static bool echoRecord;
	
	public static bool echoRecordUI;

	public GameObject recordPanel;
	public GameObject upRecord;
	public UILabel gold;
	public UILabel kill;
	public UILabel soccerl;
	public UILabel evaLabel;
	public GameObject gamePanel;
	public GameObject evaAnim;
	
	public void initRecord(){
		MenuManager.openMenu = "Record";
		strengthObj.SetActive(false);
		gamePanel.SetActive(false);
		boss = null;
		// Soccer and gold count up through LabelAnim with colour tags; clearing boss makes
		// BossUpdate hide the boss bar.
		soccerl.GetComponent<LabelAnim>().startAnim((int)GameManager.getInstance().soccer, 15, "[00ff00]");
		gold.GetComponent<LabelAnim>().startAnim(GameManager.getInstance().gold, 10, "[ffff00]");
		evaLabel.text = eva;
		// Runs after the labels have read the current soccer and gold values.
		GameManager.getInstance().nextLevel();
	}
	
	/// <summary>
	/// Grade as a digit string from "0" to "4"; recordPanelupdate parses it to an int, so it must
	/// stay numeric.
	/// </summary>
	string eva = "0";
	
	private void caulEva(){
		int kill = GameManager.getInstance().kill;
		int count = MonsterManager.count;
		// Grades kills against MonsterManager.count: all gives 4, at least 80% gives 3, 65% gives
		// 2, 50% gives 1. Example: count 20, kill 13 fails 16 but meets 13, giving "2". With count
		// 0, any kill total gives "4".
		if(kill >= count){
			eva = "4";
		}else if(kill >= count*0.8){
			eva = "3";
		}else if(kill >= count*0.65){
			eva = "2";
		}else if(kill >= count*0.5){
			eva = "1";
		}else{
			eva = "0";
		}
	}

	public void gotoLevelup(){
		// Sets timeStop and opens the Levelup menu in battle, and does nothing while a skill is
		// active.
		if(!GameManager.getInstance().playerControl.isSkill){
			GameManager.getInstance().timeStop = true;
			MenuManager.instance.openInBattle("Levelup");
		}
	}

	public override  void init(){
		base.init();
	}

	public UnityEngine.Animator strength;
	public GameObject strengthObj;

	public GameObject skillSplash;
	public GameObject defSplash;
}
