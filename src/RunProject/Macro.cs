/*
 * Holds counts, task indexes, timings and prices shared by the game and the host; RunLevel takes
 * PLAYERNUM, PETNUM and MOUNTNUM from here.
 */
namespace RunProject
{
	// Game-wide counts, task indexes, timings and prices.
	public static class Macro
	{
		/// <summary>
		/// RunLevel makes 3 players plus 3 riders on each of 3 mounts, 12 Player objects in all.
		/// </summary>
		public const int PLAYERNUM = 3;
		public const int PETNUM = 5;
		public const int MOUNTNUM = 3;
		public const int PropNum = 5;
		public const int SHOWTASKNUM = 6;
		public const int TASKNUM = 11;
		public const int RANKNUM = 10;

		/// <summary>
		/// These are indexes, not counts.
		/// </summary>
		public const int TASKOneRun = 0;
		public const int TASKRun = 2;
		public const int TASKGetFly = 3;
		public const int TASKDieBarrier = 4;
		public const int TASKUseShield = 5;
		public const int TASKMagnet = 7;
		public const int TASKJisuMode = 8;
		public const int TASKUseMount = 10;
		public const int TASKShare = 11;

		public const float STARTTIME = 4f;
		public const float ACC = 0.1f;

		public const int EGGPRICE = 1000;
		public const int GEGEDAPRICE = 10;
		public const int FLYSTARSCORE = 50;
		public const int COMMENTDIAMOND = 20;
	}
}
