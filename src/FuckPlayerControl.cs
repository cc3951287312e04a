/*
 * Drives the player ship in battle. It fires bullet patterns taken from the strengthen data for
 * its id and combined level, and moves by touch drag or arrow keys inside a fixed box. It also
 * runs a scripted fly-in and fly-out and handles damage, death, revival and in-battle purchases of
 * skill, blood and shield. Shared state sits on the GameManager singleton, whose timeStop and open
 * flags are cleared when a purchase or prompt ends. Levels are a saved base plus the in-battle
 * bonuses clevel and wlevel, and init or initPreview must set id before fire reads strengthen
 * data.
 */
using UnityEngine;

public class FuckPlayerControl : MonoBehaviour {

    /// <summary>
    /// A shadow prefab spawns once shadowTime reaches this value. Touch drags add frame time to
    /// shadowTime, while each held arrow key adds the full amount.
    /// </summary>
    private const float SHADOW_CREATE = 0.1f;
    public const int FLY_IN = 0;
    public const int FLY_STB = 1;
    public const int FLY_OUT = 2;
    public const int FLY_NONE = 3;
    /// <summary>
    /// -1 means no pass sequence is running, and Record only advances the timer when it differs
    /// from -1.
    /// </summary>
    public float playRecord = -1;
    public string id;
    private int speed = 5;
    private string action = string.Empty;
    private Vector3 offPos = Vector3.zero;
    private Vector2 previousPos = Vector2.zero;
    private Vector2 deltaPos = Vector2.zero;
    public bool  outOfcontrol;
    public bool isSkill;
    public bool isDead;
    private int flyDirect = 1;
    private float riseTime;
    /// <summary>
    /// rate times the pause after a burst, count holds the volleys fired in the current burst, and
    /// delay holds the time since the last volley.
    /// </summary>
    private float rate;
    private float count;
    private float delay;
    /// <summary>
    /// Selects the current fly-in stage in the four parallel arrays below; a value of 4 means the
    /// fly-in is over.
    /// </summary>
    private int index = 0;
    private float scale = 0.8f;
    /// <summary>
    /// Per stage, these arrays give the vertical speed, the scale change per second (halved when
    /// applied), the target y, and whether the stage ends on rising to or falling to that target.
    /// For example, stage 0 moves up at 10 units per second from the y of -8 set by init until y is
    /// at least -2.5.
    /// </summary>
    private float[] speeds = { 10, 2, -2, -3 };
    private float[] scales = { 1f, 0.2f, -0.2f, -1.2f };
    private float[] dests = { -2.5f, -2.0f, -2.5f, -3.5f };
    private bool[] ups = { true, true, false, false };
    public int clevel = 0;
    public int wlevel = 0;
    public int baseCLevel;
    public int baseWLevel;
    public float hp = 0;
    public float hpMax;
    private float shadowTime;
    private Transform child;
    public int isMagic;
    public bool isDef;
    private Touch touch;
    public bool isPreview;
    private GameObject defObject;
    private GameObject redScreen;
    /// <summary>
    /// Holds one of FLY_IN, FLY_STB, FLY_OUT or FLY_NONE; flyIn moves it to FLY_STB and flyOut to
    /// FLY_NONE.
    /// </summary>
    public int FLY_TYPE;
    public bool isSuperBullet;
    public Vector3 savedPos;
    private bool active = true;
    private bool riseDialog;
    private GameObject battleSuccessed;
    private GameObject superBullet;
    private GameObject skillAnim;
    /// <summary>
    /// Set by Rise so that pressing confirm again does not start a second revive payment.
    /// </summary>
    public static bool showRecharge = false;
    private bool showShop =false;
    // Use this for initialization
    public void initPreview(string id, int clevel)
    {
        // In preview mode id and clevel come from the caller instead of save data, and each bullet
        // fired is flagged with isPreview.
        isPreview = true;
        this.clevel = clevel;
        this.id = id;
       
    }


    /// <summary>
    /// When true, controlPlayer skips firing.
    /// </summary>
    public static bool stopFire=false;
    void Start()
    {
        // Requires an object tagged body to be present when Start runs.
        this.child = GameObject.FindGameObjectWithTag("body").transform;
        outOfcontrol = false;
    }

    void OnGUI()
    {
    }
	
