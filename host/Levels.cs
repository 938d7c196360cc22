// The levels in build order, as the engine's player would load them from their scenes: 0 the
// intro, 1 the menu with the first-start tutorial, 2 the run.
using UnityEngine;

static class Levels
{
	public static void Register()
	{
		EngineHost.RegisterLevel(0, BuildIntro);
		EngineHost.RegisterLevel(1, MenuLevel.Build);
		EngineHost.RegisterLevel(2, RunLevel.Build);
	}

	static void BuildIntro()
	{
		GameObject intro = Build.Obj("Intro");
		intro.AddComponent<AudioSource>().clip = new AudioClip("intro");
		intro.AddComponent<Inscene>();
		Build.Obj("Next", intro.transform);
		Build.Obj("Voice", intro.transform);
	}
}
