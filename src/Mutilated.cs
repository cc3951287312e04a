/*
 * Moves a decorative object along a random straight path chosen in Start and destroys it after it
 * passes the far side.
 */
using UnityEngine;

public class Mutilated : MonoBehaviour {
	
	Vector2 vSpeed;
	float destoryX=0;
	float destoryY=0;
	
	// Use this for initialization
	void Start () {
		float y=Random.Range(0f,12.8f);
		float x;
		
		// y is drawn from 0 to 12.8, so above 6.4 the object falls from (x, y) to (x, -y) at speed
		// 1; otherwise it starts outside a side edge and crosses to the mirrored x at speed 0.5.
		if(y>6.4 || y<-6.4){
			 x=Random.Range(-3.6f,3.6f);
			vSpeed=PlaneUtil.moveToTarget(new Vector3(x,y,0),new Vector3(x,-y,0),1);
			transform.position=new Vector3(x,y,0);
			destoryY=-y;
		}else{
			
			bool right=Random.Range(0,2)==0?true:false;
			if(right){
				x=Random.Range(-3.6f,-5f);
			}else{
				x=Random.Range(3.6f,5f);
			}
			float to=Random.Range(-6.4f,6.4f);
			
			vSpeed=PlaneUtil.moveToTarget(new Vector3(x,y,0),new Vector3(-x,to,0),0.5f);
			transform.position=new Vector3(x,y);
			destoryX=-x;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(vSpeed.x*Time.deltaTime,vSpeed.y*Time.deltaTime,0);
		// A nonzero destroy coordinate marks the axis the path crosses; the object is removed 1.5
		// past the target x or 3 below the target y.
		if(destoryX!=0){
			if(destoryX>0){
				if(transform.position.x>destoryX+1.5){
					Destroy(gameObject);
				}
			}else if(destoryX<0){
				if(transform.position.x<destoryX-1.5){
					Destroy(gameObject);
				}
			}
		}
		if(destoryY!=0){
			if(destoryY<0){
				if(transform.position.y<destoryY-3){
					Destroy(gameObject);
				}
			}
		}
	}
}
