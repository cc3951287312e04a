/*
 * Sets up and closes a shared modal dialog whose text, image, image visibility and callbacks are
 * placed in static fields before init runs. init shows a single ensure button or an ensure/cancel
 * pair depending on whether cancelDelegate is set. ensure and cancel hide the dialog, run their
 * callback and clear MenuManager.showDialog; other code can instead set closeDialog to hide it on
 * the next frame.
 */
using UnityEngine;

public class Dialog : FormInit
{
	public static EnsureDelegate ensureDelegate;
	public static CancelDelegate cancelDelegate;
	public static string text;
	public static string imgName = "fh";
	public GameObject up;
	public GameObject ui;
	public GameObject label;
	
	public GameObject singleEnsureBtn;
	public GameObject ensureBtn;
	public GameObject cancelBtn;

	public delegate void EnsureDelegate();

	public delegate void CancelDelegate();

	public static bool isRise;
	public UISprite riseSprite;
	public GameObject exitSprite;
	
	public static bool closeDialog;
	public override void  init()
	{
		base.init();
		// Text containing "退出" shows the exit image instead and is cleared, so the label ends up
		// empty.
		if(text.Contains("退出")){
			exitSprite.SetActive(true);
			text = string.Empty;
		}else{
			exitSprite.SetActive(false);
		}
		label.GetComponent<UILabel>().text = text;
		riseSprite.spriteName = imgName;
		riseSprite.gameObject.SetActive(isRise);
		
		if(cancelDelegate == null){
			cancelBtn.SetActive(false);
			ensureBtn.SetActive(false);
			singleEnsureBtn.SetActive(true);
		}else{
			cancelBtn.SetActive(true);
			ensureBtn.SetActive(true);
			singleEnsureBtn.SetActive(false);
		}
	}
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if(closeDialog){
			closeDialog = false;
			MenuManager.showDialog = false;
			up.SetActive(false);
			ui.SetActive(false);
		}
	}
	
	/// <summary>
	/// The dialog is hidden before the callback runs; showDialog is cleared after the callback
	/// here, but before it in cancel.
	/// </summary>
	public void ensure(){
		up.SetActive(false);
		ui.SetActive(false);
		if(ensureDelegate!=null){
			ensureDelegate();
		}
		MenuManager.showDialog = false;
	}
	
	public void cancel(){
		MenuManager.showDialog = false;
		up.SetActive(false);
		ui.SetActive(false);
		if(cancelDelegate!=null){
			cancelDelegate();
		}
	}
	
}
