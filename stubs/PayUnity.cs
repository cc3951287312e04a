// Stand-in for the Android billing class com.ast.plane.PayUnity, not the billing service: it answers
// as the Java side does, by sending Unity messages to the named objects. Billing answers unpaid
// (Cancel) in the next frame; only a test's own call to PayNext makes the next billing pay. Its product list is
// PayUnity.products.txt beside it, one "name,rmb,money,desc,code,func" line a product.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace com.ast.plane
{
	public static class PayUnity
	{
		static bool payNext;
		static readonly List<string> bought = new List<string>();

		/// <summary>The device's sound switch; off when DEVICE_SOUND is "off".</summary>
		public static bool musicEnabled = Environment.GetEnvironmentVariable("DEVICE_SOUND") != "off";

		/// <summary>Makes the next billing pay. For tests only: nothing in the game or host calls it.</summary>
		public static void PayNext() { payNext = true; }

		static string[] Products()
		{
			return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "PayUnity.products.txt")).Where(l => l.Trim().Length > 0).ToArray();
		}

		/// <summary>Delivered in the next frame, as the Java side's messages are.</summary>
		static void Send(string objectName, string method, string message)
		{
			Scene.Post(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go != null) go.SendMessage(method, message);
			});
		}

		public static void init() { Send("Payback", "PayInfo", string.Join("|", Products())); }

		public static bool isMusicEnabled() { return musicEnabled; }

		public static void doBilling(string code)
		{
			if (!payNext)
			{
				Send("Payback", "Cancel", code);
				return;
			}
			payNext = false;
			if (Products().Any(p => p.EndsWith("," + code + ",102"))) bought.Add(code);
			Send("Payback", "Callback", code);
		}

		/// <summary>Sends back the bought products that a store restores (the activation, func 102).</summary>
		public static void restore()
		{
			foreach (string code in bought.ToArray()) Send("Payback", "Callback", code);
		}

		/// <summary>The player confirms the exit prompt.</summary>
		public static void exit() { Send("Main Camera", "Exit", ""); }
	}
}
