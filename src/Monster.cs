/*
 * Drives one enemy. initMonster sets hit points, path, fire patterns and drops, and precomputes
 * per-axis speeds. Update either runs a straight path (spawn to target, optional wait, then out to
 * lastPos, where it is destroyed) or a circle around the spawn point, and fires while allowed.
 * Hurt flashes the sprites red and, at zero hp, either destroys a normal monster through Destoryer
 * or starts the boss death: shaking, an explosion, no more spawns, and all bullets cleared. The
 * boss is then only destroyed once the static bossFinal flag is seen. Destoryer pays out money and
 * score and drops gifts.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// 主要是初始化怪的类型，然后怪的射击模式
/// </summary>
public class Monster : MonoBehaviour
{

    /// <summary>
    /// Values of moveType chosen in Update; any other value leaves the monster still.
    /// </summary>
    private const int MOVE_LINE = 0;
    private const int MOVE_CIRCLE = 1;
    /// <summary>
    /// Current angle on the circle path, starting at 90, which is directly above the spawn point.
    /// </summary>
    float degrees = 90f;
    /// <summary>
    /// moveTag states: TAG_TAGRET (0) heading to targetPos, TAG_WAIT (1) parked at the target,
    /// TAG_LAST (2) leaving toward lastPos.
    /// </summary>
    private int TAG_WAIT = 1;
    private int TAG_LAST = 2;
    /// <summary>
    /// Cleared on every unpaused Update, so it holds for at most one frame.
    /// </summary>
    public bool isLock;
    /// <summary>
    /// True until initMonster runs; until then Update neither moves nor fires.
    /// </summary>
    private bool isPreview = true;
    public float hp;

    public int hpMax;

    public int moveType;

    public float speed;

    public Vector3 targetPos;

    public Vector3 lastPos;

    public bool animPlay;

    public float targetDelay;

    /// <summary>
    /// bulletId, bulletDelay, bulletTimes and reloadDelay are parallel arrays indexed by
    /// currentBulletIndex, one entry per fire pattern.
    /// </summary>
    public string[] bulletId;
    public float[] bulletDelay;
    public int[] bulletTimes;

    //掉落礼包
    public string[] dropIds;
    /// <summary>
    /// Percent chances, parallel to dropIds; each entry is rolled on its own in randomDropId.
    /// </summary>
    public float[] dropChances;

    //金币
    public int money;



    //换弹时间
    public float[] reloadDelay;
    /// <summary>
    /// Seconds spent reloading after the current pattern has used its shot count.
    /// </summary>
    private float reloadCount;

    /// <summary>
    /// currentBulletDelay counts seconds since the last volley; currentBulletTime counts volleys
    /// fired in the current pattern.
    /// </summary>
    private int currentBulletIndex;

    private float currentBulletDelay;

    private int currentBulletTime;

    //---------

    public Vector3 localPostion;

    /// <summary>
    /// Index into MonsterManager.monsterSpawns; also compared against BORN_LEFT to choose the
    /// circle direction.
    /// </summary>
    public int bornPos;

	public Transform mTransform;

	public Transform boTransform;
    public Transform giftTransform;
    //共有的运动参数
    private float tSpeedX;
    /// <summary>
    /// Per-axis speeds from spawn to target (t) and from target to lastPos (l), set up so both axes
    /// arrive together.
    /// </summary>
    private float tSpeedY;
    //消失时候运动的参数，仅仅是直线
    private float lSpeedX;
    private float lSpeedY;
    /// <summary>
    /// Color.clear marks "not captured yet"; the first hit stores the sprite's real colour here.
    /// </summary>
    private Color oldColor = Color.clear;
    private Color newColor = new Color(1, 0, 0, 1);

    /// <summary>
    /// Starts at 0, which is TAG_TAGRET, so each monster first moves to its target.
    /// </summary>
    private int moveTag;
    private int TAG_TAGRET = 0;

    /// <summary>
    /// Seconds spent parked at the target, compared with targetDelay.
    /// </summary>
    private float delayCount;

    private Animator anim;
    /// <summary>
    /// Cleared when time stops; once cleared, Update sets the animator speed back to 1 on each
    /// later frame.
    /// </summary>
    private bool aPlay = true;
	public Transform child;
    /// <summary>
    /// Vertical offsets applied one per 0.05 s step during the boss death shake, in a loop; they
    /// sum to zero, so a full cycle ends at the starting height.
    /// </summary>
    private float[] shakes = new float[] { 0.1f, -0.1f, 0.2f, -0.2f, 0.08f, -0.08f, 0f };
    /// <summary>
    /// Length of the red hit flash in seconds, reloaded each time the flash ends.
    /// </summary>
    private float time = 0.05f;
    bool colorTrans;

    bool isShake = false;
    float shakeTimer = 0;
    int shakeIndex = 0;

    /// <summary>
    /// Static, so it is shared by all monsters; the shaking boss checks it on each shake step, then
    /// clears it and destroys itself.
    /// </summary>
    public static bool bossFinal = false;

    /// <summary>
    /// Set when hp reaches zero; stops firing, but a dying boss keeps moving.
    /// </summary>
    bool isDead = false;
    void Start()
    {
        mTransform = this.transform;
		//初始化子节点
		foreach(Transform t in this.transform){
			// child ends up as the last direct child; the animator, flashes, shots and bounds
			// checks all use it.
			child = t;
		}
        this.anim = child.GetComponent<Animator>();
    }
    GameObject bossExp;
    public bool isBoss;
    /// <summary>
    /// 初始化monster.
    /// </summary>
    public void initMonster(string name,int hp, int moveType, int bornPos, float speed, UnityEngine.Vector3 targetPos, UnityEngine.Vector3 lastPos, float targetDelay, bool animPlay, string[] bulletId,
        string[] bulletDelay, string[] bulletTimes,float[] reloadDelay, string[] dropIds, float[] dropChances, int money)
    {
        // Leaving preview mode here is what lets Update start moving and firing.
        this.isPreview = false;

        this.hp = hp;
        
        this.hpMax = hp;

        this.moveType = moveType;
        // Movement vectors below are computed from this spawn point, not from the transform's
        // current position.
        this.localPostion = MonsterManager.monsterSpawns[bornPos];
        this.bornPos = bornPos;

        this.speed = speed;

        this.targetPos = targetPos;

        this.lastPos = lastPos;

        this.targetDelay = targetDelay;

        this.animPlay = animPlay;

        this.dropIds = dropIds;

        this.dropChances = dropChances;
        
        this.bulletId = bulletId;
   

        this.reloadDelay = reloadDelay;

        this.money = money;

        // Any name containing "boss", in any case, marks the monster as a boss.
        if (name.ToLower().Contains("boss"))
        {
            this.isBoss = true;
        }

        if (bulletDelay != null)
        {
            this.bulletDelay = new float[bulletDelay.Length];

            for (int i = 0; i < bulletDelay.Length; i++)
            {
                // Parsed with invariant culture, so "0.5" reads the same on every locale; text
                // that is not a number throws.
                this.bulletDelay[i] = float.Parse(bulletDelay[i], CultureInfo.InvariantCulture);
            }
        }

        if (bulletTimes != null)
        {
            this.bulletTimes = new int[bulletTimes.Length];
            for (int i = 0; i < bulletTimes.Length; i++)
            {
                this.bulletTimes[i] = int.Parse(bulletTimes[i]);
            }
        }

        // The larger axis moves at full speed and the other is scaled to arrive at the same
        // moment. For example, spawn (0,5), target (2,1), speed 4: y is larger, so tSpeedY = -4,
        // time = 1 s and tSpeedX = 2. When the positions match, m defaults to 1 to avoid dividing
        // by zero.
        if (this.localPostion.x == this.targetPos.x)
        {
            float m = (this.targetPos.y - this.localPostion.y) == 0 ? 1 : (this.targetPos.y - this.localPostion.y) / Mathf.Abs(this.targetPos.y - this.localPostion.y);
            this.tSpeedX = 0;
            this.tSpeedY = this.speed * m;
        }

        else if (this.localPostion.y == this.targetPos.y)
        {
            float m = (this.targetPos.x - this.localPostion.x) == 0 ? 1 : (this.targetPos.x - this.localPostion.x) / Mathf.Abs(this.targetPos.x - this.localPostion.x);
            this.tSpeedX = this.speed * m;
            this.tSpeedY = 0;
        }
        else if (Mathf.Abs(localPostion.y - targetPos.y) > Mathf.Abs(localPostion.x - targetPos.x))
        {
            float m = (this.targetPos.y - this.localPostion.y) == 0 ? 1 : (this.targetPos.y - this.localPostion.y) / Mathf.Abs(this.targetPos.y - this.localPostion.y);
            this.tSpeedY = this.speed * m;
            float time = (targetPos.y - localPostion.y) / this.tSpeedY;
            this.tSpeedX = (targetPos.x - localPostion.x) / time;
        }
        else {
            float m = (this.targetPos.x - this.localPostion.x) == 0 ? 1 : (this.targetPos.x - this.localPostion.x) / Mathf.Abs(this.targetPos.x - this.localPostion.x);
            this.tSpeedX = this.speed * m;
            float time = (targetPos.x - localPostion.x) / this.tSpeedX;

            this.tSpeedY = (targetPos.y - localPostion.y) / time;

        }

        // Same scheme for the exit leg, from targetPos to lastPos.
        if (this.lastPos.x == this.targetPos.x)
        {
            float m = (this.lastPos.y - this.targetPos.y) == 0 ? 1 : (this.lastPos.y - this.targetPos.y) / Mathf.Abs(this.lastPos.y - this.targetPos.y);
            this.lSpeedX = 0;
            this.lSpeedY = this.speed * m;
        }

        else if (this.lastPos.y == this.targetPos.y)
        {
            float m = (this.lastPos.x - this.targetPos.x) == 0 ? 1 : (this.lastPos.x - this.targetPos.x) / Mathf.Abs(this.lastPos.x - this.targetPos.x);
            this.lSpeedX = this.speed * m;
            this.lSpeedY = 0;
        }
        else if (Mathf.Abs(this.lastPos.y - this.targetPos.y) > Mathf.Abs(this.lastPos.x - this.targetPos.x))
        {
            float m = (this.lastPos.y - this.targetPos.y) == 0 ? 1 : (this.lastPos.y - this.targetPos.y) / Mathf.Abs(this.lastPos.y - this.targetPos.y);
            this.lSpeedY = this.speed * m;
            float time = (this.lastPos.y - this.targetPos.y) / this.lSpeedY;
            this.lSpeedX = (this.lastPos.x - this.targetPos.x) / time;
        }
        else {
            float m = (this.lastPos.x - this.targetPos.x) == 0 ? 1 : (this.lastPos.x - this.targetPos.x) / Mathf.Abs(this.lastPos.x - this.targetPos.x);
            this.lSpeedX = this.speed * m;
            float time = (this.lastPos.x - this.targetPos.x) / this.lSpeedX;

            this.lSpeedY = (this.lastPos.y - this.targetPos.y) / time;

        }
            if(isBoss){
                // A count this high fails the "fewer than times" check in fire, so a boss fires
                // nothing until changeBullet resets the pattern.
                this.currentBulletTime =999999;
               
                BattleManager.boss = this;   
            }

    }


    private void backColor()
    {
        if (this.colorTrans)
        {
            this.time -= Time.deltaTime;
            if (this.time <= 0)
            {
                this.time = 0.05f;
                this.backColor(child);
                this.colorTrans = false;
            }
        }
    }
  
   

    // Update is called once per frame
    void Update()
    {
        // While time is stopped the animator freezes and nothing else runs.
        if (GameManager.getInstance().timeStop)
        {
            if (this.anim != null)
            {
                this.anim.speed = 0;
                this.aPlay = false;
            }
            return;
        }
        if (!aPlay && this.anim != null)
        {
            this.anim.speed = 1;

        }
        // Skipped when paused by time scale or when no time has passed, so movement and timers
        // never step by zero.
        if ((UnityEngine.Time.timeScale == 0 || UnityEngine.Time.deltaTime == 0))
        {
            return;
        }
        if (isPreview == true)
        {
            return;
        }
        if (this.isLock)
        {
            isLock = false;
        }
        // Keeps the background shaking on each frame while a dead boss is on screen.
        if (isBoss && isDead)
        {
            BackGround.isShake = true;
        }
        switch (moveType)
        {
            case MOVE_LINE: { this.moveLine(); break; }
            case MOVE_CIRCLE: { this.moveCircle(); break; }
        }
        if (!isDead)
        {
            this.fire();
        }
        // Flash restore and shake run after movement, so the shake offset is applied on top of
        // this frame's position.
        this.backColor();
        this.Shake();
    }

    private void Shake()
    {
        if (this.isShake)
        {
            this.shakeTimer += Time.deltaTime;
            if (this.shakeTimer > 0.05f)
            {
                this.shakeTimer = 0;
                // Moves the child, not the root, so the path position is untouched; the explosion
                // follows the child.
                this.child.transform.position = new Vector3(this.child.transform.position.x, this.child.transform.position.y + this.shakes[this.shakeIndex], this.child.transform.position.z);
                this.bossExp.transform.position = this.child.transform.position;
                this.shakeIndex = (this.shakeIndex + 1) % this.shakes.Length;
                if (bossFinal)
                {
                    bossFinal = false;   
                    //停止shake
                    this.shakeTimer = 0;
                    this.shakeIndex = 0;
                    this.isShake = false;
                    this.Destoryer();
                }   
            }
        }
    }
    /// <summary>
    /// 在屏幕内
    /// </summary>
    /// <returns></returns>
    public bool inScreen(){
        // Visible bounds are fixed world coordinates: x within ±3.6, y within ±6.4, checked on the
        // child's position.
        if (this.child.transform.position.x > -3.6)
        {
            if (this.child.transform.position.x < 3.6)
            {
                if (this.child.transform.position.y < 6.4)
                {
                    if (this.child.transform.position.y > -6.4)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    //------------------怪物主要是发射子弹
    private void fire()
    {
        // Monsters with a nonzero targetDelay fire only while parked at the target; with a zero
        // delay they fire on every leg.
        if (this.targetDelay == 0 || this.moveTag == TAG_WAIT)
        {
            // Off screen, the volley timer does not advance at all.
            if (this.inScreen() && this.bulletId != null && this.currentBulletIndex < this.bulletId.Length)
            {
                string name = this.bulletId[this.currentBulletIndex];
                //获取当前发射时间；
                float delay = this.bulletDelay[this.currentBulletIndex];
                int times = this.bulletTimes[this.currentBulletIndex];

                //发射量小于发射限制
                if (this.currentBulletTime < times)
                {
                    //当前时间大于时间间隔
                    this.currentBulletDelay += Time.deltaTime;
                    // A pattern with delay 0.5, times 3 and reload 2 fires at 0.5, 1.0 and 1.5 s,
                    // then after 2 s of reload moves to the next pattern, wrapping round.
                    if (this.currentBulletDelay >= delay)
                    {
                        //获取对应的b发射单位
                        GameManager.BulletNode bulletNode = GameManager.getInstance().bulletRes[name];
                        // Each entry of the bullet node spawns one prefab, aimed by its rotation
                        // around the z axis.
                        for (int i = 0; i < bulletNode.bullets.Length; i++)
                        {
                            //创建旋转角度
                            Quaternion q = Quaternion.AngleAxis(bulletNode.rotations[i], new Vector3(0, 0, 1));
                            GameObject pb = (GameObject)Instantiate(Resources.Load("Prefabs/Bullets/" + bulletNode.bullets[i]), child.position, q);
                            MonsterBullet component = pb.GetComponent<MonsterBullet>();
                            // Three prefab layouts are handled: MonsterBullet on the root, on each
                            // child of the root, or on each child of the first child. Every bullet
                            // goes into bulletList so it can be cleared in bulk.
                            if (component == null)
                            {
                                if (pb.transform.GetChild(0).GetComponent<MonsterBullet>() == null)
                                {
                                    foreach (Transform t in pb.transform.GetChild(0))
                                    {
                                        MonsterBullet re = t.GetComponent<MonsterBullet>();
                                        GameManager.getInstance().bulletList.Add(t.gameObject);
                                        re.initBullet(i, bulletNode.speeds[i], bulletNode.curves[i], bulletNode.angles[i], bulletNode.range, bulletNode.damage[i],
                                            child, "monsterbullet", bulletNode.bullets.Length, bulletNode.off, new Vector2(t.position.x, 0));
                                    }
                                }
                                else
                                {
                                    foreach (Transform t in pb.transform)
                                    {
                                        MonsterBullet re = t.GetComponent<MonsterBullet>();
                                        GameManager.getInstance().bulletList.Add(t.gameObject);
                                        re.initBullet(i, bulletNode.speeds[i], bulletNode.curves[i], bulletNode.angles[i], bulletNode.range, bulletNode.damage[i],
                                            child, "monsterbullet", bulletNode.bullets.Length, bulletNode.off, new Vector2(t.position.x, 0));
                                    }

                                }
                            }
                            else
                            {
                                GameManager.getInstance().bulletList.Add(pb);
                                component.initBullet(i, bulletNode.speeds[i], bulletNode.curves[i], bulletNode.angles[i], bulletNode.range, bulletNode.damage[i],
                                    child, "monsterbullet", bulletNode.bullets.Length, bulletNode.off, Vector2.zero);
                            }
                        }
                        this.currentBulletTime++;
                        this.currentBulletDelay = 0;
                    }
                }
                else if (!isBoss)
                {
                    // Bosses never reload or change pattern here; they rely on changeBullet.
                    this.reloadCount += Time.deltaTime;
                    if (this.reloadCount >= this.reloadDelay[this.currentBulletIndex])
                    {
                        this.currentBulletTime = 0;
                        this.reloadCount = 0;
                        this.currentBulletIndex = (this.currentBulletIndex + 1) % this.bulletId.Length;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches to a pattern and resets its shot count and timer; this is the only way a boss
    /// starts firing.
    /// </summary>
    public void changeBullet(int index)
    {
        this.currentBulletIndex = index;
        this.currentBulletDelay = 0;
        this.currentBulletTime = 0;
    }


    private void moveLine()
    {
        // Each step is clamped so the monster stops exactly on the target instead of overshooting.
        if (this.moveTag == TAG_TAGRET)
        {
            float disX = this.tSpeedX * Time.deltaTime;
            float disY = this.tSpeedY * Time.deltaTime;
            if (this.tSpeedX > 0)
            {
                if (mTransform.position.x + disX > this.targetPos.x)
                {
                    disX = this.targetPos.x - mTransform.position.x;
                }
            }
            else
            {
                if (mTransform.position.x + disX < this.targetPos.x)
                {
                    disX = this.targetPos.x - mTransform.position.x;
                }
            }
            if (tSpeedY > 0)
            {
                if (mTransform.position.y + disY > this.targetPos.y)
                {
                    disY = this.targetPos.y - mTransform.position.y;
                }
            }
            else
            {
                if (mTransform.position.y + disY < this.targetPos.y)
                {
                    disY = this.targetPos.y - mTransform.position.y;
                }
            }
            // Both steps are zero only once the monster already sits on the target, so arrival is
            // seen one frame after reaching it.
            if (disX == 0 && disY == 0)
            {
                this.moveTag = TAG_WAIT;
                if (animPlay && this.anim != null)
                {
                    this.anim.SetTrigger("move");
                }
            }
            mTransform.Translate(disX, disY, 0);
        }
        else if (this.targetDelay != -1)
        {
            // A targetDelay of -1 keeps the monster parked forever; for other values the wait
            // counts only after arrival.
            if (this.delayCount < this.targetDelay)
            {

                this.delayCount += Time.deltaTime;
                if (this.delayCount >= this.targetDelay)
                {
                    // With a zero delay this branch never runs, so the monster leaves straight
                    // away without its animation being reset.
                    this.moveTag = TAG_LAST;
					if (animPlay && this.anim != null) {
						this.anim.SetTrigger("idle");
						this.anim.SetBool ("move",false);
					}
                }

            }
            if (this.delayCount >= this.targetDelay)
            {

                float disX = this.lSpeedX * Time.deltaTime;
                float disY = this.lSpeedY * Time.deltaTime;
                if (lSpeedX > 0)
                {
                    if (mTransform.position.x + disX > this.lastPos.x)
                    {
                        disX = this.lastPos.x - mTransform.position.x;
                    }
                }
                else
                {
                    if (mTransform.position.x + disX < this.lastPos.x)
                    {
                        disX = this.lastPos.x - mTransform.position.x;
                    }
                }
                if (lSpeedY > 0)
                {
                    if (mTransform.position.y + disY > this.lastPos.y)
                    {
                        disY = this.lastPos.y - mTransform.position.y;
                    }
                }
                else
                {
                    if (mTransform.position.y + disY < this.lastPos.y)
                    {
                        disY = this.lastPos.y - mTransform.position.y;
                    }
                }
                mTransform.Translate(disX, disY, 0);
                // Arriving at lastPos destroys the monster without any reward or drop.
                if (disX == 0 && disY == 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Linear search; returns false for an empty array.
    /// </summary>
    public static bool inArray(int pos,int[] array){
        foreach(int e in array){
            if(pos == e){
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Circles radius 5 around the spawn point from 90 degrees, turning speed degrees a second one
    /// way for left spawns and the other way otherwise, and is destroyed after 360 degrees.
    /// </summary>
    private void moveCircle()
    {
        // The angle is turned into radians before it is updated, so each frame places the monster
        // at the previous frame's angle.
        float radian = Mathf.PI * degrees / 180f;
        if (inArray(this.bornPos, MonsterManager.BORN_LEFT))
        {
            this.degrees -= speed * Time.deltaTime;
        }
        else
        {
            this.degrees += speed * Time.deltaTime;
        }
        float r = 5;
        float dx = Mathf.Cos(radian) * r;
        float dy = Mathf.Sin(radian) * r;
        // The position is set absolutely from the spawn point, so whatever the transform held
        // before is discarded.
        mTransform.position = new Vector3(this.localPostion.x + dx, this.localPostion.y + dy, this.transform.position.z);
        if (inArray(this.bornPos, MonsterManager.BORN_LEFT))
        {
            if (degrees < -270)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            if (degrees > 450)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Exact component equality, with no tolerance.
    /// </summary>
    bool CompareColor(Color color1, Color color2)
    {
        return color1.a == color2.a && color1.r == color2.r && color1.g == color2.g && color1.b == color2.b;
    }
    /// <summary>
    /// Walks every descendant depth first and restores only sprites that are exactly the flash red,
    /// leaving other tints alone.
    /// </summary>
    void backColor(Transform parent)
    {

        foreach (Transform child in parent)
        {
            SpriteRenderer sr = child.GetComponent<SpriteRenderer>();
            if (child.childCount > 0)
            {
                backColor(child);
            }
            if (sr == null)
            {
                continue;
            }
            else if (CompareColor(sr.color, this.newColor))
            {
                sr.color = this.oldColor;
            }

        }
    }
    void changeColor(Transform parent)
    {

        foreach (Transform child in parent)
        {
            SpriteRenderer sr = child.GetComponent<SpriteRenderer>();
            if (child.childCount > 0)
            {
                changeColor(child);
            }
            if (sr == null)
            {
                continue;
            }
            // Only the first sprite found on the first hit sets oldColor, so every sprite is later
            // restored to that one colour.
            if (this.oldColor == Color.clear)
            {
                this.oldColor = sr.color;
            }
            // Only sprites that match the captured colour are turned red.
            if (CompareColor(sr.color, this.oldColor))
            {
                sr.color = this.newColor;
            }
        }
    }
    public void Hurt(float damage)
    {
		// Damage is ignored once hp is at or below zero, so death handling runs only once.
		if (hp > 0) {
			hp -= damage;

			// A new hit during a flash does not restart the timer.
			if (!this.colorTrans) {
				this.colorTrans = true;
				this.changeColor (child);
			}
			if (hp <= 0) {
                isDead = true;
                // A boss is not destroyed here: it shakes with an explosion, spawning stops, and
                // all bullets are cleared. Destoryer runs later, from Shake, once bossFinal is
                // set.
                if (this.isBoss)
                {
                    
                    this.isShake = true;
                    this.bossExp = (GameObject)Instantiate(Resources.Load("Prefabs/Effect/Exp"), this.child.transform.position, Quaternion.identity);
                    MonsterManager.instance.stopGenMonster();
                    Skill.killAll();
                    foreach (GameObject obj in GameManager.getInstance().bulletList)
                    {
                        Destroy(obj);
                    }
                    GameManager.getInstance().bulletList = new System.Collections.ArrayList();
                }
                else
                {
                    GameObject.Destroy(this.bossExp);
                    this.Destoryer();
                }
			}
		}
    }

    public void Destoryer()
    {
        // Destroy takes effect at the end of the frame, so the rewards and drops below still run.
        Destroy(this.gameObject);
        if (this.isBoss)
        {
        }
        else
        {
            // A normal monster without a child returns here, before any reward or drop.
            if (this.child == null)
            {
                return;
            }
            Instantiate(Resources.Load("Prefabs/Effect/explosion"), this.child.transform.position, Quaternion.identity);
        }
        // Score gets 1.5 times the money, with integer division; money 7 gives 105 / 10 = 10.
        GameManager.getInstance().soccer += money*15/10;
        GameManager.getInstance().money += money;
        GameManager.getInstance().gold += money;
        GameManager.getInstance().kill++;
        if (this.isBoss)
        {
            System.Collections.ArrayList bulletList = GameManager.getInstance().bulletList;
            foreach (GameObject obj in bulletList)
            {
                Destroy(obj);
            }
            GameManager.getInstance().bulletList = new System.Collections.ArrayList();
            // Slows the game after a boss kill; Loading sets the time scale back to 1.
            Time.timeScale = 0.4f;
            GameManager.getInstance().playerControl.playRecord = 0f;
        }
        // Dropped after a boss clears the bullet list, so its own gifts stay.
        this.dropGift();
    }
    private void dropGift()
    {
        if (this.dropIds != null) {
            System.Collections.ArrayList idList = this.randomDropId();
            if(idList.Count>0){
                foreach (string id in idList)
                {
                    // One item is spawned per rolled id, at the child's position, and every pickup
                    // is added to bulletList.
                    GameManager.Item item = GameManager.getInstance().itemRes[id];
                    if (this.child == null)
                    {
                        continue;
                    }
                    GameObject pb = (GameObject)Instantiate(Resources.Load("Prefabs/Icon/" + item.prefab), this.child.transform.position, Quaternion.identity);
                    // Soccer pickups hold their Gift components on the children and disappear
                    // after 5 seconds if not collected.
                    if (item.type == GameManager.Item.TYPE_SOCCER)
                    {
                        foreach (Transform t in pb.transform)
                        {
                            Gift gift = t.transform.GetComponent<Gift>();
                            gift.init(item);
                        }
                        Destroy(pb, 5f);
                        GameManager.getInstance().bulletList.Add(pb);
                    }
                    else
                    {
                        Gift gift = pb.transform.GetComponent<Gift>();
                        gift.init(item);
                        GameManager.getInstance().bulletList.Add(pb);
                    }
                }
            }
		}
    }

	public System.Collections.ArrayList randomDropId(){
		System.Collections.ArrayList idList = new System.Collections.ArrayList();
		if (this.dropChances != null) {
			for (int i =0;i < this.dropChances.Length;i++) {
				// Random.Range with ints gives 0 to 99, so a chance of 30 succeeds 30% of the
				// time, 100 always and 0 never; several items can drop together.
				int num = Random.Range (0, 100);
				if (num < this.dropChances [i]) {
					idList.Add (this.dropIds[i]);
				}
			}
		}
		return idList;
	}
}
