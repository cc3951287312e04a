/*
 * Moves one bullet each frame by its curve mode and removes it on leaving the play bounds or on
 * contact. initBullet sets speed, mode, tag and start position, and works out a fixed velocity
 * toward the player that monster-tagged tracking bullets fly on. Start finds the current monster
 * and records where it sits. Update then branches on curve. CURVE_CIRTRACK rewrites curve to
 * CURVE_CIRTRACK2 once it reaches the monster's height. OnTriggerEnter destroys the bullet by tag,
 * and a continuous beam instead spawns one hit effect, which Update keeps under the beam.
 */
using UnityEngine;

public class MonsterBullet : MonoBehaviour
{

	/**弹幕的形态*/
	public const int CURVE_LINE = 0;//直线
	public const int CURVE_CIRCLE = 1;//弧线
	public const int CURVE_TRACK = 2;//追踪
	public const int CURVE_PARALLEL = 3;//并列
	public const int CURVE_CONTINUOUS = 4;//连续
	public const int CURVE_QUICKEN = 5;//加速
	public const int CURVE_CIRTRACK = 6;//环绕追踪
	public const int CURVE_CIRTRACK2 = 7;//高分追踪

	/******子弹的类型***********/
	public const string STATE_PLAYER = "playerbullet";//主角子弹
	public const string STATE_WINMAN = "winmanbullet";//小伙子子弹
	public const string STATE_MONSTER = "monsterbullet";// 怪物的子弹

	public float range = 0.5f;
	public float speed;
	public int curve;
	public float angle;
	public float damage;
	//子弹的开始偏移位置
	public int offPos;
	//是否停止子弹的大小滑动
	private bool scaleStop;
	private float bulletScale = 0.1f;
	//和子弹追踪位置有关   tSpeed是最终的速度
	private float tSpeedX;
	private float tSpeedY;
	private float trackAngle;

	private int index;
	//和子弹并排有关
	private float parallelX;
	private Transform localTransform;
	//子弹的类型，目前只针对于连续弹幕
	public int state;
	private Transform lockTransform;
	private Monster monster;
	//是否是预览文件
	public bool isPreview;
	//是否是必杀技
	public bool isSuperBullet;
	private GameObject energyExp;
	//到怪物Y五分之一处
	private float halfY;

	private float R = 1f;
	private float a = 0.2f;
	private bool isLeft;

	public bool fuckMe;	
	private float rotTime;
	//发射点偏移
	private static Vector2[] offSets = {
		new Vector2(0,0),new Vector2(0,-2.22f),new Vector2(-1.66f,-1.74f),new Vector2(1.66f,-1.74f),
		new Vector2(-1.61f,-0.63f),new Vector2(1.61f,-0.63f),new Vector2(-2.39f,-1.29f),new Vector2(-0.7f,-1.67f),
		new Vector2(0.7f,-1.65f),new Vector2(2.52f,-1.29f),new Vector2(-1.15f,-1.16f),new Vector2(1.15f,-1.16f),
		new Vector2(0,-2.9f),new Vector2(-0.98f,-2.44f),new Vector2(0.98f,-2.44f),new Vector2(-0.46f,-1.15f),
		new Vector2(0.52f,-1.16f),new Vector2(-0.8f,-0.31f),new Vector2(0.8f,-0.3f),new Vector2(-0.66f,-0.069f),
		new Vector2(0.68f,-0.7f)
	};

	/*
	 * 初始化怪物在现场中五分之一的位置
	 */
	private void initGoal(){
		if (monster != null) {
			// Example: monster child at y 10 and bullet at y 0 gives halfY 2 and R 10/3, about
			// 3.33, and isLeft records which side of the bullet the monster is on.
			halfY = (monster.child.position.y - transform.position.y) / 5 + transform.position.y;
			R = (monster.child.position.y - transform.position.y)/3;
			if (monster.child.position.x < transform.position.x) {
				isLeft = true;
			} else {
				isLeft = false;
			}
		}
	}


