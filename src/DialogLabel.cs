/*
 * Types a UILabel's text out one character every 0.15 seconds, treating a "[...]" tag as a single
 * step so tags never show half-written. setInputting(true, text) starts typing and needs at least
 * one character; setInputting(false, ...) shows the stored text at once.
 */
using UnityEngine;

public class DialogLabel : MonoBehaviour
{
	public bool isInputing;
	private string nowText;
	public string text;
	private UILabel label;
	private int len;
	private float time;

	// Use this for initialization
	void Start ()
	{
		label = gameObject.GetComponent<UILabel>();
	}

	public void setInputting(bool input,string text){
		if(label == null){
			label = gameObject.GetComponent<UILabel>();
		}
		isInputing = input;
		if(input){
			this.text = text;
			this.len = 1;
			nowText = text.Substring(0,len);
			time = 0;
			this.label.text = string.Empty;
		}else{
			label.text = this.text;
			len = this.text.Length;
			nowText = this.text;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isInputing){
			time += Time.deltaTime;
			if(time > 0.15f){
				nowText = text.Substring(0,len);
				label.text = nowText;
				if(len < text.Length){
					len++;
					// When the newly revealed character is '[', len moves on through the matching
					// ']', so the whole tag appears in one tick.
					if(text[len-1].Equals('[')){
						while(!text[len-1].Equals(']')){
							len++;
						}
					}
				}else{
					isInputing = false;
				}
				time = 0;
			}
			
		}
	}
}
