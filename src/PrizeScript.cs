/*
 * Runs a seven-step daily reward panel whose state is kept in PlayerPrefs. Start compares the
 * stored day of year with today and hides the parent panel if it was already shown today or if the
 * cycle is over. Otherwise Start lights the marks for steps already earned, advances and saves the
 * step and the date, and sets the reward label. getPrize then pays the step that Start chose and
 * closes the panel, so Start must run first.
 */
using System;
using UnityEngine;

//累计奖励
public class PrizeScript : MonoBehaviour
{
    /// <summary>
    /// Cleared whenever the panel is hidden, both in Start and in getPrize; nothing here sets it
    /// back to true.
    /// </summary>
    public static bool prizeRun=true;//控制打开关闭页面
    
    private int inDay;
    public UILabel label;
    /// <summary>
    /// Reward step for this opening, 1 to 7 after Start; getPrize pays according to it.
    /// </summary>
    private int day;
    /// <summary>
    /// Final-day pick from 1 to 6, because the int overload of Random.Range excludes the upper
    /// bound; getPrize reads it again.
    /// </summary>
    private int random;
    
	// Use this for initialization
	void Start()
	{
        int yesterday = PlayerPrefs.GetInt("today", 0);
        int today, differCount;
        today = DateTime.Now.DayOfYear;
        // A claim made on day 365 counts as day 0 from the next day on, so day 1 of the next year
        // still differs and the reward opens again.
        if(yesterday == 365 && today != yesterday)
        {
            yesterday = 0;
        }
        // A nonzero over flag is written when step 7 is reached, and it keeps the panel hidden on
        // every later start.
        if (today == yesterday||PlayerPrefs.GetInt("over", 0)!=0)
        {
            transform.parent.gameObject.SetActive(false);
            prizeRun = false;
            return;
        }
        day = PlayerPrefs.GetInt("day",0);
        differCount = 0;
        // Turns on one Sprite child per step already claimed, in child order; with day 3, the
        // first three Sprite children show.
        foreach (Transform child in transform)
        {
            if (child.name.Substring(0, 6).Equals("Sprite") && differCount < day)
            {
                child.gameObject.SetActive(true);
                differCount++;
            }
        }
        // A stored 7 wraps to 0, so the increment below restarts the cycle at step 1.
        if (day == 7)
        {
            day = 0;
        }
        day++;
        // Step and date are saved as soon as the panel shows, before getPrize is called.
        PlayerPrefs.SetInt("day",day);
        PlayerPrefs.SetInt("today", today);
        if (day < 7)
        {
            // Steps 1 to 6 pay 30 per step; for example, step 4 shows 120 and later pays 120.
            label.text = "奖励" + 30*day + "星钻";
        }
        if (day == 7)
        {
            PlayerPrefs.SetInt("over", 1);
            random = UnityEngine.Random.Range(1,7);
            switch (random)
            {
                 case 1:
                    label.text = "奖励一次技能";
                    break;
                 case 2:
                    label.text = "奖励一次护盾";
                    break;
                 case 3:
                    label.text = "奖励一级子弹";
                    break;
                 case 4:
                    label.text = "奖励二级子弹";
                    break;
                 case 5:
                    label.text = "奖励三级子弹";
                    break;
                case 6:
                    label.text = "奖励磁力盾";
                    break;
            }
        }
	}

	// Update is called once per frame
	void Update()
	{
	    
	}

    public void getPrize()
    {
        //如果day小于7则直接领取， =7则最终结算
        if (day < 7)
        {
            GameManager.instance.money +=30*day;
        }
        else if (day == 7)
        {
            switch (random)
            {
                 case 1:
                    GameManager.getInstance().addPackItem(GameManager.Item.TYPE_SKILL);
                    break;
                 case 2:
                    GameManager.getInstance().addPackItem(GameManager.Item.TYPE_DEF);
                    break;
                 case 3:
                    // Cases 3 to 6 only store the pick under the gift key; cases 1 and 2 add pack
                    // items directly.
                    PlayerPrefs.SetInt("gift",3);   
                    break;
                 case 4:
                    PlayerPrefs.SetInt("gift",4);
                    break;
                 case 5:
                    PlayerPrefs.SetInt("gift",5);       
                    break;
                 case 6:
                    PlayerPrefs.SetInt("gift",6);
                     break;
            }
        }
        
        transform.parent.gameObject.SetActive(false);
        prizeRun = false;
    }
}