	/// <summary>
	/// Called every frame by CURVE_CIRTRACK, so halfY minus the current y is always one fifth of
	/// the gap still left to the monster.
	/// </summary>
	private void initGoal1(){
		if (monster != null) {
			halfY = (monster.child.position.y - transform.position.y) / 5 + transform.position.y;
		}
	}


	void Start()
	{
		// The local monster is a GameObject, while this.monster holds its Monster component, which
		// track and initGoal read.
		GameObject monster = GameManager.getInstance().getMonster();
		if (monster != null) {
			this.monster = monster.GetComponent<Monster> ();
			this.lockTransform = this.monster.mTransform;
		}

		initGoal();

	}


	// Update is called once per frame
	void Update()
	{
		// While the game's time stop is active, the bullet freezes unless fuckMe is set.
		if (!fuckMe &&GameManager.getInstance().timeStop)
			return;
		switch (curve)
		{
			case CURVE_LINE://直线
				transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
				break;
			case CURVE_CIRCLE://弧线
				// angle is the turn in degrees per second.
				float angleTemp = angle * Time.deltaTime;
				transform.Rotate(new Vector3(0, 0, 1), angleTemp);
				transform.Translate (new Vector3 (0, -speed * Time.deltaTime, 0));
				break;
			case CURVE_CONTINUOUS://连续
				// The beam's y scale grows by 0.1 per frame, not per second, and stops at 1, or at
				// 0.4 in preview.
				float maxBulletscale = 1;
				if (isPreview) 
				{
					maxBulletscale = 0.4f;
				}
				if (this.bulletScale < maxBulletscale && !scaleStop) 
				{
					this.bulletScale += 0.1f;
					if (bulletScale > 1) 
					{
						bulletScale =1;
					}
					transform.localScale = new Vector3(transform.localScale.x,bulletScale,1);
					scaleStop = false;
				}
				if (transform != null && localTransform != null) 
				{
					// The beam is pinned to the shooter's transform every frame, and its hit
					// effect follows only in x.
					transform.position = localTransform.position;
					if (energyExp != null) 
					{
						energyExp.transform.position = new Vector3(localTransform.position.x,energyExp.transform.position.y,0);

					}
				}
				break;
			case CURVE_TRACK://追踪
				// Monster bullets keep the constant velocity set in initBullet; all other tags
				// steer toward the monster, or toward (0, 8) if there is none.
				if (transform.tag.Equals(STATE_MONSTER)) 
				{
					transform.Translate(new Vector3(this.tSpeedX * Time.deltaTime, this.tSpeedY * Time.deltaTime, 0));	
				} 
				else 
				{
					float curAngle = 0;
					if (monster != null) 
					{
						curAngle = track(transform.position,monster.child.position);
					}
					else 
					{
						curAngle = track(transform.position,new Vector3(0,8,0));
					}
					// The offset of 90 turns the local y axis toward the target angle, and
					// movement is along local y scaled by -speed.
					Quaternion rot = Quaternion.AngleAxis(curAngle - 90, new Vector3(0, 0, 1));
					// The blend factor 10 * deltaTime closes about a sixth of the remaining turn
					// per frame at 60 fps.
					transform.rotation = Quaternion.Slerp(transform.rotation, rot, 10 * Time.deltaTime);
					transform.Translate (new Vector3 (0, -speed * Time.deltaTime, 0));
				}
				break;
			case CURVE_PARALLEL://并排
				// x stays locked to parallelX and y moves in world space, so the bullet's rotation
				// has no effect here.
				float parY = this.transform.position.y - this.speed * Time.deltaTime;
				transform.position = new Vector3(this.parallelX,parY,this.transform.position.z);
				break;
			case CURVE_QUICKEN://加速
				// a grows by 0.2 per second and speed by a per second; the extra
				// Mathf.Sqrt(deltaTime) * a term adds about 0.025 units in a 1/60 s frame while a
				// is 0.2.
				transform.Translate (new Vector3 (0, -speed * Time.deltaTime - Mathf.Sqrt(Time.deltaTime) * a, 0));
				a = a + 0.2f * Time.deltaTime;
				speed = speed + a * Time.deltaTime;
				break;
			case CURVE_CIRTRACK:
				initGoal1();
				float bianY = this.halfY-this.transform.position.y;
				float rotate = 0;
				// Without a monster there is nothing to circle, so it homes on (0, 8) at once.
				if(bianY > 0 && monster != null){
					// Asin needs bianY/R within -1 to 1; R is the initial distance / 3.
					rotate =  Mathf.Asin(bianY/this.R);
					Debug.Log ("bianY / R" +bianY/R);
					// Converts radians to degrees. Example: gap 10 gives R 3.33 and bianY 2, so
					// Asin(0.6) is 0.64 rad, about 36.9 degrees, and the tilt shrinks toward 0 as
					// the gap closes.
					float _angle = 180 / (Mathf.PI / rotate);
					Debug.Log("ritateCir"+rotate+"bianY"+bianY);
					Quaternion rot;
					if(isLeft){
						rot = Quaternion.AngleAxis(_angle, new Vector3(0, 0, 1));
					} else {
						rot = Quaternion.AngleAxis(-_angle, new Vector3(0, 0, 1));
					} 
					transform.rotation = rot;
					transform.Translate (new Vector3 (0, -speed * Time.deltaTime, 0));
				} else{
					// Once the bullet is level with or past the monster, bianY is no longer
					// positive and the bullet switches to the homing mode for good.
					curve = CURVE_CIRTRACK2;
				}
				
				break;
			case CURVE_CIRTRACK2://高分追踪
				if (transform.tag.Equals(STATE_MONSTER)) 
				{
					transform.Translate(new Vector3(this.tSpeedX * Time.deltaTime, this.tSpeedY * Time.deltaTime, 0));	
				} 
				else 
				{
					float curAngle = 0;
					if (monster != null) 
					{
						curAngle = track(transform.position,monster.child.position);
					}
					else 
					{
						curAngle = track(transform.position,new Vector3(0,8,0));
					}
					// For the first 0.5 s of rotTime the bullet swings to a fixed 40 or -40
					// degrees, depending on which side the target angle falls, and only then homes
					// in.
					if(rotTime <= 0.5f){
						Quaternion rot;
						if (curAngle - 90 <=0)
							rot = Quaternion.AngleAxis(40,new Vector3(0,0,1));
						else
							rot = Quaternion.AngleAxis(-40,new Vector3(0,0,1));
						transform.rotation = Quaternion.Slerp(transform.rotation, rot, 2 * Time.deltaTime);
						rotTime += Time.deltaTime;
					} else {
						Quaternion rot = Quaternion.AngleAxis(curAngle - 90, new Vector3(0, 0, 1));
						// Above y 6 the heading is held as it is.
						if(!(transform.position.y >= 6))
							transform.rotation = Quaternion.Slerp(transform.rotation, rot, 6 * Time.deltaTime);
					}
					// Speed drops by 10 per second with no floor, so from 20 it reaches 0 after 2
					// s and the travel along local y then reverses.
					speed  -= 10 * Time.deltaTime;
					transform.Translate (new Vector3 (0, -speed * Time.deltaTime, 0));
				}
				
				break;

		default:
			break;
		}
		destory();
	}

