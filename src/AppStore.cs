using UnityEngine;

/// <summary>
/// Store bridge for restoring purchases: the platform sends each restored product back through
/// Payback's Callback, then the wait overlay that SectionForm.Restore showed is hidden.
/// </summary>
public class AppStore
{
	public static void RestoreBuy()
	{
		AndroidJavaClass javaClass = new AndroidJavaClass("com.ast.plane.PayUnity");
		javaClass.CallStatic("restore");
		RechargeManager.pre_static.SetActive(false);
	}
}
