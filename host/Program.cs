// The host: does the part of the engine's player that loads the scripts from their scenes. It
// builds the three levels in code, runs the frames and turns typed commands into input.
using System;
using UnityEngine;

static class Program
{
	public const string PrefsFile = "playerprefs.json";

	static int Main()
	{
		PlayerPrefs.Load(PrefsFile);
		Levels.Register();
		EngineHost.LoadLevel(0);
		Shell shell = new Shell(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && shell.Run(line)) { }
		shell.Quit();
		PlayerPrefs.Save(PrefsFile);
		return 0;
	}
}
