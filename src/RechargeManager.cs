/*
 * Holds the payment products in the static payList and drives the in-battle shop panel. Entry 0 is
 * the revive price and entry 1 is read by getActiveMoney; entries from index 2 onward fill the
 * shop boxes. Prices in rmb are stored in hundredths and divided by 100 for display. Purchases go
 * through the static recharge, which finds the entry whose func equals the index and passes its
 * code to an Android Java class's doBilling. The static item costs are in-game currency compared
 * against GameManager.money.
 */
using System;
using System.Collections;
using UnityEngine;

public class RechargeManager : FormInit
{
	public GameObject rechargePanel;

	public GameObject pre;

	public static GameObject pre_static;

	public static int riseMoney = 650;

	/// <summary>
	/// In-game currency costs compared against GameManager.money by PlayerControl's buy methods.
	/// </summary>
	public static int skillMoney = 600;

	public static int bloodMoney = 300;

	public static int defMoney = 650;

	public static ArrayList payList = new ArrayList();

	public static float getRiseMoney()
	{
		return ((RechargeManager.PayInfos)RechargeManager.payList[0]).rmb;
	}

	public static float getActiveMoney()
	{
		return ((RechargeManager.PayInfos)RechargeManager.payList[1]).rmb;
	}

	public static RechargeManager.PayInfos getInfo(int index)
	{
		// Offsets by 2 so index 0 is the first shop product.
		return RechargeManager.payList[index + 2] as RechargeManager.PayInfos;
	}

	private void Start()
	{
		RechargeManager.pre_static = this.pre;
		foreach (Transform box in this.rechargePanel.transform)
		{
			if (box.gameObject.name.Contains("rechargeBox"))
			{
				// The box name's last character is its 1-based number; rechargeBox3 shows
				// getInfo(2), which is payList[4].
				int boxNumber = int.Parse(box.gameObject.name.Substring(box.gameObject.name.Length - 1, 1));
				if (boxNumber > RechargeManager.payList.Count - 2)
				{
					box.gameObject.SetActive(false);
					break;
				}
				box.gameObject.SetActive(true);
				foreach (Transform child in box)
				{
					if (child.name.Contains("GameMoneyLabel"))
					{
						child.GetComponent<UILabel>().text = RechargeManager.getInfo(boxNumber - 1).name;
					}
					else if (child.name.Contains("RMBLabel"))
					{
						child.GetComponent<UILabel>().text = RechargeManager.getInfo(boxNumber - 1).rmb / 100f + "元";
					}
					else if (child.name.Contains("Button"))
					{
						// Renames the button so the click handler can parse the product index back
						// out of it.
						child.gameObject.name = "Button" + (boxNumber - 1);
						UIEventListener.Get(child.gameObject).onClick = new UIEventListener.VoidDelegate(this.recharge);
					}
					else if (child.name.Equals("Label"))
					{
						child.GetComponent<UILabel>().text = RechargeManager.getInfo(boxNumber - 1).desc;
					}
				}
			}
		}
	}

	public override void init()
	{
		base.init();
	}

	private void recharge(GameObject o)
	{
		// Strips the six-character "Button" prefix, so "Button2" starts recharge(2), which looks
		// up func "2".
		int index = int.Parse(o.name.Substring(6, o.name.Length - 6));
		RechargeManager.recharge(index);
	}

	private void Update()
	{
	}

	public void backInBattle()
	{
		UnityEngine.Debug.Log("123");
		// Does nothing while pre_static is active; otherwise it reopens whichever buy dialog is
		// flagged, or resumes play.
		if (RechargeManager.pre_static != null && RechargeManager.pre_static.activeSelf)
		{
			return;
		}
		if (GameManager.getInstance().openBskill)
		{
			MenuManager.instance.closeInBattle("Recharge");
			GameManager.getInstance().playerControl.BuySkillDialog();
		}
		else if (GameManager.getInstance().openBlood)
		{
			MenuManager.instance.closeInBattle("Recharge");
			GameManager.getInstance().playerControl.BuyBloodDialog();
		}
		else if (GameManager.getInstance().openBprotect)
		{
			MenuManager.instance.closeInBattle("Recharge");
			GameManager.getInstance().playerControl.BuyDefDialog();
		}
		else
		{
			if (RechargeManager.pre_static != null && RechargeManager.pre_static.activeSelf)
			{
				return;
			}
			GameManager.getInstance().timeStop = false;
			Time.timeScale = 1f;
			MenuManager.instance.closeInBattle("Recharge");
		}
	}

	public static RechargeManager.PayInfos getPayInfoByIndex(string index)
	{
		foreach (RechargeManager.PayInfos payInfos in RechargeManager.payList)
		{
			if (index.Equals(payInfos.func))
			{
				return payInfos;
			}
		}
		return null;
	}

	public static RechargeManager.PayInfos getPayInfoByCode(string code)
	{
		foreach (RechargeManager.PayInfos payInfos in RechargeManager.payList)
		{
			if (code.Equals(payInfos.code))
			{
				return payInfos;
			}
		}
		return null;
	}

	public static string getFuckPayString()
	{
		RechargeManager.PayInfos fuckPayInfo = RechargeManager.getFuckPayInfo();
		if (fuckPayInfo != null)
		{
			return "花费" + fuckPayInfo.rmb / 100f + "元直接获得" + fuckPayInfo.money + "星钻";
		}
		return null;
	}

	public static RechargeManager.PayInfos getFuckPayInfo()
	{
		// Prefers the first entry priced 6 or 600; otherwise it takes the first entry whose func
		// is neither 101 nor 102. Each func must parse as an int or int.Parse throws.
		foreach (RechargeManager.PayInfos payInfos in RechargeManager.payList)
		{
			if (payInfos.rmb == 6f || payInfos.rmb == 600f)
			{
				return payInfos;
			}
		}
		foreach (RechargeManager.PayInfos payInfos in RechargeManager.payList)
		{
			if (int.Parse(payInfos.func) != 101 && int.Parse(payInfos.func) != 102)
			{
				return payInfos;
			}
		}
		return null;
	}

	public static void fuckRecharge()
	{
		int paytype = int.Parse(RechargeManager.getFuckPayInfo().func);
		RechargeManager.recharge(paytype);
	}

	public static void recharge(int index)
	{
		// Restores timeScale and returns while pre_static is active; the index must match some
		// entry's func, or payInfoByIndex is null.
		Time.timeScale = 1f;
		if (RechargeManager.pre_static.activeSelf)
		{
			return;
		}
		RechargeManager.PayInfos payInfoByIndex = RechargeManager.getPayInfoByIndex(index + string.Empty);
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.ast.plane.PayUnity");
		androidJavaClass.CallStatic("doBilling", new object[]
		{
			payInfoByIndex.code
		});
	}

	public void recharge1()
	{
	}

	public class PayInfos
	{
		public float rmb;

		public float money;

		public string name;

		public string code;

		public string desc;

		public string func;

		/// <summary>
		/// Prices arrive as text; float.Parse throws FormatException on non-numeric input.
		/// </summary>
		public PayInfos(string name, string rmb, string money, string desc, string code, string func)
		{
			this.rmb = float.Parse(rmb);
			this.money = float.Parse(money);
			this.name = name;
			this.desc = desc;
			this.code = code;
			this.func = func;
		}
	}
}