	/// <summary>
	/// Returns the direction from mc1 to mc2 in degrees from the +x axis, in the range -180 to 180.
	/// Example: from (0,0) to (1,-1), l is 1.414, Acos(0.707) is 45, and h &lt; 0 makes it -45.
	/// </summary>
	float track(Vector3 mc1,Vector3 mc2)
	{
		float mc1x=mc1.x,mc1y=mc1.y;
		float mc2x=mc2.x,mc2y=mc2.y;
		float w=mc2x-mc1x,h=mc2y-mc1y;
		float l=Mathf.Sqrt(Mathf.Pow(w,2)+Mathf.Pow(h,2));
		if(l==0)l=0.001f;
		//在计算长度的时候可能会为0，在计算时会报错所以强制元素不为0
		float cosx=w/l;
		//计算余弦
		float arcx=Mathf.Acos(cosx);
		//计算出弧度
		float xAngle=180/(Mathf.PI/arcx);
		//根据弧度计算出角度	因为是目标对象的动态计算所以必须转化成角度		   
		if(h<0)
		{
			xAngle=-xAngle;     //目标对象的y小于自身对象，对下面进行补充
		}else if(h==0 && w<0){
			xAngle=180;       //目标对象的y等于自身对象，并且x小于自身对象，这个if对两种情况进行补充
		}
		return xAngle;
	}


