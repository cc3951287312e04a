/*
 * Holds the game's configuration tables and the player's progress in one lazily created shared
 * object. The constructor parses XML text assets from Resources into lookup dictionaries, then
 * calls Load to copy persisted values from GameDataManager.gameData into fields. Save does the
 * reverse, flattening item counts and character upgrade levels into semicolon-separated strings
 * before calling GameDataManager.Save. Most getters and level-up methods index the dictionaries by
 * the selected character id and an upgrade level, so a missing table row or save entry makes them
 * throw. Update accumulates run time unless time is frozen.
 */
using UnityEngine;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Xml;


public class GameManager {

	/// <summary>
	/// Assigned by getInstance on its first call. Update reads its flags through this field rather
	/// than through this.
	/// </summary>
	public static GameManager instance;

	/// <summary>
	/// Per-character save record holding the two upgrade levels that key into cStrengRes and
	/// wStrengRes for that character. Load caps both at 5 when reading.
	/// </summary>
	public class PlayerSave {
		public int cStgLevel;
		public int wStgLevel;
		public PlayerSave(int cStgLevel, int wStgLevel) {
			this.cStgLevel = cStgLevel;
			this.wStgLevel = wStgLevel;
		}
	}
	/// <summary>
	/// One row of Xml/cstrengthen, stored in cStrengRes under its id and then its level. bodyCost,
	/// bodyLevelup and isCsMax reach it through the selected character's cStgLevel.
	/// </summary>
	public class CStrengthen {
		public string id;
		public int level;
		public int cost;
		public int hp;
		public string bulletId;
		public float bulletDelay;
		public float bulletTimes;
		public float rate;
		/// <summary>
		/// All numeric arguments are parsed with int.Parse and float.Parse, which throw on empty or
		/// malformed attribute text; decimals are read with a dot whatever the device's culture.
		/// </summary>
		public CStrengthen(string id, string level, string cost, string hp, string bulletId, string bulletDelay, string bulletTimes, string rate) {
			this.id = id;
			this.level = int.Parse(level);
			this.cost = int.Parse (cost);
			this.hp = int.Parse (hp);
			this.bulletId = bulletId;
			this.rate = float.Parse(rate, CultureInfo.InvariantCulture);
			this.bulletDelay = float.Parse(bulletDelay, CultureInfo.InvariantCulture);
			this.bulletTimes = float.Parse(bulletTimes, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// One row of Xml/superbullet, keyed by id in superBullets. Unlike the strengthen rows, it has
	/// no level or cost.
	/// </summary>
	public class SuperBullet {
		public string id;
		public string bulletId;
		public float rate;
		public float bulletDelay;
		public float bulletTimes;
		public SuperBullet(string id, string bulletId, string bulletDelay, string bulletTimes, string rate) {
			this.id = id;
			this.bulletId = bulletId;
			this.rate = float.Parse(rate, CultureInfo.InvariantCulture);
			this.bulletDelay = float.Parse(bulletDelay, CultureInfo.InvariantCulture);
			this.bulletTimes = float.Parse(bulletTimes, CultureInfo.InvariantCulture);
		}
	}
	/// <summary>
	/// One row of Xml/wstrengthen, grouped by id and level like CStrengthen but without hp, with
	/// the same parsing rules. wingCost and wingmanLevelup reach it through wStgLevel.
	/// </summary>
	public class WStrengthen {
		public string id;
		public int level;
		public int cost;
		public string bulletId;
		public float rate;
		public float bulletDelay;
		public float bulletTimes;
		public WStrengthen(string id, string level, string cost, string bulletId, string bulletDelay, string bulletTimes, string rate) {
			this.id = id;
			this.level = int.Parse(level);
			this.cost = int.Parse (cost);
			this.bulletId = bulletId;
			this.rate = float.Parse(rate, CultureInfo.InvariantCulture);
			this.bulletDelay = float.Parse(bulletDelay, CultureInfo.InvariantCulture);
			this.bulletTimes = float.Parse(bulletTimes, CultureInfo.InvariantCulture);
		}
	}
	/// <summary>
	/// One row of Xml/item, keyed by its id text in itemRes. type holds one of the TYPE_ constants,
	/// which the getItem methods filter on and Gift uses to pick its scaling.
	/// </summary>
	public class Item {
		public const int TYPE_SOCCER = 0;
		public const int TYPE_LEVEL = 1;
		public const int TYPE_DEF = 2;
		public const int TYPE_MAGIC = 3;
		public const int TYPE_SKILL = 4;
		public const int TYPE_SUPERBULLET = 5;

		public string id;
		public string prefab;
		public int type;
		public float time;
		public float value;
		public Item(string id, string prefab, string type, string time, string value) {
			this.id = id;
			this.prefab = prefab;
			this.type = int.Parse(type);
			this.time = float.Parse(time, CultureInfo.InvariantCulture);
			this.value = float.Parse (value, CultureInfo.InvariantCulture);
		}
	}
	/// <summary>
	/// One row of Xml/character, keyed by id in characterRes. The same id text selects the player
	/// prefab, the save entry in characters and the strengthen tables.
	/// </summary>
	public class Character {
		public string id;
		public string name;
		public string desc;
		public string gender;
		public string skillId;
		public int priceType;
		public int price;
		public Character (string id, string name, string desc, string gender, string skillId, string priceType, string price) {
			this.id = id;
			this.name = name;
			this.desc = desc;
			this.gender = gender;
			this.skillId = skillId;
			this.priceType = int.Parse(priceType);
			this.price = int.Parse (price);
		}
	}
	/// <summary>
	/// Bullet pattern row from Xml/bullets. Each list attribute is a comma-separated string parsed
	/// into its own array, and each array is sized from its own list, so the array lengths can
	/// differ.
	/// </summary>
	public class BulletNode {
		public int id;
		public string[] bullets;
		public float[] rotations;
		public float[] speeds;
		public int[] curves;
		public float[] angles;
		public float[] damage;
		public float[] range;
		
		public int[] off;
		
		/// <summary>
		/// The literal text "null" marks an absent list. off, angles and damage then become
		/// zero-filled arrays as long as bullets, while range becomes a single 0. For example, res
		/// "a,b,c" with angle "null" gives angles {0,0,0}. rotations, speeds and curves have no
		/// such case, so "null" there makes the parse throw.
		/// </summary>
		public BulletNode(string id, string bullets, string rotations, string speeds, string curves, string angles, string range, string damage, string off) {
			this.id = int.Parse (id);
			this.bullets = bullets.Split (',');
			// off is the only argument that can also be C# null, because loadBulletsData passes
			// null when the offpos attribute is absent.
			if (off == null || off.Equals("null")) {
				this.off = new int[this.bullets.Length];
			} else {
				string[] split = off.Split (',');
				this.off = new int[split.Length];
				for (int i = 0; i < split.Length; ++i) {
					this.off[i] = int.Parse (split[i]);
				}
			}
			
			string[] split1 = rotations.Split (',');
			this.rotations = new float[split1.Length];
			for (int i = 0; i < split1.Length; ++i) {
				this.rotations [i] = float.Parse (split1 [i], CultureInfo.InvariantCulture);
			}
			string[] split2 = speeds.Split (',');
			this.speeds = new float[split2.Length];
			for (int i = 0; i < split2.Length; ++i) {
				this.speeds [i] = float.Parse (split2 [i], CultureInfo.InvariantCulture);
			}
			string[] split3 = curves.Split (',');
			this.curves = new int[split3.Length];
			for (int i = 0; i < split3.Length; ++i) {
				this.curves [i] = int.Parse (split3 [i]);
			}
			if (angles.Equals ("null")) {
				this.angles = new float[this.bullets.Length];
			} else {
				string[] split4 = angles.Split (',');
				this.angles = new float[split4.Length];
				for (int i = 0; i < split4.Length; ++i) {
					this.angles [i] = float.Parse (split4 [i], CultureInfo.InvariantCulture);
				}
			}
			if (range.Equals("null")) {
				this.range = new float[1];
			} else {
				string[] split4 = range.Split (',');
				this.range = new float[split4.Length];
				for (int i = 0; i < split4.Length; ++i) {
					this.range [i] = float.Parse (split4 [i], CultureInfo.InvariantCulture);
				}
			}
			if (damage.Equals ("null")) {
				this.damage = new float[this.bullets.Length];
			} else {
				string[] split5 = damage.Split (',');
				this.damage = new float[split5.Length];
				for (int i = 0; i < split5.Length; ++i) {
					this.damage [i] = float.Parse (split5 [i], CultureInfo.InvariantCulture);
				}
			}
		}
		
	}
	/// <summary>
	/// One row of Xml/leveldesc, keyed in levelDescDict by the level attribute kept as a string.
	/// </summary>
	public class LevelDesc {
		public string level;
		public string bossPrefab;
		public string desc;
		public int hp;
		public int atk;
		public int star;
		
		public LevelDesc (string level, string bossPrefab, string desc, string hp, string atk, string star) {
			this.level = level;
			this.bossPrefab = bossPrefab;
			this.desc = desc;
			this.hp = int.Parse (hp);
			this.atk = int.Parse (atk);
			this.star = int.Parse (star);
		}
		
	}
	/// <summary>
	/// One row of Xml/shop. Rows are kept in shopDict in file order with no key, so repeated rows
	/// all stay.
	/// </summary>
	public class Shop {
		public int type;
		public string prefab;
		public string name;
		public string desc;
		public int cost;
		public Shop (string type, string prefab, string name, string desc, string cost) {
			this.type = int.Parse (type);
			this.prefab = prefab;
			this.name = name;
			this.desc = desc;
			this.cost = int.Parse (cost);
		}
	}
	
	/// <summary>
	/// Tables filled once by the loaders called from the constructor, keyed by attribute text.
	/// </summary>
	public Dictionary<string, BulletNode> bulletRes = new Dictionary<string, BulletNode>();
	public Dictionary<string, Character> characterRes = new Dictionary<string, Character>();
	public Dictionary<string, Item> itemRes = new Dictionary<string, Item>();
	/// <summary>
	/// These tables have two levels: character id, then upgrade level. The max-level methods read
	/// the row at key Count, which works only when levels are numbered 1..Count. For example,
	/// levels 1,2,3 give Count 3, and row 3 holds the maximum.
	/// </summary>
	public Dictionary<string, Dictionary<int, CStrengthen>> cStrengRes = new Dictionary<string, Dictionary<int, CStrengthen>>();
	public Dictionary<string, Dictionary<int, WStrengthen>> wStrengRes = new Dictionary<string, Dictionary<int, WStrengthen>>();
	/// <summary>
	/// Keyed by character id, then clevel, then wlevel, and yields the power value. A repeated
	/// triple keeps the last row's value.
	/// </summary>
	public Dictionary<string, Dictionary<int, Dictionary<int ,int>>> powerRes = new Dictionary<string, Dictionary<int, Dictionary<int, int>>>();
	public Dictionary<string, SuperBullet> superBullets = new Dictionary<string, SuperBullet>();
	public Dictionary<string, LevelDesc> levelDescDict = new Dictionary<string, LevelDesc>();
	public ArrayList shopDict = new ArrayList();

	/// <summary>
	/// The constructor calls Load, which overwrites currentLevel, maxLevel, money and
	/// selectPlayerId with saved values, so these initial values do not outlast construction.
	/// </summary>
	public int currentLevel = 1;
	public int maxLevel = 1;
	/// <summary>
	/// Ceiling that nextLevel will not unlock beyond. It is not saved.
	/// </summary>
	public int initMaxLevel = 6;
	/// <summary>
	/// Per-run counters zeroed by init.
	/// </summary>
	public float soccer;
	public int kill;
	public int gold;
	public float runTime;
	
	public string selectPlayerId = "1";
	
	/// <summary>
	/// Counts per item id in two separate stores, each saved and restored as "id,count;" entries.
	/// </summary>
	public Dictionary<int, int> packItemCounts = new Dictionary<int, int>();
	public Dictionary<int, int> tempItemCounts = new Dictionary<int, int>();
	
	/// <summary>
	/// Save entries per character id, persisted as "id,cStgLevel,wStgLevel;" entries.
	/// </summary>
	public Dictionary<string, PlayerSave> characters = new Dictionary<string, PlayerSave> ();
	public int money = 1500;

	public PlayerControl playerControl;

	/// <summary>
	/// GiftUse components by key. init destroys their game objects and replaces the dictionary.
	/// </summary>
	public Dictionary<string, GiftUse> giftUses = new Dictionary<string, GiftUse>();

	/// <summary>
	/// Update freezes time when openBprotect, openBskill or openBlood is set. openRise is not read
	/// there.
	/// </summary>
	public bool openRise;
	public bool openBskill;
	public bool openBprotect;
	public bool openBlood;

	public MenuManager menuManager;

	public string loadScence;

	public int guidIndex;

	public ArrayList monsterList = new ArrayList();
	public ArrayList bulletList = new ArrayList();
	public ArrayList giftList = new ArrayList();
	
	/// <summary>
	/// Set by Update and read by Gift.Update to pause. Nothing in this class clears it.
	/// </summary>
	public bool timeStop;

	/// <summary>
	/// Persisted as isActive in the save data.
	/// </summary>
	public int active;

	public float music = 1f;

	/// <summary>
	/// Every table is loaded before Load, so configuration exists before saved state is read. A
	/// missing resource or attribute, bad number or duplicate key throws here, which leaves
	/// instance unset so the next getInstance retries.
	/// </summary>
	public GameManager()
	{
		loadCharacter ();
		loadCStrengthen ();
		loadWStrengthen ();
		loadItem ();
		loadBulletsData();
		loadLevelDesc ();
		loadShop ();
		loadSuperBullet ();
		loadPower ();

		this.Load ();
	}

	/// <summary>
	/// Creates the shared object on the first call, which runs the full table load and save read.
	/// Later calls return the same object.
	/// </summary>
	public static GameManager getInstance()
	{
		if (instance == null) {

			instance = new GameManager();
		}
		
		return instance;
	}

	/// <summary>
	/// Resets per-run counters and destroys the game objects of every tracked GiftUse before
	/// discarding the dictionary, so a new run starts with no gifts left over. timeStop is left as
	/// it is.
	/// </summary>
	public void init() {
		this.soccer = 0;
		this.kill = 0;
		this.gold = 0;
		this.runTime = 0f;
		GameMangerInit.freeGifts (this.giftUses);
		this.giftUses = new Dictionary<string, GiftUse>();
	}

	public void initMenuManager(MenuManager menuManager)
	{
		this.menuManager = menuManager;
	}
	
	/// <summary>
	/// Copies progress into GameDataManager.gameData and asks it to persist. guid is passed through
	/// unchanged.
	/// </summary>
	public void Save(bool guid) {

		int currentLevel = this.currentLevel;
		int maxLevel = this.maxLevel;
		int money = this.money;
		string selectedPlayerId = this.selectPlayerId;

		// Each item dictionary is flattened as one "key,value;" entry per pair, ending with a
		// semicolon. For example, {3:2, 5:1} becomes "3,2;5,1;". Load depends on that trailing
		// separator.
		string packStr = "";
		string tempStr = "";
		string charStr = "";

		foreach (int id in this.packItemCounts.Keys) {
			packStr += id;
			packStr += ",";
			packStr += this.packItemCounts[id];
			packStr += ";";
		}

		foreach (int id in this.tempItemCounts.Keys) {
			tempStr += id;
			tempStr += ",";
			tempStr += this.tempItemCounts[id];
			tempStr += ";";
		}
		// Characters use three fields per entry. For example, id "1" at levels 2 and 1 becomes
		// "1,2,1;".
		foreach (string id in this.characters.Keys) {
			charStr += id;
			charStr += ",";
			charStr += this.characters[id].cStgLevel;
			charStr += ",";
			charStr += this.characters[id].wStgLevel;
			charStr += ";";
		}

		GameDataManager.gameData.currentLevel = currentLevel;
		GameDataManager.gameData.maxLevel = maxLevel;
		GameDataManager.gameData.money = money;
		GameDataManager.gameData.selectPlayerId = selectedPlayerId;
		GameDataManager.gameData.pack = packStr;
		GameDataManager.gameData.temp = tempStr;
		GameDataManager.gameData.character = charStr;
		GameDataManager.gameData.guidIndex = this.guidIndex;
		GameDataManager.gameData.isActive = active;
		GameDataManager.gameData.MusicVolume = music;
		GameDataManager.Save(guid);

	}
	
	/// <summary>
	/// Reads persisted state and rebuilds the item and character dictionaries from their strings. A
	/// malformed entry makes int.Parse throw, and a repeated key makes Add throw.
	/// </summary>
	public void Load() {

		GameDataManager.Load ();
		
		int currentLevel = GameDataManager.gameData.currentLevel;
		int maxLevel = GameDataManager.gameData.maxLevel;
		int money = GameDataManager.gameData.money;
		string selectedPlayerId = GameDataManager.gameData.selectPlayerId;
		string packStr = GameDataManager.gameData.pack;
		string tempStr = GameDataManager.gameData.temp;
		string charStr = GameDataManager.gameData.character;

		this.currentLevel = currentLevel;
		this.maxLevel = maxLevel;
		this.money = money;
		this.selectPlayerId = selectedPlayerId;
		this.guidIndex = GameDataManager.gameData.guidIndex;
		this.music = GameDataManager.gameData.MusicVolume;
		this.active = GameDataManager.gameData.isActive;
		
		Dictionary<int, int> packs = new Dictionary<int, int> ();
		Dictionary<int, int> temps = new Dictionary<int, int> ();
		Dictionary<string, PlayerSave> chars = new Dictionary<string, PlayerSave> ();

		// Splitting "3,2;5,1;" yields three parts, the last one empty, so the loop stops at Length
		// - 1. A string with no ';' leaves the dictionary empty.
		if (packStr.Contains (";")) {
			string[] packStrs = packStr.Split (';');
			for (int i = 0; i < packStrs.Length - 1; ++i) {
				string[] split = packStrs[i].Split(',');
				packs.Add(int.Parse(split[0]), int.Parse(split[1]));
			}
		}

		this.packItemCounts = packs;
		if (tempStr.Contains (";")) {
			string[] tempStrs = tempStr.Split (';');
			for (int i = 0; i < tempStrs.Length - 1; ++i) {
				string[] split = tempStrs[i].Split(',');
				temps.Add(int.Parse(split[0]), int.Parse(split[1]));
			}
		}
		this.tempItemCounts = temps;

		// An empty string splits into one empty part, so the loop runs zero times even without a
		// Contains check.
		string[] charStrs = charStr.Split (';');
		for (int i = 0; i < charStrs.Length - 1; ++i) {
			string[] split = charStrs[i].Split(',');
			// Both levels are capped at 5 on read. For example, a stored 7 comes back as 5, while
			// smaller values pass through unchanged.
			int c = int.Parse(split[1]) > 5 ? 5 : int.Parse(split[1]);
			int w = int.Parse (split[2])  > 5 ? 5 : int.Parse (split[2]);
			chars.Add(split[0], new PlayerSave(c, w));
		}
		this.characters = chars;

	}

	/// <summary>
	/// At the frontier (currentLevel == maxLevel), it advances and raises maxLevel with it, but
	/// only while below initMaxLevel. With initMaxLevel 6 and both at 6, nothing changes. Below the
	/// frontier it only steps forward; for example, current 2 with max 4 becomes 3.
	/// </summary>
	public void nextLevel() {
		if (this.currentLevel == this.maxLevel && this.currentLevel < this.initMaxLevel) {
						this.currentLevel++;
			this.maxLevel = this.currentLevel;
				} else if (this.currentLevel < this.maxLevel) {
			this.currentLevel++;
		}
	}

	/// <summary>
	/// A new character starts at level 1 in both upgrades. Add throws if the id already has a save
	/// entry.
	/// </summary>
	public void addCharacter(string id) {
		this.characters.Add (id, new PlayerSave(1, 1));
	}
	
	public void setPlayer(PlayerControl player) {
		this.playerControl = player;
	}
	
	public void OnGUI() {
	}
	
	/// <summary>
	/// Subtracts the cost directly with no lower bound, so money goes negative when cost exceeds
	/// it.
	/// </summary>
	public void costMoney(int cost) {
		this.money -= cost;
	}
	
	/// <summary>
	/// Called each frame through GameMangerInit.Update. Once any of the three flags is set,
	/// timeStop stays true, and runTime stops growing.
	/// </summary>
	public void Update() {
		if (instance.openBprotect || instance.openBskill || instance.openBlood) {
			timeStop = true;
		}
		if (timeStop) {
			return;
		}
		runTime += Time.deltaTime;
	}
	
	/// <summary>
	/// A missing id starts at 1; an existing count goes up by one.
	/// </summary>
	public void addPackItem(int id) {
		if (this.packItemCounts.ContainsKey(id)) {
			int count = this.packItemCounts[id];
			this.packItemCounts[id] = count + 1;
		} else {
			this.packItemCounts.Add(id, 1);
		}
	}
	
	/// <summary>
	/// Returns false without a change when the id is absent or its count is already 0. A count that
	/// reaches 0 keeps its key, so Save still writes it.
	/// </summary>
	public bool removePackItem(int id) {
		if (this.packItemCounts.ContainsKey(id)) {
			int count = this.packItemCounts[id];
			if (count > 0) {
				this.packItemCounts[id] = count - 1;
				return true;
			}
		}
		return false;
	}
	
	public int getPackItemCount(int id) {
		if (this.packItemCounts.ContainsKey(id)) {
			return this.packItemCounts[id];
		}
		return 0;
	}
	
	/// <summary>
	/// Same counting rule as addPackItem, on the temp store.
	/// </summary>
	public void addTempItem(int id) {
		if (this.tempItemCounts.ContainsKey(id)) {
			int count = this.tempItemCounts[id];
			this.tempItemCounts[id] = count + 1;
		} else {
			this.tempItemCounts.Add(id, 1);
		}
	}
	
	/// <summary>
	/// Same rule as removePackItem, on the temp store.
	/// </summary>
	public bool removeTempItem(int id) {
		if (this.tempItemCounts.ContainsKey(id)) {
			int count = this.tempItemCounts[id];
			if (count > 0) {
				this.tempItemCounts[id] = count - 1;
				return true;
			}
		}
		return false;
	}
	
	public int getTempItemCount(int id) {
		if (this.tempItemCounts.ContainsKey(id)) {
			return this.tempItemCounts[id];
		}
		return 0;
	}
	
	/// <summary>
	/// Sum of both stores. For example, pack 2 and temp 1 give 3.
	/// </summary>
	public int getItemCount(int id) {
		return this.getPackItemCount(id) + this.getTempItemCount(id);
	}
	
	/// <summary>
	/// Returns the first on-screen monster that is not yet locked and locks it, so repeated calls
	/// hand out different targets. It returns null when none qualifies. Each non-null entry must
	/// carry a Monster component.
	/// </summary>
	public GameObject getMonster() {
		if (this.monsterList.Count > 0) {
			foreach(GameObject go in this.monsterList) {
				// Unity's overloaded == makes destroyed objects compare equal to null, so
				// destroyed entries left in the list are skipped.
				if (go != null) {
					Monster monster = go.GetComponent<Monster>();
					if (monster.inScreen() && !monster.isLock) {
						monster.isLock = true;
						return go;
					}
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first item of this type in dictionary enumeration order, or null if there is
	/// none. Dictionary order is not specified, so with several items of one type, which one is
	/// returned is not fixed.
	/// </summary>
	public Item getItemDef() {
		foreach (Item item in this.itemRes.Values) {
			if (item.type == Item.TYPE_DEF) {
				return item;
			}
		}
		return null;
	}
	public Item getItemSkill() {
		foreach (Item item in this.itemRes.Values) {
			if (item.type == Item.TYPE_SKILL) {
				return item;
			}
		}
		return null;
	}
	public Item getItemMagic() {
		foreach (Item item in this.itemRes.Values) {
			if (item.type == Item.TYPE_MAGIC) {
				return item;
			}
		}
		return null;
	}
	/// <summary>
	/// Matches TYPE_LEVEL items by comparing the float value to the int argument exactly. For
	/// example, value 2.0 matches 2.
	/// </summary>
	public Item getItem1(int value) {
		foreach (Item item in this.itemRes.Values) {
			if (item.type == Item.TYPE_LEVEL && item.value == value) {
				return item;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The indexer throws KeyNotFoundException for an id with no save entry. The same holds for the
	/// other direct lookups below.
	/// </summary>
	public PlayerSave getPlayerSave(string id) {
		return this.characters [id];
	}
	
	public PlayerSave getCurrentPlayerSave() {
		return this.characters [this.selectPlayerId];
	}
	
	public Character getCharacter(string id) {
		return this.characterRes [id];
	}
	
	public Character getSelectCharacter() {
		return this.characterRes [this.selectPlayerId];
	}
	
	/// <summary>
	/// Indexes by character id, then level. An unknown id or level throws.
	/// </summary>
	public CStrengthen getCStrengthen(string id, int level) {
		return this.cStrengRes [id] [level];
	}
	public CStrengthen getCurrentCStrengthen(int level) {
		return this.cStrengRes [this.selectPlayerId] [level];
	}
	public WStrengthen getWStrengthen(string id, int level) {
		return this.wStrengRes [id] [level];
	}
	public WStrengthen getCurrentWStrengthen(int level) {
		return this.wStrengRes [this.selectPlayerId] [level];
	}
	
	/// <summary>
	/// Raises the selected character's cStgLevel by one unless it has reached the level stored in
	/// the last row, the row at key Count. It spends no money; bodyCost reports the price
	/// separately.
	/// </summary>
	public void bodyLevelup() {
		int count = this.cStrengRes [this.selectPlayerId].Count;
		int maxLevel1 = this.cStrengRes [this.selectPlayerId] [count].level;
		if (this.getCurrentPlayerSave().cStgLevel < maxLevel1) {
			this.getCurrentPlayerSave().cStgLevel ++;
		}
	}
	
	/// <summary>
	/// The price comes from the row at the current level. For example, cStgLevel 2 returns the cost
	/// of row 2, so a level missing from the table throws.
	/// </summary>
	public int bodyCost() {
		int currentLevel = this.getCurrentPlayerSave().cStgLevel;
		return this.cStrengRes [this.selectPlayerId] [currentLevel].cost;
	}

	public int wingCost() {
		int currentLevel = this.getCurrentPlayerSave().wStgLevel;
		return this.wStrengRes [this.selectPlayerId] [currentLevel].cost;
	}
	
	/// <summary>
	/// Uses &lt;= so that a level above the table's last row still counts as maxed.
	/// </summary>
	public bool isCsMax()
	{
		int maxc = this.getCsMaxLevel(this.selectPlayerId);
		return maxc <= this.getCurrentPlayerSave().cStgLevel;
	}
	
	public bool isWsMax()
	{
		int maxw = this.getWsMaxLevel(this.selectPlayerId);
		return maxw <= this.getCurrentPlayerSave().wStgLevel;
	}
	
	/// <summary>
	/// Takes the row at key Count as the last level. For example, rows keyed 1..5 give Count 5 and
	/// the level field of row 5. If the keys do not run from 1 without gaps, this throws or reads a
	/// middle row.
	/// </summary>
	public int getCsMaxLevel(string id)
	{
		int count = this.cStrengRes [id].Count;
		int maxLevel = this.cStrengRes [id] [count].level;
		return maxLevel;
	}
	
	public int getWsMaxLevel(string id)
	{
		int count = this.wStrengRes [id].Count;
		int maxLevel = this.wStrengRes [id] [count].level;
		return maxLevel;
	}

	/// <summary>
	/// Same as getCsMaxLevel(string), for the selected character.
	/// </summary>
	public int getCsMaxLevel()
	{
		int count = this.cStrengRes [this.selectPlayerId].Count;
		int maxLevel = this.cStrengRes [this.selectPlayerId] [count].level;
		return maxLevel;
	}
	
	public int getWsMaxLevel()
	{
		int count = this.wStrengRes [this.selectPlayerId].Count;
		int maxLevel = this.wStrengRes [this.selectPlayerId] [count].level;
		return maxLevel;
	}

	/// <summary>
	/// Same bounded increment as bodyLevelup, applied to wStgLevel with the wstrengthen table.
	/// </summary>
	public void wingmanLevelup() {
		int count = this.wStrengRes [this.selectPlayerId].Count;
		int maxLevel1 = this.wStrengRes [this.selectPlayerId] [count].level;
		if (this.getCurrentPlayerSave().wStgLevel < maxLevel1) {
						this.getCurrentPlayerSave().wStgLevel ++;
				}

	}
	
	/// <summary>
	/// Parses Xml/cstrengthen, whose root element is "Root", while most other tables use "ROOT". It
	/// groups rows by id and then by level, and a repeated (id, level) pair makes Add throw.
	/// </summary>
	private void loadCStrengthen() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/cstrengthen").ToString());
		
		// Only direct children named "table" are read. Other child nodes, such as XML comments
		// named "#comment", are skipped.
		XmlNode ROOT = doc.GetElementsByTagName("Root")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				CStrengthen config = new CStrengthen(node.Attributes["id"].Value,
				                                     node.Attributes["level"].Value,
				                                     node.Attributes["cost"].Value,
				                                     node.Attributes["hp"].Value,
				                                     node.Attributes["bulletId"].Value,
				                                     node.Attributes["bulletDelay"].Value,
				                                     node.Attributes["bulletTimes"].Value,
				                                     node.Attributes["rate"].Value);
				// For a new id, a fresh dictionary is created and registered after the row is
				// added. Later rows with that id reuse the stored dictionary.
				Dictionary<int, CStrengthen> dict;
				if (!cStrengRes.ContainsKey(node.Attributes["id"].Value)) {
					dict = new Dictionary<int, CStrengthen> ();
				} else {
					dict = cStrengRes[node.Attributes["id"].Value];
				}
				
				dict.Add(config.level, config);
				if (!cStrengRes.ContainsKey(node.Attributes["id"].Value)) {
					cStrengRes.Add(node.Attributes["id"].Value, dict);
				}
			}
		}

	}

	/// <summary>
	/// Reads under "Root" and keys each row by id. A repeated id throws.
	/// </summary>
	private void loadSuperBullet() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/superbullet").ToString());
		
		XmlNode ROOT = doc.GetElementsByTagName("Root")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				SuperBullet config = new SuperBullet(node.Attributes["id"].Value,
				                                     node.Attributes["bulletId"].Value,
				                                     node.Attributes["bulletDelay"].Value,
				                                     node.Attributes["bulletTimes"].Value,
				                                     node.Attributes["rate"].Value);
				this.superBullets.Add(config.id, config);
			}
		}

	}

	/// <summary>
	/// Same grouping as loadCStrengthen, for Xml/wstrengthen.
	/// </summary>
	private void loadWStrengthen() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/wstrengthen").ToString());
		
		XmlNode ROOT = doc.GetElementsByTagName("Root")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				WStrengthen config = new WStrengthen(node.Attributes["id"].Value,
				                                     node.Attributes["level"].Value,
				                                     node.Attributes["cost"].Value,
				                                     node.Attributes["bulletId"].Value,
				                                     node.Attributes["bulletDelay"].Value,
				                                     node.Attributes["bulletTimes"].Value,
				                                     node.Attributes["rate"].Value);
				Dictionary<int, WStrengthen> dict;
				if (!wStrengRes.ContainsKey(node.Attributes["id"].Value)) {
					dict = new Dictionary<int, WStrengthen> ();
				} else {
					dict = wStrengRes[node.Attributes["id"].Value];
				}
				
				dict.Add(config.level, config);
				if (!wStrengRes.ContainsKey(node.Attributes["id"].Value)) {
					wStrengRes.Add(node.Attributes["id"].Value, dict);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Keys itemRes by the raw id text, so "01" and "1" would be separate keys.
	/// </summary>
	private void loadItem() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/item").ToString());
		
		XmlNode ROOT = doc.GetElementsByTagName("ROOT")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				Item config = new Item(node.Attributes["id"].Value,
				                       node.Attributes["prefab"].Value,
				                       node.Attributes["type"].Value,
				                       node.Attributes["time"].Value,
				                       node.Attributes["value"].Value);
				this.itemRes.Add(node.Attributes["id"].Value, config);
			}
		}

	}
	
	/// <summary>
	/// Keys characterRes by id text. A repeated id throws.
	/// </summary>
	private void loadCharacter() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/character").ToString());
		
		XmlNode ROOT = doc.GetElementsByTagName("ROOT")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				Character config = new Character(node.Attributes["id"].Value,
				                                 node.Attributes["name"].Value ,
				                                 node.Attributes["desc"].Value,
				                                 node.Attributes["gender"].Value,
				                                 node.Attributes["skillId"].Value,
				                                 node.Attributes["priceType"].Value,
				                                 node.Attributes["price"].Value);
				this.characterRes.Add(node.Attributes["id"].Value, config);
			}
		}

	}
	
	/// <summary>
	/// offpos is optional and passed as null when absent. Every other attribute must exist, or the
	/// .Value access throws.
	/// </summary>
	private void loadBulletsData() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/bullets").ToString());
		
		XmlNode ROOT = doc.GetElementsByTagName("ROOT")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				string offs = null;
				if (node.Attributes["offpos"] != null) {
					offs = node.Attributes["offpos"].Value;
				}
				BulletNode config = new BulletNode(node.Attributes["id"].Value,
				                                   node.Attributes["res"].Value,
				                                   node.Attributes["rotation"].Value,
				                                   node.Attributes["speed"].Value,
				                                   node.Attributes["curve"].Value,
				                                   node.Attributes["angle"].Value,
				                                   node.Attributes["range"].Value,
				                                   node.Attributes["damage"].Value,
				                                   offs);
				// The key is the id text, while BulletNode.id holds it parsed as an int.
				this.bulletRes.Add(node.Attributes["id"].Value, config);
			}
		}
		
	}
	
	
	/// <summary>
	/// Keys levelDescDict by the level attribute text. A repeated level throws.
	/// </summary>
	private void loadLevelDesc() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/leveldesc").ToString());
		
		XmlNode ROOT = doc.GetElementsByTagName("ROOT")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				LevelDesc config = new LevelDesc(node.Attributes["level"].Value,
				                                 node.Attributes["boss"].Value,
				                                 node.Attributes["desc"].Value,
				                                 node.Attributes["hp"].Value,
				                                 node.Attributes["atk"].Value,
				                                 node.Attributes["star"].Value);
				this.levelDescDict.Add(config.level, config);
			}
		}
	}
	
	/// <summary>
	/// Builds powerRes three levels deep, creating each missing level on the way. Unlike the other
	/// loaders, a repeated (id, clevel, wlevel) overwrites the earlier power instead of throwing.
	/// </summary>
	private void loadPower() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/power").ToString());
		
		XmlNode ROOT = doc.GetElementsByTagName("ROOT")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				string id = node.Attributes["id"].Value;
				int cl = int.Parse(node.Attributes["clevel"].Value);
				int wl = int.Parse(node.Attributes["wlevel"].Value);
				int power = int.Parse(node.Attributes["power"].Value);
				if (!this.powerRes.ContainsKey(id)) {
					this.powerRes.Add(id, new Dictionary<int, Dictionary<int, int>>());
					this.powerRes[id].Add(cl, new Dictionary<int, int>());
					this.powerRes[id][cl].Add(wl, power);
				} else {
					if (!this.powerRes[id].ContainsKey(cl)) {
						this.powerRes[id].Add(cl, new Dictionary<int, int>());
						this.powerRes[id][cl].Add(wl, power);
					} else {
						if (!this.powerRes[id][cl].ContainsKey(wl)) {
							this.powerRes[id][cl].Add(wl, power);
						} else {
							this.powerRes[id][cl][wl] = power;
						}
					}
				}
			
			}
		}
	}
	
	/// <summary>
	/// Appends each row to shopDict in document order.
	/// </summary>
	private void loadShop() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/shop").ToString());
		
		XmlNode ROOT = doc.GetElementsByTagName("ROOT")[0];
		
		foreach(XmlNode node in ROOT.ChildNodes){
			
			if(node.Name == "table"){
				Shop config = new Shop(node.Attributes["type"].Value,
				                       node.Attributes["prefab"].Value,
				                       node.Attributes["name"].Value,
				                       node.Attributes["desc"].Value,
				                       node.Attributes["cost"].Value);
				this.shopDict.Add(config);
			}
		}
		
	}
	
}
