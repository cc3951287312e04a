/*
 * Counts a UILabel up to a target: startAnim stores the target, step and color prefix, then each
 * Update adds step, plays a tick, clamps at the target and shows color, number and "[-]". numNow
 * is never reset, so a later call counts on from the last value.
 */
using UnityEngine;

public class LabelAnim : MonoBehaviour {

	int numMax = 0;
	int numNow = 0;
	int step =0;
	UILabel label=null;
	string color=null;
	// Use this for initialization
	void Start () {
	
	}
	
	public void startAnim(int num,int step,string color){
		this.numMax=num;
		this.step = step;
		this.label = this.GetComponent<UILabel>();
		this.color = color;
	}
	// Update is called once per frame
	void Update () {
		if(numNow<numMax){
			numNow+=step;
			MusciManager.instance.playNumAdd();
			if(numNow>numMax){
				numNow = numMax;
			}
			label.text = color+numNow+"[-]";
		}
	}
}
