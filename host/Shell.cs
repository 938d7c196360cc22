// Turns typed commands into what a player does: button presses, toggles, touches, key presses and
// contacts between objects, then runs the frame that follows; wait runs frames, show prints state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Shell
{
	/// <summary>
	/// Every message the shell writes goes here; Program passes Console.Out.
	/// </summary>
	readonly TextWriter output;

	public Shell(TextWriter output)
	{
		this.output = output;
	}

	// Runs one command line; false once the player quits.
	public bool Run(string line)
	{
		// Only spaces separate words, and runs of spaces count as one, so "click  A  B" reads the
		// same as "click A B".
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try
		{
			switch (words[0])
			{
				// quit, wait, show and the usage message return before the frame at the end; wait
				// runs its own frames.
				case "quit": return false;
				case "wait": EngineHost.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return true;
				case "show": Show(words.Length > 1 ? words[1] : null); return true;
				// A missing argument indexes past words and raises IndexOutOfRangeException, which
				// the catch below turns into a "cannot read" message.
				case "click": Click(words[1], words[2], words.Length > 3 ? words[3] : null); break;
				case "toggle": Toggle(words[1], words[2]); break;
				case "tap": EngineHost.Touch(TouchPhase.Began, Vector2.zero); break;
				case "swipe": EngineHost.Touch(TouchPhase.Moved, new Vector2(40, 0)); break;
				// Case is ignored, so "key space" gives KeyCode.Space; an unknown name raises
				// ArgumentException, which is caught below.
				case "key": EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
				case "hit": Hit(words[1], words.Length > 2 ? words[2] : null); break;
				default: output.WriteLine("commands: click PATH Type.Method [ARG], toggle PATH Type.Method, tap, swipe, key NAME, hit PATH [PATH2], wait SECONDS, show [PATH], quit"); return true;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException)
		{
			output.WriteLine("cannot read '" + line + "': " + e.Message);
			return true;
		}
		// When the command's frame changes the loaded level, one more frame runs, so the next
		// command meets the new level after it has had a frame.
		int level = Application.loadedLevel;
		EngineHost.Frame();
		if (Application.loadedLevel != level) EngineHost.Frame();
		return true;
	}

	public void Quit()
	{
		EngineHost.Quit();
	}

	// A path from a root object, or a name: only what exists (placeholder layouts supply nothing here).
	public static GameObject Resolve(string path)
	{
		// Splits off only the first segment: "Canvas/main/Jump" gives the root "Canvas" and the
		// path "main/Jump".
		string[] parts = path.Split(new[] { '/' }, 2);
		if (parts.Length == 1)
			return GameObject.Find(path) ?? AllObjects().FirstOrDefault(g => g.name == path);
		// When several roots share the name, an active one is preferred.
		GameObject root = EngineHost.Roots().Where(g => g.name == parts[0]).OrderBy(g => g.activeSelf ? 0 : 1).FirstOrDefault();
		Transform t = root == null ? null : At(root.transform, parts[1], false);
		// The first match is taken whatever its state; if it is hidden, the walk is redone through
		// active children only, and the inactive match is kept when no fully active path exists.
		if (t != null && !t.gameObject.activeInHierarchy) t = At(root.transform, parts[1], true) ?? t;
		return t == null ? null : t.gameObject;
	}

	// The path's first match, or (pooled copies share their name) the path through the active ones.
	static Transform At(Transform t, string path, bool active)
	{
		// t moves down one level per segment and the walk stops with null at the first segment
		// that has no child of that name.
		foreach (string name in path.Split('/'))
			if ((t = t.Cast<Transform>().FirstOrDefault(c => c.name == name && (!active || c.gameObject.activeSelf))) == null) return null;
		return t;
	}

	static IEnumerable<GameObject> AllObjects()
	{
		// Roots are pushed reversed and children last to first, so objects come out in hierarchy
		// order: each root, then its children from child 0 down.
		Stack<Transform> open = new Stack<Transform>(EngineHost.Roots().Select(g => g.transform).Reverse());
		while (open.Count > 0)
		{
			Transform t = open.Pop();
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; i--) open.Push(t.GetChild(i));
		}
	}

	GameObject Active(string path)
	{
		GameObject g = Resolve(path);
		if (g == null) output.WriteLine(path + " is missing");
		else if (!g.activeInHierarchy) output.WriteLine(path + " is inactive");
		else return g;
		return null;
	}

	void Click(string path, string call, string arg)
	{
		GameObject g = Active(path);
		if (g == null) return;
		// The interactable check applies only when a Button exists, so objects without one can
		// always be clicked.
		Button button = g.GetComponent<Button>();
		if (button != null && !button.interactable)
		{
			output.WriteLine(path + " cannot be pressed");
			return;
		}
		Call(call, g, arg);
	}

	void Toggle(string path, string call)
	{
		GameObject g = Active(path);
		if (g == null) return;
		Toggle toggle = g.GetComponent<Toggle>();
		if (toggle == null || !toggle.interactable)
		{
			output.WriteLine(path + " cannot be changed");
			return;
		}
		// The toggle flips before the call, so the method reads the new isOn.
		toggle.isOn = !toggle.isOn;
		Call(call, g, null);
	}

	// What the phone's store calls once a payment goes through; no button calls them.
	static readonly string[] Payments = { "BuyDiamond", "Buy60Diamond", "GotDiamond" };

	// Calls a public method on the level's active component of that type, with what it takes.
	void Call(string call, GameObject source, string arg)
	{
		// The last dot splits the text, so "RunProject.Player.Jump" gives the type
		// "RunProject.Player" and the method "Jump"; with no dot, dot is -1, Substring throws
		// ArgumentOutOfRangeException, and Run's ArgumentException catch reports it.
		int dot = call.LastIndexOf('.');
		string typeName = call.Substring(0, dot);
		string method = call.Substring(dot + 1);
		// Types are looked up in the assembly that holds Login, by short or full name, and the
		// first match wins.
		Type type = typeof(Login).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
		// The target is the first enabled component of that type found in hierarchy order; it need
		// not be on the clicked object.
		Component target = type == null ? null : AllObjects().Where(o => o.activeInHierarchy)
			.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled));
		if (target == null)
		{
			output.WriteLine("no active " + typeName + " in this level");
			return;
		}
		// The first public method with that name and at most one parameter is used, so overloads
		// with more parameters cannot be reached.
		MethodInfo m = type.GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
		if (m == null)
		{
			output.WriteLine(typeName + " has no method " + method);
			return;
		}
		if (type == typeof(Login) && Payments.Contains(method))
		{
			output.WriteLine(call + " comes only from a payment through the phone's store");
			return;
		}
		// A GameObject parameter gets ARG resolved, or the clicked object; a Component parameter
		// gets that object's component of the type; any other type converts the ARG text with the
		// invariant culture, so "click X T.M 0.5" passes 0.5 to a float parameter.
		object[] args = new object[m.GetParameters().Length];
		if (args.Length == 1)
		{
			Type p = m.GetParameters()[0].ParameterType;
			GameObject argObj = source;
			if (arg != null && (p == typeof(GameObject) || typeof(Component).IsAssignableFrom(p)))
			{
				argObj = Resolve(arg);
				if (argObj == null)
				{
					output.WriteLine(arg + " is missing");
					return;
				}
			}
			if (p == typeof(GameObject)) args[0] = argObj;
			else if (typeof(Component).IsAssignableFrom(p)) args[0] = argObj.GetComponent(p);
			else args[0] = Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
		}
		// Reflection wraps whatever the game method throws; the inner exception goes to
		// EngineHost.Report and the shell keeps running.
		try { m.Invoke(target, args); }
		catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); }
	}

	// The two objects touch: each side's trigger and collision handlers hear of the other.
	void Hit(string path, string path2)
	{
		GameObject a = Active(path);
		// With no second path, the other side is the default player.
		GameObject b = path2 != null ? Active(path2) : DefaultPlayer();
		if (a == null || b == null)
		{
			if (b == null && path2 == null) output.WriteLine("no active player");
			return;
		}
		Collider2D ca = EnabledCollider(a);
		Collider2D cb = EnabledCollider(b);
		if (ca == null || cb == null)
		{
			output.WriteLine((ca == null ? a.name : b.name) + " has no enabled collider");
			return;
		}
		// Both trigger messages go out before both collision messages, and each side gets the
		// other's enabled collider, or a Collision2D built from the other object.
		a.SendMessage("OnTriggerEnter2D", cb);
		b.SendMessage("OnTriggerEnter2D", ca);
		a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
		b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
	}

	static Collider2D EnabledCollider(GameObject g)
	{
		// Disabled colliders are skipped; a run cloud has a disabled BoxCollider2D followed by a
		// trigger Collider2D, so the trigger is the one handed over.
		return g.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
	}

	static GameObject DefaultPlayer()
	{
		// A run Player is preferred over the tutorial's GuidePlayer, and in each case the first
		// active one in hierarchy order is taken.
		GameObject player = AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.GetComponents<RunProject.Player>().Length > 0);
		return player ?? AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.GetComponents<GuidePlayer>().Length > 0);
	}

	void Show(string path)
	{
		IEnumerable<GameObject> tops = EngineHost.Roots();
		if (path != null)
		{
			GameObject root = Resolve(path);
			if (root == null)
			{
				output.WriteLine(path + " is missing");
				return;
			}
			tops = new[] { root };
		}
		// A top that is inactive in the hierarchy prints nothing, including one named by path.
		foreach (GameObject g in tops) if (g.activeInHierarchy) Show(g, 0);
	}

	void Show(GameObject g, int depth)
	{
		List<string> state = new List<string>();
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is Text t) state.Add("\"" + t.text + "\"");
			else if (c is Slider s) state.Add("slider " + s.value + "/" + s.maxValue);
			else if (c is Toggle tg) state.Add((tg.isOn ? "on" : "off") + (tg.interactable ? "" : " locked"));
			else if (c is Button bt && !bt.interactable) state.Add("locked");
		}
		output.WriteLine(new string(' ', depth * 2) + g.name + (state.Count > 0 ? "  " + string.Join(" ", state) : ""));
		foreach (Transform child in g.transform)
			if (child.gameObject.activeSelf) Show(child.gameObject, depth + 1);
	}
}