	public void init(){
		// Base levels come from the current player's save, and clevel and wlevel stay on top of
		// them as bonuses. hp is filled to the maximum for the base level.
		baseCLevel = GameManager.getInstance().getCurrentPlayerSave().cStgLevel;
		baseWLevel = GameManager.getInstance().getCurrentPlayerSave().wStgLevel;
        hp = GameManager.getInstance().getCurrentCStrengthen(baseCLevel).hp;
        hpMax = GameManager.getInstance().getCurrentCStrengthen(baseCLevel).hp;
		// FLY_STB puts the ship at its resting y of -3.5. FLY_IN starts it below the screen at -8
		// so flyIn can carry it up. Other types keep the current position.
		if(FLY_TYPE==FLY_STB){
        	transform.position = new Vector3(0, -3.5f, 0);
		}else if(FLY_TYPE==FLY_IN){
			transform.position = new Vector3(0, -8f, 0);
		}
        // Overwrites any id set by initPreview with the selected player.
        id = GameManager.getInstance().selectPlayerId;
	}

    public void addItem( GameManager.Item item)
    {

        // Soccer items add straight to the counter. Level, magic and super-bullet items go to a
        // new GiftUse object that applies them, and shield and skill items are stored as temporary
        // items. Any other type is ignored.
        switch (item.type)
        {
            case GameManager.Item.TYPE_SOCCER:
                GameManager.getInstance().soccer += item.value;
                break;
            case GameManager.Item.TYPE_LEVEL:
            case GameManager.Item.TYPE_MAGIC:
            case GameManager.Item.TYPE_SUPERBULLET:

                GameObject gift = new GameObject();
                gift.AddComponent("GiftUse");
                GiftUse giftUse = gift.GetComponent<GiftUse>();
                giftUse.init(item);
			break;
		case GameManager.Item.TYPE_DEF:
		case GameManager.Item.TYPE_SKILL:
			GameManager.getInstance().addTempItem(item.type);
			break;
        }
    } 
    // Update is called once per frame
    void Update()
    {
        fire();
    }

    private void flyIn()
    {
        // Returns at once after every stage is done, so extra calls do nothing.
        if (index >= speeds.Length)
        {
            return;
        }
        transform.Translate(0, speeds[index] * Time.deltaTime, 0);
        // Scale changes at half the table rate, so stage 0 adds 0.5 per second to the starting
        // 0.8.
        scale += scales[index] * Time.deltaTime * 0.5f;
        transform.localScale = new Vector3(scale, scale, 0);
        // Rising stages end when y reaches the target from below, and falling stages end when y
        // reaches it from above.
        if (ups[index])
        {
            if (transform.position.y >= dests[index])
            {
                index++;
            }

        }
        else
        {
            if (transform.position.y <= dests[index])
            {
                index++;
            }
        }
        // After the last stage the ship becomes stationary. A gift code of 3 to 6 stored in
        // PlayerPrefs becomes an item, and the code is then reset to 0 so the gift is given only
        // once.
        if (index >= speeds.Length)
        {
            FLY_TYPE = FLY_STB;
            int gift = PlayerPrefs.GetInt("gift", 0);
            switch (gift)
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
            // Sets a fixed final scale instead of keeping the value built up frame by frame.
            transform.localScale = new Vector3(0.85f, 0.85f, 1);
        }
    }

    private void flyOut()
    {
        // Climbs at 6 units per second until y reaches 10. It then sets BattleManager.echoRecord,
        // ends the fly state and removes the pass effect made by PlayRecord.
        if (transform.position.y < 10)
        {
            transform.Translate(0, 6 * Time.deltaTime, 0);
        }
        else
        {
            BattleManager.echoRecord = true;
            FLY_TYPE = FLY_NONE;
            Destroy(battleSuccessed);
        }
        // Keeps the shield on the ship during fly-out, as controlPlayer does in normal play.
        if (defObject != null)
        {
            defObject.transform.position = transform.position;
        }
    }

    /// <summary>
    /// Effective level is the saved base plus the in-battle bonus; for example, base 3 with clevel
    /// 2 looks up level 5.
    /// </summary>
    public int getCStgLevel()
    {
        return baseCLevel + clevel;
    }

    public int getWStgLevel()
    {
        return baseWLevel + wlevel;
    }
    public float getCRate() {
        int cLevel =getCStgLevel();
        return GameManager.getInstance().getCStrengthen(id,cLevel).rate;
    }
    public float getWRate()
    {
        int wLevel = getWStgLevel();
        return GameManager.getInstance().getWStrengthen(id, wLevel).rate;
    }

