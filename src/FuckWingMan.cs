/*
 * Fires a wingman's bullet pattern every frame from the strengthen entry for the id and wLevel set
 * by initPreview. It fires in bursts of bulletTimes volleys spaced bulletDelay apart, then pauses
 * rate seconds before count resets.
 */
using UnityEngine;

public class FuckWingMan : MonoBehaviour {

    private float rate;
    private float count;
    private float delay;
	private bool  isPreview;
	private int wLevel;
	private string id;
	// Use this for initialization
	public void initPreview(string id,int wLevel){
		this.id=id;
		this.isPreview=true;
		this.wLevel=wLevel;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		firePreview();
	}
	
	public void firePreview(){//预览时开火
		if (count < GameManager.getInstance().getWStrengthen(id,wLevel).bulletTimes) {
			delay+=Time.deltaTime;			
			if (delay>= GameManager.getInstance().getWStrengthen(id,wLevel).bulletDelay) {					
				string bulletId=GameManager.getInstance().getWStrengthen(id,wLevel).bulletId;
				GameManager.BulletNode node= GameManager.getInstance().bulletRes[bulletId];
				for (int i = 0; i < node.bullets.Length; i++) {	
					Quaternion rota = Quaternion.AngleAxis(node.rotations[i], new Vector3(0, 0, 1));
					GameObject bullet= Instantiate(Resources.Load("Prefabs/Bullets/"+node.bullets[i]),transform.position,rota) as GameObject;
					MonsterBullet fuck=bullet.GetComponent<MonsterBullet>();
					GameManager.getInstance().bulletList.Add(bullet);
					// An object named Wingman2 passes reversed bullet indices to initBullet, so in
					// a four-bullet node bullet 0 starts as index 3 and bullet 3 as index 0.
					if(name.Equals("Wingman2")){
						fuck.isPreview=isPreview;
						fuck.initBullet(node.bullets.Length-i-1,node.speeds[i],node.curves[i],node.angles[i] ,node.range ,node.damage[i],transform,"winmanbullet",node.bullets.Length,node.off,Vector2.zero);			
						fuck.fuckMe=true;
						bullet.tag="Untagged";
					}else{
						fuck.isPreview=isPreview;
						fuck.initBullet(i,node.speeds[i],node.curves[i],node.angles[i] ,node.range ,node.damage[i],transform,"winmanbullet",node.bullets.Length,node.off,Vector2.zero);			
						fuck.fuckMe=true;
						bullet.tag="Untagged";
					}
				}
				count++;
				delay=0;	
			}
		} else {
			// rate times only the pause. delay stays at 0 after the last volley, so the next burst
			// starts bulletDelay after the pause ends.
			rate +=	Time.deltaTime;
			if (rate >= GameManager.getInstance().getWStrengthen(id,wLevel).rate){
				count = 0;
				rate = 0;
			}
		}
	}
}