	/// <summary>
	/// Preview bullets die past x ±3.6 or above y 4, and normal bullets past x ±3.6 or y ±12.
	/// Bullets with isSuperBullet set and isPreview clear are never removed here.
	/// </summary>
	private void destory()
	{
		if (isPreview)
		{
			if (transform.position.x>3.6 ||transform.position.x<-3.6||transform.position.y>4) 
			{
				Destroy (gameObject);
			}
		}
		else if (!isSuperBullet)
		{
		    if (transform.position.x > 3.6 || transform.position.x < -3.6 || transform.position.y > 12 || transform.position.y < -12)
		    {
			    Destroy (gameObject);
		    }
		}
	}
		
	/**
	 * 初始化子弹参数
	 * index 子弹索引	speed 子弹速度	 curve 子弹形态	angle 子弹转动角度	   range[0] 子弹偏移量	damage 子弹伤害	size 子弹大小	offPos 子弹偏移位置
	 */	
	public void initBullet(int index, float speed, int curve, float angle, float[] range, float damage, Transform localTransform, string state,int size,int[] offPos,Vector2 child)
	{
		this.index = index;
		this.speed = speed;
		this.curve = curve;
		this.angle = angle;
		this.damage = damage;
		this.localTransform = localTransform;
		this.gameObject.tag = state;//给子弹进行状态设置

		float p = 0;
		if (size > 0) 
		{
			// Centres the bullet in its volley: size 3 gives p -1, 0, 1, and size 4 gives -1.5,
			// -0.5, 0.5, 1.5.
			p = index + 1 - (size + 1) / 2f;
		}
		// A single range value spaces the bullets evenly; otherwise range must hold one x offset
		// per index.
		if (range.Length == 1) 
		{
			this.parallelX = p * range[0] + this.localTransform.position.x; 
		} 
		else 
		{
			this.parallelX = range[index] + this.localTransform.position.x; 		
		}


		//设置子弹的开始位置
		float cx = 0;
		float cy = 0;
		// A nonzero child.x makes cx cancel parallelX, so line and track bullets start at child.x
		// plus the offSets entry.
		if (child.x != 0) 
		{
			cx = child.x - this.parallelX;
		}
		cy = child.y;
		
		if (this.curve == CURVE_LINE || this.curve == CURVE_TRACK) 
		{
			// offPos[index] picks the offSets entry, so offPos needs a valid value at every index.
			transform.position = new Vector3 (this.parallelX + offSets[offPos[index]] .x + cx, transform.position.y + offSets[offPos[index]] .y + cy, transform.position.z);		
		} 
		else 
		{
			transform.position = new Vector3 (transform.position.x + offSets[offPos[index]].x + cx, transform.position.y + offSets[offPos[index]].y + cy, transform.position.z);
		}

		//初始化追踪子弹的速度
		Vector3 selfP = this.transform.position;
		Vector3 clickP;
		if (GameManager.getInstance().playerControl == null) 
		{
			// With no player present, the aim point falls back to (-10, -10).
			clickP = new Vector3(-10f, -10f, 0f);
		} 
		else 
		{
			clickP = GameManager.getInstance().playerControl.transform.position;	
		}

		if(selfP.x == clickP.x)
		{//子弹与点击对象在x轴坐标相同时，x轴无速度
			float ys = (clickP.y - selfP.y) == 0f ? 1f : (clickP.y - selfP.y) / Mathf.Abs(clickP.y - selfP.y);
			this.tSpeedX = 0;
			this.tSpeedY = speed * ys; 
		}
		else if(selfP.y==clickP.y)
		{//子弹与点击对象在y轴坐标相同时，y轴无速度
			float xs = (clickP.x - selfP.x) == 0f ? 1f : (clickP.x - selfP.x) / Mathf.Abs(clickP.x - selfP.x);
			this.tSpeedX=speed*xs; 
			this.tSpeedY=0;
		}
		else if(Mathf.Abs(selfP.y-clickP.y)>Mathf.Abs(selfP.x-clickP.x))
		{//当子弹与对象在Y的绝对值大于x的绝对值时
			float ys = (clickP.y - selfP.y) == 0f ? 1f : (clickP.y - selfP.y) / Mathf.Abs(clickP.y - selfP.y);
			this.tSpeedY = speed * ys; 
			
			float bian=(clickP.y - selfP.y)/this.tSpeedY;
			tSpeedX=(clickP.x-selfP.x)/bian;
		}
		else
		{//当子弹与对象在Y的绝对值小于x的绝对值时
			float xs = (clickP.x - selfP.x) == 0f ? 1f : (clickP.x - selfP.x) / Mathf.Abs(clickP.x - selfP.x);
			this.tSpeedX=speed*xs; 
			
			float bian=(clickP.x-selfP.x)/this.tSpeedX;
			tSpeedY=(clickP.y-selfP.y)/bian;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Monster bullets are destroyed by skills, super bullets or the player body, except
		// continuous beams touching the body.
		if (transform.tag.Equals (STATE_MONSTER)) 
		{
			if (other.tag.Equals ("skill")) 
			{
				Destroy (gameObject);
				return;
			} 
			else if (other.tag.Equals ("superbullet")) 
			{
				Destroy (gameObject);
				return;
			} 
			else if (other.tag.Equals ("body")) 
			{
				if (curve == CURVE_CONTINUOUS) 
				{

				} 
				else 
				{
					Destroy (gameObject);
				}
			}
		} 
		else 
		{
			if (other.tag.Equals ("monster")) 
			{
				// Bullets still tagged Untagged ignore the monster.
				if (transform.tag.Equals ("Untagged")) 
				{
					return;
				}
				
				if(curve == CURVE_CONTINUOUS)
				{
					// The hit effect is created only once per beam, at the beam's x and the
					// monster's height. Its prefab depends on whether the player's super bullet is
					// active.
					if(energyExp == null)
					{
						Monster monster = other.transform.parent.GetComponent<Monster>();
						if(monster != null)
						{
							float energyY = monster.child.transform.position.y;
							float energyX = transform.position.x;
							if(GameManager.getInstance ().playerControl != null && GameManager.getInstance ().playerControl.isSuperBullet)
							energyExp =Instantiate(Resources.Load("Prefabs/Effect/Bullets"+GameManager.getInstance().selectPlayerId + "_sj"), new Vector3(energyX,energyY,0), Quaternion.identity) as GameObject;
							else
							energyExp =Instantiate(Resources.Load("Prefabs/Effect/JZ"), new Vector3(energyX,energyY,0), Quaternion.identity) as GameObject;
						}	
					}								
				}
				else
				{
					Destroy (gameObject);
				}
			}  
		}
	}
}
