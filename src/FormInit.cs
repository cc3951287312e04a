using UnityEngine;

/// <summary>
/// Base for panels that MenuManager sets up through init; overrides call base.init first.
/// </summary>
public class FormInit : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public virtual void init(){
	}
}
