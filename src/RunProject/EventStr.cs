/*
 * Holds the notification names that code passes to NotificationCenter.AddObserver and
 * PostNotification. The post calls SendMessage with the string itself, so a receiver must name its
 * method exactly as the value is spelled, not as the constant is.
 */
namespace RunProject
{
	// Notification names; each value is the method its observers define.
	public static class EventStr
	{
		public const string CALMETER = "CalMeter";
		public const string CALSCORE = "CalScore";
		public const string CLEARONCEDATA = "CleaeOnceData";
		public const string DIEBARRIER = "DieBarrier";
		public const string DIEFLY = "DieFly";
		/// <summary>
		/// The constant's name differs from its value, so observers define AddFlyStar.
		/// </summary>
		public const string GETFLYSTAR = "AddFlyStar";
		public const string GETGOLD_A = "GetGold_A";
		public const string GETPROP = "GetProp";
		public const string GETPROP_A = "GetProp_A";
		/// <summary>
		/// Receivers define JieSuan_P.
		/// </summary>
		public const string JIESUAN = "JieSuan_P";
		public const string JISUMODE = "JisuMode";
		public const string PLAYERJUMP = "PlayerJump";
		public const string PLAYERRIVIVE = "PlayerRivive";
		public const string SETACHIVEDATA = "SetAchiveData";
		public const string SETTASKDATA = "SetTaskData";
		public const string SHAER = "Share";
		public const string SHOWRIVIVE = "ShowRivive";
		public const string TOBEQUIKE = "TobeQuike";
		public const string TOSPRINT = "ToSprint";
		public const string USEDIAMOND = "UseDiamond";
		public const string USEMAGNET = "UseMagnet";
		public const string USEPROP = "UseProp";
		public const string USESHIELD = "UseShield";
		public const string WARNNING = "Warnning";
	}
}
