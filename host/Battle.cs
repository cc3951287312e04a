namespace Host
{
	/// <summary>The battle scene level1.</summary>
	static class Battle
	{
		public static void Register() { }
	}
}
