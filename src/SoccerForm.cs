/*
 * Record screen: init walks the children of guid and gives the first six a 1-based number, a grade
 * text and a grade sprite from the fixed soccers list. It then shows killSoccer and setionSoccer
 * in the two total labels.
 */
using UnityEngine;

//战绩界面
public class SoccerForm : FormInit
{
    private const string NONE = "wu-s";
	public GameObject killLabel;
	public GameObject soccerLabel;
	public GameObject guid;
	private string[] soccers ={ "sss", "ss", "s", "a", "b", NONE};
    private int setionSoccer = 99999;
    private int killSoccer = 999;
	public override void init()
	{
        base.init();
		int index = 0;
		foreach (Transform child in guid.transform)
		{
			index++;
			// Children past the list length are left untouched.
			if (index <= soccers.Length)
			{
				UILabel label = child.FindChild("SectionLabel").GetComponent<UILabel>();
				label.text = index+"";
				Debug.Log(child.name);
				string soccer = soccers[index-1];
				label = child.FindChild("SoccerLabel").GetComponent<UILabel>();
				// Grades print in upper case, so ss becomes SS; the NONE entry leaves the label
				// text unchanged.
				if (soccer.CompareTo(NONE)!=0)
				{
					label.text = soccer.ToUpperInvariant();
				}
				UISprite spri = child.FindChild("Sprite (wu-s)").GetComponent<UISprite>();
                // Grades containing s, and NONE, use a sprite of their own name; a and b fall back
                // to the s sprite.
                if (soccer.Equals(NONE) || soccer.Contains("s"))
				{
					spri.spriteName = soccer;
				}
                else 
				{
                    spri.spriteName = "s";
				}
			}
		}
        killLabel.GetComponent<UILabel>().text = killSoccer + "";

        soccerLabel.GetComponent<UILabel>().text = setionSoccer + "";
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
