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
