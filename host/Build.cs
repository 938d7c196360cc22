// What the host builds the levels with: objects under a parent, placeholder layouts, and an
// inactive holder for prefabs, so that only their copies live in the level.
using UnityEngine;

static class Build
{
	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		if (parent != null && EngineHost.IsPlaceholder(parent.gameObject)) EngineHost.MarkPlaceholder(g);
		g.SetActive(active);
		return g;
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject g = Obj(name, parent);
		g.transform.localPosition = localPosition;
		return g;
	}

	// A layout that supplies any child or component asked of it; the scenes that held it are not written.
	public static GameObject Layout(string name, Transform parent = null, bool active = true)
	{
		GameObject g = Obj(name, parent, active);
		EngineHost.MarkPlaceholder(g);
		return g;
	}

	public static Transform Prefabs()
	{
		return Obj("Prefabs", null, false).transform;
	}
}
