/*
 * Turns a start point, a target and a speed into a constant velocity that reaches the target along
 * a straight line.
 */
using UnityEngine;

public class PlaneUtil {

	/// <summary>
	/// The axis with the longer distance moves at exactly speed and the other is scaled to arrive
	/// at the same moment. Example: (0,0) to (3,6) at speed 2 takes time 3 on y, giving (1, 2).
	/// Identical points take the first branch and return (0, speed).
	/// </summary>
	public static Vector2 moveToTarget(Vector3 localPostion,Vector3 targetPos ,float speed){
		float speedX=0;
		float speedY=0;
		
		if(localPostion.x==targetPos.x){
			float vertical=targetPos.y-localPostion.y==0?1:(targetPos.y-localPostion.y)/Mathf.Abs(targetPos.y-localPostion.y);
			speedX=0;
			speedY=speed*vertical;
		}else if(localPostion.y==targetPos.y){
			float horizontal = targetPos.x - localPostion.x == 0 ? 1 : (targetPos.x - localPostion.x)/Mathf.Abs(targetPos.x - localPostion.x);
			speedX = speed * horizontal;
			speedY = 0;
		}else if(Mathf.Abs(localPostion.y-targetPos.y)>Mathf.Abs(localPostion.x-targetPos.x)){
			float vertical = targetPos.y - localPostion.y == 0 ? 1 : (targetPos.y - localPostion.y)/Mathf.Abs(targetPos.y - localPostion.y);
			speedY= speed * vertical;
			float time = (targetPos.y - localPostion.y) / speedY;
			
			speedX = (targetPos.x - localPostion.x) / time;
		}else{
			float horizontal = targetPos.x - localPostion.x == 0 ? 1 : (targetPos.x - localPostion.x)/Mathf.Abs(targetPos.x - localPostion.x);
			speedX=speed* horizontal;
			
			float time = (targetPos.x - localPostion.x) / speedX;
			speedY = (targetPos.y - localPostion.y) / time;
		}
		
		return new Vector2(speedX,speedY);

	}
	
}