    public GameManager.CStrengthen getCstg() { 
        int cLevel =getCStgLevel();
        return GameManager.getInstance().getCStrengthen(id,cLevel);
    }
    public GameManager.WStrengthen getWstg()
    {
        int wLevel = getWStgLevel();
        return GameManager.getInstance().getWStrengthen(id, wLevel);
    }
    
    /// <summary>
    /// Per-frame order is touch movement, firing, the touch shadow trail, and key movement, after
    /// which the shield and skill effect are moved onto the ship.
    /// </summary>
    private void controlPlayer() {
      
        if (!outOfcontrol) {
            touchControl();
        }

        if (!isSkill&&!FuckPlayerControl.stopFire)
        {
            fire();
        }
        // Only touch drags fill shadowTime here; keyControl does its own spawn check.
        if (shadowTime >= SHADOW_CREATE)
        {
            Transform shadow = Instantiate(Resources.Load("Prefabs/Character/shadow"+GameManager.getInstance().selectPlayerId), transform.position, transform.rotation) as Transform;
            shadowTime = 0;
        }
        if (!outOfcontrol)
        {
            keyControl();
        }
        if (defObject != null)
        {
            defObject.transform.position = transform.position;
        }
        updateSkillPos();
    
    }

    /// <summary>
    /// Cancel path of the shop prompt: it closes any open purchase prompt, clears timeStop and sets
    /// riseDialog.
    /// </summary>
    public void controlBack()
    {
        if (GameManager.instance.openBprotect || GameManager.instance.openBskill || GameManager.instance.openBlood)
        {
            GameManager.instance.openBprotect = false;
            GameManager.instance.openBskill = false;
            GameManager.instance.openBlood = false;
            GameManager.getInstance().timeStop = false;
        }
        riseDialog = true;
    }

    /// <summary>
    /// While time runs, this slows time to 0.3 until riseTime has gathered 0.3 s of scaled time,
    /// which is about one real second. It then pauses and, unless openRise is set, shows the paid
    /// revive prompt with Rise on confirm and Back on cancel. Once time is 0 further calls do
    /// nothing.
    /// </summary>
    public void showRise()
    {
        Dialog.isRise = true;
        if (Time.timeScale != 0)
        {
            if(riseTime<0.3f){
                riseTime+=Time.deltaTime;
                Time.timeScale=0.3f;
            }else if(!GameManager.getInstance().openRise) {
                GameManager.getInstance().openRise=false;
                Time.timeScale = 0;
                Dialog.EnsureDelegate ensureDelegate = Rise;
                Dialog.CancelDelegate cancelDelegate = Back;
                // The price shown is the revive amount divided by 100, so 200 shows as 2.
                MenuManager.showEnsureDialog(true,"花费" + RechargeManager.getRiseMoney() / 100f + "元立即复活", ensureDelegate, cancelDelegate,"fh");
            }
        }
    }

