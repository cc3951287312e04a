using UnityEngine;

public class MoneyScript : MonoBehaviour {

	int money;
	UILabel label;
	// Use this for initialization
	void Start () {
		money = GameManager.getInstance().money;
		label = gameObject.transform.FindChild("Money").GetComponent<UILabel>();
		label.text = "" + money;
	}
	
	// Update is called once per frame
	void Update () {
		// The label is rewritten only when the balance changes.
		if(money!= GameManager.getInstance().money){
			money = GameManager.getInstance().money;
			label.text=""+money;
		}
	}
}
