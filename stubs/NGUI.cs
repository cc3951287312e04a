// Stand-in for the NGUI widget library, not NGUI itself: the label, sprite, panel, slider and event
// listener members that the game's menus use. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

/// <summary>Setting a value sends functionName to eventReceiver, as NGUI's slider notifies on change.</summary>
public class UISlider : UIWidget
{
	public GameObject eventReceiver;
	public string functionName;
	float sliderValue;

	public float value
	{
		get { return sliderValue; }
		set
		{
			sliderValue = Mathf.Clamp01(value);
			if (eventReceiver != null && functionName != null) eventReceiver.SendMessage(functionName);
		}
	}
}

/// <summary>Receives the OnClick message that a tap sends and calls onClick.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}
