// Starts the host as a new player would, with empty preferences, and plays commands through it.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	public readonly StringWriter Out = new StringWriter();
	readonly Shell shell;

	public Play(int seed = 1)
	{
		EngineHost.Reset(seed);
		ResetStatics();
		Levels.Register();
		EngineHost.LoadLevel(0);
		shell = new Shell(Out);
	}

	// A new start of the program on the preferences kept so far.
	public static Play Restart(int seed = 1)
	{
		string file = Path.GetTempFileName();
		PlayerPrefs.Save(file);
		Play p = new Play(seed);
		PlayerPrefs.Load(file);
		File.Delete(file);
		return p;
	}

	// The game's static fields as a new process has them.
	static void ResetStatics()
	{
		foreach (Type t in typeof(Login).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			t.TypeInitializer?.Invoke(null, null);
		}
	}

	public static readonly string[] Tutorial = {
		"hit Prop/type_1", "tap", "hit Prop/type_2", "tap", "hit Prop/type_3", "tap", "hit Prop/type_4", "swipe",
		"hit Prop/type_5", "hit Prop/Shield", "click Guide/Btn Guide.UseProp Guide/propWind", "hit Prop/Barriers/Barrier",
		"hit Prop/type_6", "click Guide/End Guide.StartGame" };

	// A new player in the menu, after the intro and the first-start tutorial.
	public static Play Menu(int seed = 1)
	{
		return new Play(seed).Do("click Intro Inscene.Next").Do(Tutorial);
	}

	// Streams the run's next prop segment as the edge does, letting the last one go; returns its path.
	public string NextSegment()
	{
		string seg = "Prop_0/" + LevelGenerator.Instance.curprops[0].name + "/";
		Do("hit Edge " + seg + "SpawnTriggerer", "hit Edge " + seg + "EndTriggerer");
		return "Prop_0/" + LevelGenerator.Instance.curprops[0].name + "/";
	}

	public Play Do(params string[] lines)
	{
		foreach (string line in lines) shell.Run(line);
		return this;
	}

	public GameObject Find(string path) { return Shell.Resolve(path); }
	public bool Shown(string path) { GameObject g = Find(path); return g != null && g.activeInHierarchy; }
	public string Text(string path) { return Find(path).GetComponent<Text>().text; }
	public static string Pref(int key) { return GameBaseDataManager.GetData(key); }
}
