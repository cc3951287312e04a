/*
 * Spawns a level's enemies from an XML table read once in Awake. Each table row becomes a
 * MonsterNode; rows are sorted by group then time and split into a timed list (group 0, due
 * against GameManager.runTime) and per-group lists (due against seconds since that group began).
 * While stopGenMonster has not been called, Update spawns every due node each frame, and the next
 * group starts only when the current group's list is empty and every monster it spawned has been
 * destroyed. A group with a "Boss" id starts a three-second countdown to a warning sound and
 * overlay.
 */
using UnityEngine;
using System.Globalization;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class MonsterManager : MonoBehaviour {

	public static MonsterManager instance;
	public ArrayList monsterList=new ArrayList();
	public ArrayList timeMonsters=new ArrayList();
	/// <summary>
	/// Maps each group number to its nodes in time order; currentGroupMonsters points at the same
	/// ArrayList, so spawning a node also removes it from here.
	/// </summary>
	public Dictionary<int,ArrayList> groupMonsters=new Dictionary<int, ArrayList>();
	/// <summary>
	/// Starts at 1, so ReadXml selects group 1 first; incremented each time a group finishes.
	/// </summary>
	public int currentGrop=1;
	public ArrayList currentGroupMonsters=new ArrayList();

	/// <summary>
	/// Seconds since the current group began, reset to 0 on each group change; group node times are
	/// measured against it.
	/// </summary>
	private float currentGroupTime=0;
	public static int count=0;
	
	/// <summary>
	/// 42 spawn points filled in Awake; MonsterNode.pos indexes into this array, so pos must be 0
	/// to 41.
	/// </summary>
	public static Vector3[] monsterSpawns = new Vector3[42];
	/// <summary>
	/// Seconds counted toward the boss warning; -1 marks that the warning has already fired.
	/// </summary>
	private float warningWait=0;
	public AudioClip warningClip;
	/// <summary>
	/// Monsters spawned from the current group (group != 0); replaced by an empty list on each
	/// group change.
	/// </summary>
	public ArrayList currentMonsterRecords=new ArrayList();
	
	/// <summary>
	/// Spawn indices on the left edge (x = -4.2), whose default path flies right to x = 10;
	/// BORN_RIGHT mirrors this at x = 4.2.
	/// </summary>
	public static int[] BORN_LEFT={3,18,19,20,21,22,23,30,31,32,33,34,35};
	public static int[] BORN_RIGHT={4,24,25,26,27,28,29,36,37,38,39,40,41};

	private bool stop=false;
	
	private bool isBossGroup=false;
	private bool killAll=false;
	private float time=0;
	
	// Use this for initialization
	void Awake () {
		instance = this;
		
		float up = 7.6f;
		float left = 2.2f;
		float center = 0;
		float right = 4.2f;
		
		//0 定点左1
		monsterSpawns[0] = new Vector3(-1 * left, up, 0f);
		//1 定点中1
		monsterSpawns[1] = new Vector3(center, up, 0f);
		//2 定点右1
		monsterSpawns[2] = new Vector3(1 * left, up, 0f);
		//3 定点左2
		monsterSpawns[3] = new Vector3(-1 * right, 3, 0f);
		//4 定点右2
		monsterSpawns[4] = new Vector3(right, 3, 0f);
		//5 定点左3
		monsterSpawns[5] = new Vector3(-2.4f, up, 0f);
		//6 定点左4
		monsterSpawns[6] = new Vector3(-1.2f, up, 0f);
		//7 定点中2
		monsterSpawns[7] = new Vector3(center, up, 0f);
		//8 定点右4
		monsterSpawns[8] = new Vector3(1.2f, up, 0f);
		//9 定点右3
		monsterSpawns[9] = new Vector3(2.4f, up, 0f);
		//10 定点左5
		monsterSpawns[10] = new Vector3(-2.7f, up, 0f);
		//11 定点左6
		monsterSpawns[11] = new Vector3(-1.8f, up, 0f);
		//12 定点左7
		monsterSpawns[12] = new Vector3(-0.9f, up, 0f);
		//13 定点中3
		monsterSpawns[13] = new Vector3(center, up, 0f);
		//14 定点右7
		monsterSpawns[14] = new Vector3(0.9f, up, 0f);
		//15 定点右6
		monsterSpawns[15] = new Vector3(1.8f, up, 0f);
		//16 定点右5
		monsterSpawns[16] = new Vector3(2.7f, up, 0f);
		//17 定点中中
		monsterSpawns[17] = new Vector3(center, 10f, 0f);
		//18 左侧飞入1
		monsterSpawns[18] = new Vector3(-right, 0f, 0);
		//19 左侧飞入2
		monsterSpawns[19] = new Vector3(-right, 1f, 0f);
		//20 左侧飞入3
		monsterSpawns[20] = new Vector3(-1 * right, 2, 0f);
		//21 左侧飞入4
		monsterSpawns[21] = new Vector3(-1 * right, 4, 0f);
		//22 左侧飞入5
		monsterSpawns[22] = new Vector3(-right, 5f, 0f);
		//23 左侧飞入6
		monsterSpawns[23] = new Vector3(-right, 6, 0f);
		//24 右侧飞入1
		monsterSpawns[24] = new Vector3(right, 0, 0f);
		//25 右侧飞入2
		monsterSpawns[25] = new Vector3(right, 1f, 0f);
		//26 右侧飞入3
		monsterSpawns[26] = new Vector3(right, 2, 0f);
		//27 右侧飞入4
		monsterSpawns[27] = new Vector3(right, 4, 0f);
		//28 右侧飞入5
		monsterSpawns[28] = new Vector3(right, 5, 0f);
		//29 右侧飞入6
		monsterSpawns[29] = new Vector3(right, 6, 0f);
		//30 左侧飞入1
		monsterSpawns[30] = new Vector3(-1*right, -1, 0f);
		//31 左侧飞入2
		monsterSpawns[31] = new Vector3(-1*right, -2, 0f);
		//32 左侧飞入3
		monsterSpawns[32] = new Vector3(-1 * right, -3, 0f);
		//33 左侧飞入4
		monsterSpawns[33] = new Vector3(-1*right, -4, 0f);
		//34 左侧飞入5
		monsterSpawns[34] = new Vector3(-1 * right, -5, 0f);
		//35 左侧飞入6
		monsterSpawns[35] = new Vector3(-1 * right, -6, 0f);
		//36 右侧飞入1
		monsterSpawns[36] = new Vector3(right, -1, 0f);
		//37 右侧飞入2
		monsterSpawns[37] = new Vector3(right, -2, 0f);
		//38 右侧飞入3
		monsterSpawns[38] = new Vector3(right, -3, 0f);
		//39 右侧飞入4
		monsterSpawns[39] = new Vector3(right, -4, 0f);
		//40 右侧飞入5
		monsterSpawns[40] = new Vector3(right, -5, 0f);
		//41 右侧飞入6
		monsterSpawns[41] = new Vector3(right, -6, 0f);

		// Must run after monsterSpawns is filled, because the MonsterNode constructor reads
		// monsterSpawns[pos] to build its default target.
		ReadXml();

	}
	
	// Update is called once per frame
	void Update () {
        // stopGenMonster only sets this flag and nothing here clears it, so spawning and the
        // warning stay off from then on.
        if (!stop)
        {
            genGroupMonsters();
            genTimeMonsters();
            warning();
        }
	}
	
	public void stopGenMonster(){
		stop=true;
	}
	
	/// <summary>
	/// Destroyed Unity objects compare equal to null, so this returns true once every recorded
	/// monster is gone, and also for an empty list.
	/// </summary>
	private bool isGroupClean(){
		foreach(GameObject monster in currentMonsterRecords){
			if(null!=monster){
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Sets isBossGroup when any node's first id contains "Boss"; the flag is not cleared here.
	/// </summary>
	private void ensureIsBossGroup(){
		foreach(MonsterNode node in currentGroupMonsters){
			if(node.id[0].Contains("Boss")){
				isBossGroup=true;
			}
		}
	}
	
	private void genGroupMonsters(){
		if(GameManager.getInstance().timeStop){
			return;
		}
		// If the next group number has no entry, currentGroupMonsters stays the emptied list, so
		// the counter advances again on the next frame.
		if(currentGroupMonsters.Count==0 && isGroupClean()){
			currentGroupTime=0;
			currentGrop++;
			if(groupMonsters.ContainsKey(currentGrop)){
				currentGroupMonsters=groupMonsters[currentGrop];
				ensureIsBossGroup();
			}
				
			currentMonsterRecords=new ArrayList();
		}else{
			currentGroupTime+=Time.deltaTime;
			ArrayList temp=new ArrayList();
			for(int i=0;i<currentGroupMonsters.Count;i++){
				MonsterNode node=(MonsterNode)currentGroupMonsters[i];
				// Nodes are in time order, so the loop stops at the first one not yet due; with
				// times 0, 0.5 and 2 and 0.6 s elapsed, the first two spawn.
				if(currentGroupTime>=node.time){
					genMonster(node);
					temp.Add(node);
				}else{
					break;
				}
			}
			// Removal waits until after the loop because removing by index inside it would shift
			// later nodes and skip them.
			foreach(MonsterNode node in temp){
				currentGroupMonsters.Remove(node);
			}
		}
	}
	
	/// <summary>
	/// Timed nodes compare against absolute runTime, and this method does not check timeStop.
	/// </summary>
	private void genTimeMonsters(){
		float time=GameManager.getInstance().runTime;
		ArrayList temp=new ArrayList();
		for(int i=0;i<timeMonsters.Count;i++){
			MonsterNode node=(MonsterNode)timeMonsters[i];
			if(node.time<=time){
				genMonster(node);
				temp.Add(node);
			}else{
				break;
			}
		}
		foreach(MonsterNode node in temp){
			timeMonsters.Remove(node);
		}
	}

	//开始预警
	private void warning(){

		// Runs each frame of a boss group until the countdown fires, holding
		// PlayerControl.stopFire set meanwhile.
		if(isBossGroup && !GameManager.getInstance().timeStop && warningWait!=-1){
             PlayerControl.stopFire = true;
			warningWait+=Time.deltaTime;
			if(warningWait>=3){
                MusicChange.instance.Stop();
				// Setting -1 keeps the condition above from matching again, so the sound and
				// overlay fire once.
				warningWait=-1f;
				audio.PlayOneShot(warningClip);
				Instantiate(Resources.Load(PathConst.PATH_UI+"RISK"), new Vector3(0, 0), Quaternion.identity);
			}
		}
	}
	
	private void genMonster(MonsterNode node){
		
		Vector3 bornPos=monsterSpawns[node.pos];
		
		// The prefab is loaded by the node's first id under the monster prefab folder.
		GameObject monster=Instantiate(Resources.Load(PathConst.PATH_MONSTER+node.id[0]), bornPos, Quaternion.identity) as GameObject;
		Monster m=monster.GetComponent("Monster") as Monster;
		
		int monsterHp=node.hp;
		
		string characterId=GameManager.getInstance().playerControl.id;
		int cLevel=GameManager.getInstance().playerControl.baseCLevel;
		int wLevel=GameManager.getInstance().playerControl.baseWLevel;
		// powerRes is indexed by character id, then character level, then weapon level.
		int power=GameManager.getInstance().powerRes[characterId][cLevel][wLevel];
		int starRank= GameManager.getInstance().levelDescDict[""+GameManager.getInstance().currentLevel].star;
		// HP grows with how far power falls short of the level's star rating: 1 short doubles it,
		// 2 quadruples it, 3 or more multiplies by 6. Example: star 5 and power 3 give a gap of 2,
		// so 100 HP becomes 400; power at or above star leaves HP unchanged.
		if(power<starRank){
			if(starRank-power==1){
				monsterHp*=2;
			}else if(starRank-power==2){
				monsterHp*=4;
			}else if(starRank-power>=3){
				monsterHp*=6;
			}
		}
		
		m.initMonster(node.id[0],monsterHp,node.moveType,node.pos,node.speed,node.targetPos,node.lastPos,node.targetDelay,node.animPlay,node.bulletId,node.bulletDelay,node.bulletTimes,node.reloadDelay,node.dropId,node.dropChance, node.money);
		GameManager.getInstance().monsterList.Add(monster);
		// Only group monsters are recorded, so timed monsters never hold back the next group.
		if(node.group!=0){
			currentMonsterRecords.Add(monster);
		}
	}
	
	private void ReadXml(){
		
		XmlDocument doc=new XmlDocument();
		// Level 3, for example, loads the resource Xml/Monsters/monster3.
		doc.LoadXml(Resources.Load(PathConst.PATH_XML_MONSTER+"monster"+GameManager.getInstance().currentLevel).ToString());
		
		XmlNode root=doc.GetElementsByTagName("ROOT")[0];
		
		foreach(XmlNode node in root.ChildNodes){
			// Only table elements are read; group is optional, and every other attribute must be
			// present or its Value access throws.
			if(node.Name=="table"){
				string group=null;
				if(node.Attributes["group"]!=null){
					group=node.Attributes["group"].Value;
				}
				MonsterNode monsterNode=new MonsterNode(group,
				                      					node.Attributes["id"].Value,
				                      					node.Attributes["time"].Value,
				                      					node.Attributes["pos"].Value,
				                      					node.Attributes["moveType"].Value,
				                      					node.Attributes["targetPos"].Value,
				                      					node.Attributes["animPlay"].Value,
				                      					node.Attributes["targetDelay"].Value,
				                      					node.Attributes["bulletId"].Value,
				                      					node.Attributes["bulletDelay"].Value,
				                      					node.Attributes["bulletTimes"].Value,
				                      					node.Attributes["hp"].Value,
				                      					node.Attributes["speed"].Value,
				                      					node.Attributes["reloadDelay"].Value,
				                      					node.Attributes["dropId"].Value,
				                      					node.Attributes["dropChance"].Value, 
                                                        node.Attributes["money"].Value
				                                        );
				monsterList.Add(monsterNode);
			}
		}
		
		// Sorting by group then time is what lets both spawn loops stop at the first node that is
		// not yet due.
		IComparer c=new myCompare();
		monsterList.Sort(c);
		
		count=monsterList.Count;
		foreach(MonsterNode node in monsterList){

			if(node.group==0){
				timeMonsters.Add(node);
			}else if(groupMonsters.ContainsKey(node.group)){
				ArrayList arr=groupMonsters[node.group];
				arr.Add(node);
			}else{
				ArrayList arr=new ArrayList();
				arr.Add(node);
				groupMonsters.Add(node.group,arr);
			}
			
		}
        // The file must define group 1, or this dictionary lookup throws KeyNotFoundException.
        currentGroupMonsters = groupMonsters[currentGrop];
	}
	
	
	/// <summary>
	/// One parsed table row; optional fields use the literal text "null" for absent, and list
	/// fields are comma-separated.
	/// </summary>
	public class MonsterNode{
		public int group;
		public string[] id;
		public float time;
		public int pos;
		public int moveType;
		public Vector3 targetPos;
		public Vector3 lastPos;
		public bool animPlay;
		public float targetDelay;
		public string[] bulletId;
		public string[] bulletDelay;
		public string[] bulletTimes;
		public int hp;
		public float speed;
		public float[] reloadDelay;
		public string[] dropId;
		public float[] dropChance;
		public int money;
		public MonsterNode(string group,string id,string time,string pos,string moveType,string targetPos,string animPlay,string targetDelay,string bulletId,string bulletDelay,string bulletTimes,string hp,string speed,string reloadDelay,string dropId,string dropChance,string money){

			// A missing group attribute arrives as null and becomes 0, which puts the node in the
			// timed list.
			this.group=group!=null?int.Parse(group):0;
			this.id=id.Split(',');
			this.time=float.Parse(time, CultureInfo.InvariantCulture);
			this.pos = int.Parse(pos);
			this.moveType=int.Parse(moveType);
			
			Vector3 localPos=monsterSpawns[this.pos];
			Vector3 defaultTarget;
			
			// Side-edge spawns default to flying horizontally to x = ±10 at their own y; all
			// others fall to y = -10. Example: pos 20 at (-4.2, 2) defaults to (10, 2).
			if(Monster.inArray(this.pos,BORN_LEFT)){
				defaultTarget=new Vector3(10, localPos.y, 0);
			}else if(Monster.inArray(this.pos,BORN_RIGHT)){
				defaultTarget=new Vector3(-10, localPos.y, 0);
			}else{
				defaultTarget=new Vector3(localPos.x, -10, 0);
			}
			
			// With an explicit targetPos the default exit becomes lastPos; without one, both
			// fields are the default exit.
			if(!targetPos.Equals("null")){
				string[] pos2=targetPos.Split(',');
				this.targetPos=new Vector3(float.Parse(pos2[0], CultureInfo.InvariantCulture), float.Parse(pos2[1], CultureInfo.InvariantCulture), 0);
				this.lastPos=defaultTarget;
			}else{
				this.targetPos=defaultTarget;
				this.lastPos=this.targetPos;
			}
			this.animPlay=bool.Parse(animPlay);
			if(!targetDelay.Equals("null")){
				this.targetDelay=float.Parse(targetDelay, CultureInfo.InvariantCulture);
			}else{
				this.targetDelay=0;
			}
			if(!bulletId.Equals("null")){
				this.bulletId=bulletId.Split(',');
			}else{
				this.bulletId=null;
			}
			
			
			if(!bulletTimes.Equals("null")){
				this.bulletTimes=bulletTimes.Split(',');
			}else{
				this.bulletTimes=null;
			}
			
			if(!bulletDelay.Equals("null")){
				this.bulletDelay=bulletDelay.Split(',');
			}else{
				this.bulletDelay=null;
			}
			if(!dropId.Equals("null")){
				this.dropId=dropId.Split(',');
			}else{
				this.dropId=null;
			}
			
			if(!dropChance.Equals("null")){
				string[] arr=dropChance.Split(',');
				this.dropChance=new float[arr.Length];
				for(int i=0;i<arr.Length;i++){
					this.dropChance[i]=float.Parse(arr[i], CultureInfo.InvariantCulture);
				}
			}else{
				this.dropChance=null;
			}

			
			if(!reloadDelay.Equals("null")){
				string[] arr=reloadDelay.Split(',');
				this.reloadDelay=new float[arr.Length];
				for(int i=0;i<arr.Length;i++){
					this.reloadDelay[i]=float.Parse(arr[i], CultureInfo.InvariantCulture);
				}
			}else{
				this.reloadDelay=null;
			}

			this.hp=int.Parse(hp);
			this.speed=float.Parse(speed, CultureInfo.InvariantCulture);
			this.money=int.Parse(money);
		}
	}
	
	/// <summary>
	/// Orders nodes by group ascending, then by time ascending.
	/// </summary>
	public class myCompare:IComparer{
		//<remarks>
		//返回值：一个有符号整数，指示x 与y 等值关系如下：
		//小于0 x小于y
		//等于0 x等于y
		//大于0 x大于y
		//</remarks>
		int IComparer.Compare(object x,object y)
		{
			MonsterNode a=x as MonsterNode;
			MonsterNode b=y as MonsterNode;
			if(a.group!=b.group){
				return a.group-b.group;
			}else{
				// The time gap is scaled to milliseconds and truncated, so nodes under 1 ms apart
				// compare equal; 1.5 against 1.2 returns 300.
				return (int)((a.time-b.time)*1000);
			}
		}
	}
	
}