    private void PlayRecord()
    {
        // After 1 s, time returns to normal speed. After 3 s, if the player still has control, the
        // pass effect appears, fly-out starts and the timer goes back to -1, which stops Record
        // from calling this again. Without control, the timer keeps counting.
        playRecord += Time.deltaTime;
        if (playRecord > 3 && !outOfcontrol)
        {
            battleSuccessed = Instantiate(Resources.Load("Prefabs/Effect/PASS_1"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            FLY_TYPE = FLY_OUT;
            playRecord = -1;
        }
        else if (playRecord > 1)
        {
            Time.timeScale = 1;
        }
    }

    private void Record()
    {
        if (playRecord != -1)
        {
            PlayRecord();
        }
    }



    public void setSuperBullets(bool isFire)
    {
        // Resets the burst counters so the fire cycle starts fresh. The BJ effect appears only
        // when the mode turns on, while superBullet is destroyed in both cases.
        isSuperBullet = isFire;
        count = 0;
        rate = 0;
        if (isFire)
        {
            Instantiate(Resources.Load("Prefabs/Effect/BJ"), new Vector3(0, 0, 0), Quaternion.identity);
        }
        Destroy(superBullet);
    }

    private GameManager.SuperBullet getSuperBullets()
    {

        return GameManager.getInstance().superBullets[id];

    }


    public void fire()
    {
          // Burst cycle: while fewer than bulletTimes volleys have gone, one volley fires every
          // bulletDelay seconds, and then the ship waits rate seconds before count resets. For
          // example, bulletTimes 3, bulletDelay 0.1 and rate 0.5 give three volleys 0.1 s apart
          // and then a 0.5 s pause.
          if (count < 	getCstg().bulletTimes)
          {  
              
              delay += Time.deltaTime;
              if (delay >= getCstg().bulletDelay)
              {
                  // The pattern node for the effective level holds parallel arrays, one entry per
                  // bullet.
                  string bulletId = GameManager.getInstance().getCStrengthen(id, getCStgLevel()).bulletId;
				  

                  GameManager.BulletNode node = GameManager.getInstance().bulletRes[bulletId];
                  for (int i = 0; i < node.bullets.Length; i++)
                  {
					  // Each bullet spawns at the ship, turned about the z axis by its own angle
					  // in degrees.
					  Quaternion bulletRotation=Quaternion.AngleAxis(node.rotations[i], new Vector3(0, 0, 1));
                      GameObject bullet = Instantiate(Resources.Load("Prefabs/Bullets/"+node.bullets[i]), transform.position, bulletRotation) as GameObject;
                      MonsterBullet fuck = bullet.GetComponent<MonsterBullet>();
                      // Each bullet is registered in the shared bulletList, which holds every
                      // spawned bullet.
                      GameManager.getInstance().bulletList.Add(bullet);
                      fuck.isPreview = isPreview;
					 
                      fuck.initBullet(i, node.speeds[i], node.curves[i], node.angles[i], node.range, node.damage[i], transform, "playerbullet", node.bullets.Length, node.off, Vector2.zero);
                      fuck.fuckMe = true;
                      bullet.tag = "Untagged";
                  }
                  count++;
                  delay = 0;
              }
          }
          else
          {
              rate += Time.deltaTime;
              if (rate >= getCstg().rate)
              {
                  count = 0;
                  rate = 0;
              }
          }
    }

    private void touchControl()
    {
        // Only the first touch is read. deltaPos is the movement in screen pixels since the last
        // recorded position.
        deltaPos = Vector2.zero;
        if (Input.touches.Length > 0)
        {
            Touch touch = Input.touches[0];
            this.touch = touch;
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    action = "开始";
                    previousPos = touch.position;

                    break;
                case TouchPhase.Moved:
                    action = "移动";
                    // A zero previousPos means no start point after a release, so the first move
                    // only records the position.
                    if (previousPos != Vector2.zero)
                    {
                        deltaPos = touch.position - previousPos;
                        shadowTime+=Time.deltaTime;
                    }
                    previousPos = touch.position;
                    break;
                case TouchPhase.Stationary:
                    action = "停留";
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    action = "结束";
                    // On release the trail timer and start point are cleared so the next touch
                    // does not jump the ship.
                    shadowTime = 0;
                    deltaPos = Vector2.zero;
                    previousPos = Vector2.zero;
                    break;


            }

        }
        if (deltaPos != Vector2.zero)
        {
            if (deltaPos.x != 0 || deltaPos.y != 0)
            {
                // Converts the pixel delta to world units by projecting it and subtracting the
                // projection of the screen origin, so the camera offset cancels. For example, an
                // orthographic camera of size 6.4 on a 1280-pixel-high screen turns a 100-pixel
                // drag into 1 unit.
                offPos = Camera.main.ScreenToWorldPoint(new Vector3(deltaPos.x, deltaPos.y, 0));
                this.offPos.z = 0;
                Vector3 offPosZero = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
                this.offPos = offPos - new Vector3(offPosZero.x, offPosZero.y, 0);
                transform.position = new Vector3(transform.position.x + offPos.x, transform.position.y + offPos.y, transform.position.z + offPos.z);
                toInside();
            }
        }

    }

    private void keyControl()
    {
        // Arrow keys move the ship at speed units per second on each axis, and opposite keys
        // cancel. Each pressed arrow adds a full SHADOW_CREATE, so a shadow spawns every frame a
        // key is held.
        float deltaY = 0;
        float deltaX = 0;
        if (Input.GetKey(KeyCode.UpArrow))
        {
            shadowTime += SHADOW_CREATE;
            deltaY += speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            shadowTime += SHADOW_CREATE;
            deltaY -= speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            shadowTime += SHADOW_CREATE;
            deltaX -= speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            shadowTime += SHADOW_CREATE;
            deltaX += speed * Time.deltaTime;
        }
        
        if (shadowTime >= SHADOW_CREATE)
        {
            GameObject shadow = Instantiate(Resources.Load("Prefabs/Character/shadow"+GameManager.getInstance().selectPlayerId), transform.position, transform.rotation) as GameObject;
            shadowTime = 0;
        }
        // Translate works in local space, so a rotated ship would move along its own axes.
        transform.Translate(new Vector3(deltaX, deltaY, 0));
        toInside();
    }

    private void toInside()
    {
        // Clamps the ship into x in [-3.6, 3.6] and y in [-6.4, 6.4]; for example, x -4 becomes
        // -3.6.
        if (transform.position.x < -3.6f)
        {
            transform.position = new Vector3(-3.6f, transform.position.y, transform.position.z);
        }
        if (transform.position.x > 3.6f)
        {
            transform.position = new Vector3(3.6f, transform.position.y, transform.position.z);
        }

        if (transform.position.y < -6.4f)
        {
            transform.position = new Vector3(transform.position.x, -6.4f, transform.position.z);
        }
        if (transform.position.y > 6.4f)
        {
            transform.position = new Vector3(transform.position.x, 6.4f, transform.position.z);
        }
    }

    public void genDef()
    {
        // Only one shield object exists at a time, and repeated calls keep the first.
        if (defObject == null)
        {
            defObject = Instantiate(Resources.Load("Prefabs/Character/HUDUN"), transform.position, Quaternion.identity) as GameObject;
        }
    }

    public void disposeDef()
    {
        if (defObject != null)
        {
            // The field is nulled so genDef can create a new shield later.
            Destroy(defObject);
            defObject = null;
        }
    }
    public void addHp()
    {
        // Heals 4, capped at hpMax, then sets the health bar to MAX_SIZE times the health ratio,
        // truncated. For example, hp 6 of 10 with MAX_SIZE 100 gives 60.
        this.hp += 4;
        if (hp >= hpMax)
        {
            hp = hpMax;
        }
        BattleManager.instance.clip.isBlood=true;
        BattleManager.instance.clip.size=(int)(BattleManager.instance.clip.MAX_SIZE*hp/GameManager.getInstance().playerControl.hpMax);
    }

    private void updateSkillPos()
    {
        // The skill effect follows the ship except for id 1, whose effect stays where it spawned.
        if (!id.Equals("1"))
        {
            if (skillAnim != null)
            {                
                Vector3 pos=transform.position;
                skillAnim.transform.position = pos;
            }
        }
    }

    public void userSkill()
    {
        BackGround.isShake = true;
        Vector3 pos = transform.position;
        skillAnim = Instantiate(Resources.Load("Prefabs/Character/" + GameManager.getInstance().getSelectCharacter().skillId), pos, Quaternion.identity) as GameObject;
		GameMangerInit.musicManager.playSkill ();
        // Every id but 2 loses movement control while the skill runs. isSkill stops the normal
        // fire in controlPlayer, and super-bullet mode is switched off.
        if (!id.Equals("2"))
        {
            outOfcontrol = true;
        }
        isSkill = true;
        this.setSuperBullets(false);
    }

    public void Hurt(float damage)
    {
        // hp stops at 0. The red screen is created only when none exists, and death is checked on
        // GameManager's playerControl.
        hp -= damage;
        if (hp < 0)
        {
            hp = 0;
        }
        BackGround.isShake = true;
        if (redScreen == null)
        {
            redScreen = Instantiate(Resources.Load("Prefabs/Background/RedScreen"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        }
        if (GameManager.getInstance().playerControl.hp <= 0)
        {
            Dead();

        }
    }

    public void Dead()
    {
        // Releases active gifts and starts a new gift dictionary, then removes the skill effect.
        // The ship moves off screen to y -12 and stays alive, which lets GenRise reuse it.
        // riseTime is reset so the showRise slow-motion starts over.
        GameMangerInit.freeGifts(GameManager.getInstance().giftUses);
        GameManager.getInstance().giftUses = new System.Collections.Generic.Dictionary<string, GiftUse>();
        Destroy(skillAnim);
        Instantiate(Resources.Load("Prefabs/Effect/explosion"), transform.position, Quaternion.identity);
        gameObject.transform.position = new Vector3(0, -12, 0);
        isDead = true;
        skillAnim = null;
        isSkill = false;
        riseTime = 0;
        PlayerControl.showRecharge = false;
    }

    public void ShowRecharge()
    {
        // Shows the shop prompt that a failed purchase flagged. showShop is cleared first so the
        // prompt opens once per failure.
        if (showShop)
        {
            showShop = false;
            Dialog.EnsureDelegate ensureDelegate = RechargeManager.fuckRecharge;
            Dialog.CancelDelegate cancelDelegate = controlBack;
            MenuManager.showEnsureDialog(false,RechargeManager.getFuckPayString(), ensureDelegate, cancelDelegate);
        }
    }

    public void buySkill()
    {
        // Without enough money this only flags the shop prompt for ShowRecharge. Otherwise it
        // charges skillMoney, runs the skill on GameManager's playerControl and resumes battle.
        if (GameManager.getInstance().money < RechargeManager.skillMoney)
        {
            showShop = true;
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
        // Follows the same pattern as buySkill, with bloodMoney and addHp.
        if (GameManager.getInstance().money < RechargeManager.bloodMoney)
        {
            showShop = true;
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
            showShop = true;
        }
        else
        {
            GameManager.getInstance().money -= RechargeManager.defMoney;
            
            GameObject gift = new GameObject();
            gift.AddComponent("GiftUse");
            GiftUse giftUse = gift.GetComponent<GiftUse>();
            giftUse.init(GameManager.getInstance().getItemDef());
			// Uses up a temporary shield item first and falls back to the pack item when none was
			// removed.
			bool remove = GameManager.getInstance().removeTempItem(GameManager.Item.TYPE_DEF);
			if(!remove){
				GameManager.getInstance().removePackItem(GameManager.Item.TYPE_DEF);
			}
            GameManager.getInstance().playerControl.genDef();
            GameManager.getInstance().timeStop = false;
            GameManager.getInstance().openBprotect=false;
        }

    }

    public void Rise()
    {
        // Starts recharge request 101 only while dead and only once, because showRecharge blocks
        // repeats.
        if (isDead&&!showRecharge )
        {
            RechargeManager.recharge(101);

            showRecharge = true;
        }
    }
    public void GenRise() {
        // Revives the ship: init refills hp and sets the position by FLY_TYPE, then a shield gift
        // and shield object are added and time resumes.
        Dialog.closeDialog=true;
        isDead = false;
        this.init();
        GameObject gift = new GameObject();
        gift.AddComponent("GiftUse");
        GiftUse giftUse = gift.GetComponent<GiftUse>();
        giftUse.init(GameManager.getInstance().getItemDef());
        GameManager.getInstance().playerControl.genDef();
        Time.timeScale = 1;
    }

    public void gotoRecharge()
    {
        // Sets timeStop before opening the recharge menu in battle.
        GameManager.getInstance().timeStop = true;
        MenuManager.instance.openInBattle("Recharge");
       
       
    }

    public void Back()
    {
        // Time is reset to 1 first, because the revive prompt leaves it at 0.
        Time.timeScale = 1;
        GameManager.getInstance().loadScence = "level0";
        Application.LoadLevel("loading");
    }
    public void goon()
    {
        // Closes every purchase prompt and resumes battle without buying.
        GameManager.getInstance().openBskill = false;
        GameManager.getInstance().openBprotect = false;
        GameManager.getInstance().openBlood = false;
        GameManager.getInstance().timeStop = false;
    }

    public void LoadDef()
    {
        // When not already shielded, this uses an owned shield item, taking a temporary one first
        // and then one from the pack. With none owned, it opens the shield purchase prompt.
        if (!isDef)
        {
            if (GameManager.getInstance().getItemCount(GameManager.Item.TYPE_DEF) > 0)
            {
                GameObject gift = new GameObject();
                gift.AddComponent("GiftUse");
                GiftUse giftUse = gift.GetComponent<GiftUse>();
                giftUse.init(GameManager.getInstance().getItemDef());
			bool remove = GameManager.getInstance().removeTempItem(GameManager.Item.TYPE_DEF);
			if(!remove){
				GameManager.getInstance().removePackItem(GameManager.Item.TYPE_DEF);
				}
                GameManager.getInstance().playerControl.genDef();
            }
            else
            {
                GameManager.getInstance().openBprotect = true;
            }
        }

    }
	
}
