/*
 * Drives the player's ship through a small state machine held in FLY_TYPE: Update plays a scripted
 * fly-in, then hands over to touch and arrow-key movement with automatic firing, and after a stage
 * clear (tracked by playRecord) flies the ship off the top of the screen. Firing alternates bursts
 * and cooldowns using the shared count, delay and rate timers. Bullet patterns come from
 * GameManager, chosen either by the capped strengthen level or by the super-bullet settings.
 * Damage, death and revival run through Hurt, Dead, showRise and GenRise. The buy dialogs pause
 * play with GameManager.timeStop and hand payments to RechargeManager, and several methods act on
 * GameManager.getInstance().playerControl rather than on this.
 */
using System;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// World units per second for arrow-key movement, scaled by Time.deltaTime in keyControl.
	/// </summary>
	private int speed = 5;

	/// <summary>
	/// Threshold that shadowTime must reach before a trail copy of the ship is spawned.
	/// </summary>
	private const float SHADOW_CREATE = 0.1f;

	public string id;

	/// <summary>
	/// When true, touch and key movement are skipped but firing continues; userSkill sets it for
	/// every id except "2", and Dead clears it.
	/// </summary>
	public bool outOfcontrol;

	/// <summary>
	/// While true, controlPlayer does not call fire.
	/// </summary>
	public bool isSkill;

	public bool isDead;

	/// <summary>
	/// Scaled seconds of slow motion already played since death; showRise opens the revive dialog
	/// once this reaches 0.3.
	/// </summary>
	private float riseTime;

	/// <summary>
	/// Cooldown timer that fire fills after a burst is complete; the cycle restarts when it reaches
	/// the strengthen or super-bullet rate.
	/// </summary>
	private float rate;

	/// <summary>
	/// Volleys fired in the current burst, compared against bulletTimes.
	/// </summary>
	private float count;

	/// <summary>
	/// Time since the last volley, compared against bulletDelay.
	/// </summary>
	private float delay;

	/// <summary>
	/// Extra levels added to baseCLevel; getCStgLevel caps the sum.
	/// </summary>
	public int clevel;

	public int wlevel;

	/// <summary>
	/// Level read from the save in init.
	/// </summary>
	public int baseCLevel;

	public int baseWLevel;

	public float hp;

	public float hpMax;

	/// <summary>
	/// Accumulates while the ship moves; a trail copy spawns and it resets at SHADOW_CREATE.
	/// </summary>
	private float shadowTime;

	private Transform child;

	private string action = string.Empty;

	private Vector3 offPos = Vector3.zero;

	/// <summary>
	/// Vector2.zero doubles as the marker for no previous touch, so the first Moved after a reset
	/// produces no jump.
	/// </summary>
	private Vector2 previousPos = Vector2.zero;

	private Vector2 deltaPos = Vector2.zero;

	private Touch touch;

	public bool isPreview;

	public int isMagic;

	public bool isDef;

	public GameObject defObject;

	private GameObject redScreen;

	/// <summary>
	/// Holds one of FLY_IN, FLY_STB, FLY_OUT or FLY_NONE and selects the Update branch.
	/// </summary>
	public int FLY_TYPE;

	/// <summary>
	/// -1 means inactive; any other value is the scaled time counted by PlayRecord since it
	/// started.
	/// </summary>
	public float playRecord = -1f;

	public const int FLY_IN = 0;

	public const int FLY_STB = 1;

	public const int FLY_OUT = 2;

	public const int FLY_NONE = 3;

	private int flyDirect = 1;

	/// <summary>
	/// Current uniform scale during fly-in.
	/// </summary>
	private float scale = 0.8f;

	/// <summary>
	/// Four parallel phase tables indexed by index, giving vertical speed, scale rate, target y and
	/// direction; phase 0 rises from -8 at 10 units/s to -2.5 while growing 0.5 per second, phases
	/// 1 and 2 overshoot to -2 and settle back to -2.5, and phase 3 drops to -3.5 while shrinking
	/// 0.6 per second.
	/// </summary>
	private float[] speeds = new float[]
	{
		10f,
		2f,
		-2f,
		-3f
	};

	private float[] scales = new float[]
	{
		1f,
		0.2f,
		-0.2f,
		-1.2f
	};

	private float[] dests = new float[]
	{
		-2.5f,
		-2f,
		-2.5f,
		-3.5f
	};

	/// <summary>
	/// True means the phase ends once y reaches dests from below; false means once y falls to it.
	/// </summary>
	private bool[] ups = new bool[]
	{
		true,
		true,
		false,
		false
	};

	public bool isSuperBullet;

	public Vector3 savedPos;

	/// <summary>
	/// Current fly-in phase; at speeds.Length the fly-in is finished.
	/// </summary>
	private int index;

	private bool active = true;

	/// <summary>
	/// Set by controlBack and consumed once by showBackRise.
	/// </summary>
	private bool riseDialog;

	/// <summary>
	/// Static, so it suspends firing for every instance, including preview.
	/// </summary>
	public static bool stopFire = false;

	private GameObject battleSuccessed;

	private GameObject superBullet;

	private GameObject skillAnim;

	/// <summary>
	/// Set by Rise once a revive purchase starts so repeated confirms do not start another, and
	/// cleared by Dead.
	/// </summary>
	public static bool showRecharge = false;

	/// <summary>
	/// Set by the buy methods when money is short; ShowRecharge opens the shop prompt on the next
	/// Update.
	/// </summary>
	private bool showShop;

	/// <summary>
	/// Preview mode makes Update only fire, skipping movement, fly-in and death handling.
	/// </summary>
	public void initPreview(string id, int clevel)
	{
		this.isPreview = true;
		this.clevel = clevel;
		this.id = id;
	}

	private void Start()
	{
		this.child = GameObject.FindGameObjectWithTag("body").transform;
		this.outOfcontrol = false;
	}

	private void OnGUI()
	{
	}

	public void init()
	{
		// Hp starts full from the base-level strengthen entry; GenRise calls this again to restore
		// hp and position after a revival.
		this.baseCLevel = GameManager.getInstance().getCurrentPlayerSave().cStgLevel;
		this.baseWLevel = GameManager.getInstance().getCurrentPlayerSave().wStgLevel;
		this.hp = GameManager.getInstance().getCurrentCStrengthen(this.baseCLevel).hp;
		this.hpMax = GameManager.getInstance().getCurrentCStrengthen(this.baseCLevel).hp;
		// FLY_STB places the ship at its battle height directly; FLY_IN places it below the screen
		// so flyIn can bring it up.
		if (this.FLY_TYPE == FLY_STB)
		{
			base.transform.position = new Vector3(0f, -3.5f, 0f);
		}
		else if (this.FLY_TYPE == FLY_IN)
		{
			base.transform.position = new Vector3(0f, -8f, 0f);
		}
		// Overwrites the id, so an id given to initPreview is replaced if init runs later.
		this.id = GameManager.getInstance().selectPlayerId;
	}

	public void addItem(GameManager.Item item)
	{
		// Currency is added directly, level, magic and super-bullet items are applied through a
		// new GiftUse object, and shield and skill items are stored as temporary items.
		switch (item.type)
		{
		case GameManager.Item.TYPE_SOCCER:
			GameManager.getInstance().soccer += item.value;
			break;
		case GameManager.Item.TYPE_LEVEL:
		case GameManager.Item.TYPE_MAGIC:
		case GameManager.Item.TYPE_SUPERBULLET:
			new GameObject().AddComponent<GiftUse>().init(item);
			break;
		case GameManager.Item.TYPE_DEF:
		case GameManager.Item.TYPE_SKILL:
			GameManager.getInstance().addTempItem(item.type);
			break;
		}
	}

	private void Update()
	{
		// Runs before the timeStop check so the shop prompt can open while play is paused.
		this.ShowRecharge();
		if (GameManager.getInstance().timeStop)
		{
			return;
		}
		if (this.isPreview)
		{
			if (!PlayerControl.stopFire)
			{
				this.fire();
			}
		}
		else if (this.FLY_TYPE == FLY_IN)
		{
			this.flyIn();
		}
		else if (this.FLY_TYPE == FLY_OUT)
		{
			this.flyOut();
		}
		else if (this.FLY_TYPE == FLY_STB)
		{
			if (!this.isDead)
			{
				this.controlPlayer();
			}
			else
			{
				this.showRise();
			}
		}
		// Runs every unpaused frame whatever the state, so the stage-clear timer keeps counting
		// during FLY_NONE.
		this.Record();
	}

	private void flyIn()
	{
		if (this.index >= this.speeds.Length)
		{
			return;
		}
		// Each frame moves and scales the ship by the current phase, then advances the phase once
		// y passes that phase's target in its direction.
		base.transform.Translate(0f, this.speeds[this.index] * Time.deltaTime, 0f);
		this.scale += this.scales[this.index] * Time.deltaTime * 0.5f;
		base.transform.localScale = new Vector3(this.scale, this.scale, 0f);
		if (this.ups[this.index])
		{
			if (base.transform.position.y >= this.dests[this.index])
			{
				this.index++;
			}
		}
		else if (base.transform.position.y <= this.dests[this.index])
		{
			this.index++;
		}
		// After the last phase the ship becomes controllable, and a pending gift stored in
		// PlayerPrefs "gift" is granted; values 3 to 6 map to items, and any other value grants
		// nothing. Resetting it to 0 grants it only once.
		if (this.index >= this.speeds.Length)
		{
			this.FLY_TYPE = FLY_STB;
			switch (PlayerPrefs.GetInt("gift", 0))
			{
			case 3:
				this.addItem(GameManager.getInstance().getItem1(1));
				break;
			case 4:
				this.addItem(GameManager.getInstance().getItem1(2));
				break;
			case 5:
				this.addItem(GameManager.getInstance().getItem1(3));
				break;
			case 6:
				this.addItem(GameManager.getInstance().getItemMagic());
				break;
			}
			PlayerPrefs.SetInt("gift", 0);
			// The final scale is fixed at 0.85 regardless of the scale accumulated during the
			// phases.
			base.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
		}
	}

	private void flyOut()
	{
		// Rises at 6 units/s until y reaches 10, then flags BattleManager, stops all movement with
		// FLY_NONE and removes the pass effect.
		if (base.transform.position.y < 10f)
		{
			base.transform.Translate(0f, 6f * Time.deltaTime, 0f);
		}
		else
		{
			BattleManager.echoRecord = true;
			this.FLY_TYPE = FLY_NONE;
			UnityEngine.Object.Destroy(this.battleSuccessed);
		}
		if (this.defObject != null)
		{
			this.defObject.transform.position = base.transform.position;
		}
	}

	public int getCStgLevel()
	{
		// Example: base 8 plus clevel 3 with a maximum of 10 returns 10.
		int level = this.baseCLevel + this.clevel;
		return (level <= GameManager.getInstance().getCsMaxLevel()) ? level : GameManager.getInstance().getCsMaxLevel();
	}

	public int getWStgLevel()
	{
		int level = this.baseWLevel + this.wlevel;
		return (level <= GameManager.getInstance().getWsMaxLevel()) ? level : GameManager.getInstance().getWsMaxLevel();
	}

	public float getCRate()
	{
		int cStgLevel = this.getCStgLevel();
		// Looks up the strengthen entry for this id at the capped level.
		return GameManager.getInstance().getCStrengthen(this.id, cStgLevel).rate;
	}

	public float getWRate()
	{
		int wStgLevel = this.getWStgLevel();
		return GameManager.getInstance().getWStrengthen(this.id, wStgLevel).rate;
	}

	public GameManager.CStrengthen getCstg()
	{
		int cStgLevel = this.getCStgLevel();
		return GameManager.getInstance().getCStrengthen(this.id, cStgLevel);
	}

	public GameManager.WStrengthen getWstg()
	{
		int wStgLevel = this.getWStgLevel();
		return GameManager.getInstance().getWStrengthen(this.id, wStgLevel);
	}

	private void controlPlayer()
	{
		// Order per frame: touch movement, firing, a touch trail copy, key movement (which may
		// spawn its own copy), then the shield and skill effect follow the ship.
		if (!this.outOfcontrol)
		{
			this.touchControl();
		}
		if (!this.isSkill && !PlayerControl.stopFire)
		{
			this.fire();
		}
		if (this.shadowTime >= SHADOW_CREATE)
		{
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Character/shadow" + GameManager.getInstance().selectPlayerId), base.transform.position, base.transform.rotation);
			this.shadowTime = 0f;
		}
		if (!this.outOfcontrol)
		{
			this.keyControl();
		}
		if (this.defObject != null)
		{
			this.defObject.transform.position = base.transform.position;
		}
		this.updateSkillPos();
	}

	public void showBackRise()
	{
		// Consumes the flag so the revive dialog opens only once per controlBack.
		if (this.riseDialog)
		{
			this.RiseDialog();
			this.riseDialog = false;
		}
	}

	public void gotoFuckRecharge()
	{
		RechargeManager.fuckRecharge();
	}

	public void controlBack()
	{
		// Closes any open buy-dialog state and unpauses before flagging the revive dialog.
		if (GameManager.instance.openBprotect || GameManager.instance.openBskill || GameManager.instance.openBlood)
		{
			GameManager.instance.openBprotect = false;
			GameManager.instance.openBskill = false;
			GameManager.instance.openBlood = false;
			GameManager.getInstance().timeStop = false;
		}
		this.riseDialog = true;
	}

	public void RiseDialog()
	{
		Dialog.isRise = true;
		Dialog.EnsureDelegate ensureCallback = new Dialog.EnsureDelegate(this.Rise);
		Dialog.CancelDelegate cancelCallback = new Dialog.CancelDelegate(this.Back);
		// The price is the first payList entry divided by 100 for display; confirm calls Rise and
		// cancel calls Back.
		MenuManager.showEnsureDialog(true, "花费" + RechargeManager.getRiseMoney() / 100f + "元立即复活", ensureCallback, cancelCallback, "fh");
	}

	public void BuySkillDialog()
	{
		// Pauses play until buySkill succeeds or goon runs.
		GameManager.getInstance().timeStop = true;
		Dialog.EnsureDelegate ensureCallback = new Dialog.EnsureDelegate(this.buySkill);
		Dialog.CancelDelegate cancelCallback = new Dialog.CancelDelegate(this.goon);
		MenuManager.showEnsureDialog(true, "消耗" + RechargeManager.skillMoney + "星钻释放全屏技能", ensureCallback, cancelCallback, "jineng");
	}

	public void BuyBloodDialog()
	{
		GameManager.getInstance().timeStop = true;
		Dialog.EnsureDelegate ensureCallback = new Dialog.EnsureDelegate(this.buyblood);
		Dialog.CancelDelegate cancelCallback = new Dialog.CancelDelegate(this.goon);
		MenuManager.showEnsureDialog(true, "消耗" + RechargeManager.bloodMoney + "星钻恢复生命", ensureCallback, cancelCallback, "blood");
	}

	public void BuyDefDialog()
	{
		GameManager.getInstance().timeStop = true;
		Dialog.EnsureDelegate ensureCallback = new Dialog.EnsureDelegate(this.buyDef);
		Dialog.CancelDelegate cancelCallback = new Dialog.CancelDelegate(this.goon);
		MenuManager.showEnsureDialog(true, "消耗" + RechargeManager.defMoney + "星钻立即获得超级护盾", ensureCallback, cancelCallback, "hudun");
	}

	/// <summary>
	/// Called each frame while dead. If riseTime has advanced by scaled deltaTime at timeScale 0.3,
	/// the 0.3 threshold takes about one real second before time freezes and the dialog opens.
	/// </summary>
	public void showRise()
	{
		Dialog.isRise = true;
		// A zero timeScale means the dialog is already up, so nothing runs until it is answered.
		if (Time.timeScale == 0f)
		{
			return;
		}
		if (this.riseTime < 0.3f)
		{
			this.riseTime += Time.deltaTime;
			Time.timeScale = 0.3f;
		}
		else if (!GameManager.getInstance().openRise)
		{
			GameManager.getInstance().openRise = false;
			Time.timeScale = 0f;
			Dialog.EnsureDelegate ensureCallback = new Dialog.EnsureDelegate(this.Rise);
			Dialog.CancelDelegate cancelCallback = new Dialog.CancelDelegate(this.Back);
			MenuManager.showEnsureDialog(true, "花费" + RechargeManager.getRiseMoney() / 100f + "元复活", ensureCallback, cancelCallback, "fh");
		}
	}

	private void PlayRecord()
	{
		// Counts scaled time, so timeScale is restored after 1 and the pass effect and fly-out
		// start after 3 once the ship is controllable; while outOfcontrol it keeps waiting.
		this.playRecord += Time.deltaTime;
		if (this.playRecord > 3f && !this.outOfcontrol)
		{
			this.battleSuccessed = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/PASS_1"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject);
			this.FLY_TYPE = FLY_OUT;
			this.playRecord = -1f;
		}
		else if (this.playRecord > 1f)
		{
			Time.timeScale = 1f;
		}
	}

	private void Record()
	{
		if (this.playRecord != -1f)
		{
			this.PlayRecord();
		}
	}

	public void setSuperBullets(bool isFire)
	{
		// Switching mode resets the burst counters so the new mode starts a fresh cycle.
		this.isSuperBullet = isFire;
		this.count = 0f;
		this.rate = 0f;
		if (isFire)
		{
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/BJ"), new Vector3(0f, 0f, 0f), Quaternion.identity);
		}
		// superBullet holds only the last bullet spawned by the most recent super volley.
		UnityEngine.Object.Destroy(this.superBullet);
	}

	private GameManager.SuperBullet getSuperBullets()
	{
		return GameManager.getInstance().superBullets[this.id];
	}

	public void fire()
	{
		// Burst cycle: delay fills until bulletDelay, then one volley of every bullet in the
		// BulletNode fires and count increases. After bulletTimes volleys, rate fills until the
		// cooldown, then count resets. Example: times 3, delay 0.1, rate 0.5 gives volleys at 0.1,
		// 0.2 and 0.3, then a 0.5 pause.
		if (this.isSuperBullet)
		{
			if (this.count < this.getSuperBullets().bulletTimes)
			{
				this.delay += Time.deltaTime;
				// Called every frame of a super burst, not once per volley.
				GameMangerInit.musicManager.playSuperBullet();
				if (this.delay >= this.getSuperBullets().bulletDelay)
				{
					string bulletId = this.getSuperBullets().bulletId;
					GameManager.BulletNode bulletNode = GameManager.getInstance().bulletRes[bulletId];
					// BulletNode's bullets, rotations, speeds, curves, angles and damage arrays
					// are indexed together, one entry per bullet in the volley.
					for (int i = 0; i < bulletNode.bullets.Length; i++)
					{
						Quaternion rotation = Quaternion.AngleAxis(bulletNode.rotations[i], new Vector3(0f, 0f, 1f));
						this.superBullet = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Bullets/" + bulletNode.bullets[i]), base.transform.position, rotation) as GameObject);
						MonsterBullet component = this.superBullet.GetComponent<MonsterBullet>();
						component.isSuperBullet = true;
						component.isPreview = this.isPreview;
						component.initBullet(i, bulletNode.speeds[i], bulletNode.curves[i], bulletNode.angles[i], bulletNode.range, bulletNode.damage[i], base.transform, "playerbullet", bulletNode.bullets.Length, bulletNode.off, Vector2.zero);
					}
					this.count += 1f;
					this.delay = 0f;
				}
			}
			else
			{
				this.rate += Time.deltaTime;
				if (this.rate >= this.getSuperBullets().rate)
				{
					this.count = 0f;
					this.rate = 0f;
				}
			}
		}
		else if (this.count < this.getCstg().bulletTimes)
		{
			this.delay += Time.deltaTime;
			if (this.delay >= this.getCstg().bulletDelay)
			{
				string bulletId = GameManager.getInstance().getCStrengthen(this.id, this.getCStgLevel()).bulletId;
				GameManager.BulletNode bulletNode = GameManager.getInstance().bulletRes[bulletId];
				for (int j = 0; j < bulletNode.bullets.Length; j++)
				{
					Quaternion rotation = Quaternion.AngleAxis(bulletNode.rotations[j], new Vector3(0f, 0f, 1f));
					GameObject bullet = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Bullets/" + bulletNode.bullets[j]), base.transform.position, rotation) as GameObject;
					MonsterBullet component = bullet.GetComponent<MonsterBullet>();
					// Only normal bullets are added to bulletList; super bullets are not.
					GameManager.getInstance().bulletList.Add(bullet);
					component.isPreview = this.isPreview;
					component.initBullet(j, bulletNode.speeds[j], bulletNode.curves[j], bulletNode.angles[j], bulletNode.range, bulletNode.damage[j], base.transform, "playerbullet", bulletNode.bullets.Length, bulletNode.off, Vector2.zero);
				}
				this.count += 1f;
				this.delay = 0f;
			}
		}
		else
		{
			this.rate += Time.deltaTime;
			if (this.rate >= this.getCstg().rate)
			{
				this.count = 0f;
				this.rate = 0f;
			}
		}
	}

	private void touchControl()
	{
		this.deltaPos = Vector2.zero;
		// Only the first touch is used.
		if (Input.touches.Length > 0)
		{
			Touch touch = Input.touches[0];
			this.touch = touch;
			switch (touch.phase)
			{
			case TouchPhase.Began:
				this.action = "开始";
				this.previousPos = touch.position;
				break;
			case TouchPhase.Moved:
				this.action = "移动";
				if (this.previousPos != Vector2.zero)
				{
					// Shadow time accumulates only while dragging, so a copy spawns per 0.1 s of
					// movement.
					this.deltaPos = touch.position - this.previousPos;
					this.shadowTime += Time.deltaTime;
				}
				this.previousPos = touch.position;
				break;
			case TouchPhase.Stationary:
				this.action = "停留";
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				this.action = "结束";
				// Ending or cancelling the touch clears all drag state so the next touch starts
				// without a jump.
				this.shadowTime = 0f;
				this.deltaPos = Vector2.zero;
				this.previousPos = Vector2.zero;
				break;
			}
		}
		if (this.deltaPos != Vector2.zero && (this.deltaPos.x != 0f || this.deltaPos.y != 0f))
		{
			// Converting the pixel delta and the screen origin to world space and subtracting
			// gives the world displacement matching the drag.
			this.offPos = Camera.main.ScreenToWorldPoint(new Vector3(this.deltaPos.x, this.deltaPos.y, 0f));
			this.offPos.z = 0f;
			Vector3 origin = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));
			this.offPos -= new Vector3(origin.x, origin.y, 0f);
			base.transform.position = new Vector3(base.transform.position.x + this.offPos.x, base.transform.position.y + this.offPos.y, base.transform.position.z + this.offPos.z);
			this.toInside();
		}
	}

	/// <summary>
	/// At speed 5 and 60 frames per second each held arrow moves about 0.083 units per frame;
	/// opposite keys cancel, and diagonals combine.
	/// </summary>
	private void keyControl()
	{
		float dy = 0f;
		float dx = 0f;
		if (Input.GetKey(KeyCode.UpArrow))
		{
			// Each held arrow adds SHADOW_CREATE, so holding any arrow key spawns a trail copy every
			// frame.
			this.shadowTime += SHADOW_CREATE;
			dy += this.speed * Time.deltaTime;
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			this.shadowTime += SHADOW_CREATE;
			dy -= this.speed * Time.deltaTime;
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			this.shadowTime += SHADOW_CREATE;
			dx -= this.speed * Time.deltaTime;
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			this.shadowTime += SHADOW_CREATE;
			dx += this.speed * Time.deltaTime;
		}
		if (this.shadowTime >= SHADOW_CREATE)
		{
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Character/shadow" + GameManager.getInstance().selectPlayerId), base.transform.position, base.transform.rotation);
			this.shadowTime = 0f;
		}
		// Translate works in the ship's local space and is then clamped to the play area.
		base.transform.Translate(new Vector3(dx, dy, 0f));
		this.toInside();
	}

	/// <summary>
	/// Clamps the ship to x in [-3.6, 3.6] and y in [-6.4, 6.4].
	/// </summary>
	private void toInside()
	{
		if (base.transform.position.x < -3.6f)
		{
			base.transform.position = new Vector3(-3.6f, base.transform.position.y, base.transform.position.z);
		}
		if (base.transform.position.x > 3.6f)
		{
			base.transform.position = new Vector3(3.6f, base.transform.position.y, base.transform.position.z);
		}
		if (base.transform.position.y < -6.4f)
		{
			base.transform.position = new Vector3(base.transform.position.x, -6.4f, base.transform.position.z);
		}
		if (base.transform.position.y > 6.4f)
		{
			base.transform.position = new Vector3(base.transform.position.x, 6.4f, base.transform.position.z);
		}
	}

	public void genDef()
	{
		// Keeps at most one shield object.
		if (this.defObject == null)
		{
			this.defObject = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Character/HUDUN"), base.transform.position, Quaternion.identity) as GameObject);
		}
	}

	public void disposeDef()
	{
		if (this.defObject != null)
		{
			UnityEngine.Object.Destroy(this.defObject);
			this.defObject = null;
		}
	}

	public void addHp()
	{
		// Adds 4 hp capped at hpMax, then sizes the health bar proportionally; hp 6 of 10 gives 60
		// percent of MAX_SIZE, truncated by the int cast.
		this.hp += 4f;
		if (this.hp >= this.hpMax)
		{
			this.hp = this.hpMax;
		}
		BattleManager.instance.clip.isBlood = true;
		BattleManager.instance.clip.size = (int)(BattleManager.instance.clip.MAX_SIZE * this.hp / GameManager.getInstance().playerControl.hpMax);
	}

	private void updateSkillPos()
	{
		// The skill effect follows the ship for every id except "1".
		if (!this.id.Equals("1"))
		{
			if (this.skillAnim != null)
			{
				this.skillAnim.transform.position = base.transform.position;
			}
		}
	}

	public void userSkill()
	{
		BackGround.isShake = true;
		this.skillAnim = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Character/" + GameManager.getInstance().getSelectCharacter().skillId), base.transform.position, Quaternion.identity) as GameObject);
		GameMangerInit.musicManager.playSkill();
		// Id "2" keeps movement control during its skill; every other id loses it.
		if (!this.id.Equals("2"))
		{
			this.outOfcontrol = true;
		}
		this.isSkill = true;
		this.setSuperBullets(false);
	}

	public void Hurt(float damage)
	{
		// Hp never goes below 0; the red screen effect is created only when none exists.
		this.hp -= damage;
		if (this.hp < 0f)
		{
			this.hp = 0f;
		}
		BackGround.isShake = true;
		if (this.redScreen == null)
		{
			this.redScreen = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Background/RedScreen"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject);
		}
		// Death is checked on GameManager's player instance, not on this.
		if (GameManager.getInstance().playerControl.hp <= 0f)
		{
			this.Dead();
		}
	}

	/// <summary>
	/// Clears gifts and skill state and moves the ship to y -12, below the screen. It also resets
	/// riseTime so showRise replays the slow motion and clears showRecharge so Rise can start a new
	/// purchase.
	/// </summary>
	public void Dead()
	{
		this.hp = 0f;
		GameMangerInit.freeGifts(GameManager.getInstance().giftUses);
		GameManager.getInstance().giftUses = new System.Collections.Generic.Dictionary<string, GiftUse>();
		UnityEngine.Object.Destroy(this.skillAnim);
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/explosion"), base.transform.position, Quaternion.identity);
		base.gameObject.transform.position = new Vector3(0f, -12f, 0f);
		this.isDead = true;
		this.skillAnim = null;
		this.isSkill = false;
		this.outOfcontrol = false;
		this.riseTime = 0f;
		PlayerControl.showRecharge = false;
	}

	/// <summary>
	/// Opens the shop prompt once per showShop request; confirming starts the purchase from
	/// RechargeManager.
	/// </summary>
	public void ShowRecharge()
	{
		if (this.showShop)
		{
			this.showShop = false;
			Dialog.EnsureDelegate ensureCallback = new Dialog.EnsureDelegate(this.gotoFuckRecharge);
			Dialog.CancelDelegate cancelCallback = new Dialog.CancelDelegate(Payback.backDialog);
			MenuManager.showEnsureDialog(false, RechargeManager.getFuckPayString(), ensureCallback, cancelCallback);
		}
	}

	public void buySkill()
	{
		// With too little money only the shop prompt is requested, and timeStop stays true.
		if (GameManager.getInstance().money < RechargeManager.skillMoney)
		{
			this.showShop = true;
		}
		else
		{
			GameManager.getInstance().money -= RechargeManager.skillMoney;
			GameManager.getInstance().playerControl.userSkill();
			GameManager.getInstance().timeStop = false;
			GameManager.getInstance().openBskill = false;
		}
	}

	public void buyblood()
	{
		if (GameManager.getInstance().money < RechargeManager.bloodMoney)
		{
			UnityEngine.Debug.Log("?");
			this.showShop = true;
		}
		else
		{
			GameManager.getInstance().money -= RechargeManager.bloodMoney;
			GameManager.getInstance().playerControl.addHp();
			GameManager.getInstance().timeStop = false;
			GameManager.getInstance().openBlood = false;
		}
	}

	public void buyDef()
	{
		if (GameManager.getInstance().money < RechargeManager.defMoney)
		{
			this.showShop = true;
		}
		else
		{
			GameManager.getInstance().money -= RechargeManager.defMoney;
			new GameObject().AddComponent<GiftUse>().init(GameManager.getInstance().getItemDef());
			// Uses up a temporary shield item if one exists, otherwise a pack item.
			if (!GameManager.getInstance().removeTempItem(GameManager.Item.TYPE_DEF))
			{
				GameManager.getInstance().removePackItem(GameManager.Item.TYPE_DEF);
			}
			GameManager.getInstance().playerControl.genDef();
			GameManager.getInstance().timeStop = false;
			GameManager.getInstance().openBprotect = false;
		}
	}

	public void Rise()
	{
		// Only starts purchase 101 once per death; the revival itself happens in GenRise.
		if (this.isDead && !PlayerControl.showRecharge)
		{
			RechargeManager.recharge(101);
			PlayerControl.showRecharge = true;
		}
	}

	public void GenRise()
	{
		// Closes the dialog, clears death, and resets hp and position through init. It also grants
		// a shield and restores normal time.
		Dialog.closeDialog = true;
		this.isDead = false;
		this.init();
		new GameObject().AddComponent<GiftUse>().init(GameManager.getInstance().getItemDef());
		GameManager.getInstance().playerControl.genDef();
		Time.timeScale = 1f;
	}

	public void gotoRecharge()
	{
		GameManager.getInstance().timeStop = true;
		MenuManager.instance.openInBattle("Recharge");
	}

	public void Back()
	{
		// Restores timeScale first so the loaded scene does not start frozen.
		Time.timeScale = 1f;
		GameManager.getInstance().loadScence = "level0";
		Application.LoadLevel("loading");
	}

	/// <summary>
	/// Cancel handler for the buy dialogs: clears every buy flag and unpauses.
	/// </summary>
	public void goon()
	{
		GameManager.getInstance().openBskill = false;
		GameManager.getInstance().openBprotect = false;
		GameManager.getInstance().openBlood = false;
		GameManager.getInstance().timeStop = false;
	}

	public void LoadDef()
	{
		// Uses an owned shield item like buyDef without payment; with none it sets openBprotect so
		// RechargeManager.backInBattle can reopen the purchase dialog.
		if (this.isDef)
		{
			return;
		}
		if (GameManager.getInstance().getItemCount(GameManager.Item.TYPE_DEF) > 0)
		{
			new GameObject().AddComponent<GiftUse>().init(GameManager.getInstance().getItemDef());
			if (!GameManager.getInstance().removeTempItem(GameManager.Item.TYPE_DEF))
			{
				GameManager.getInstance().removePackItem(GameManager.Item.TYPE_DEF);
			}
			GameManager.getInstance().playerControl.genDef();
		}
		else
		{
			GameManager.getInstance().openBprotect = true;
			this.BuyDefDialog();
		}
	}
}
