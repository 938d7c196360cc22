// Stand-in for the Bugly crash-reporting plug-in: reports nothing (called only on Android).
public static class BuglyAgent
{
	public static void InitWithAppId(string appId) { }
}
