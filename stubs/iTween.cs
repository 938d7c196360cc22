// Stand-in for the iTween plug-in: MoveTo moves "x" linearly over "time"; ValueTo sends "onupdate"
// to "onupdatetarget" each frame with a value going from "from" to "to" over "time".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	float elapsed;
	float duration;
	float from;
	float to;
	bool move;
	string onUpdate;
	GameObject updateTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Always linear here, ignoring keys beyond x and time, unlike iTween, which eases out by
	/// default and honours keys such as delay and easetype.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.move = true;
		t.from = target.transform.position.x;
		t.to = Convert.ToSingle(args["x"]);
		t.duration = Convert.ToSingle(args["time"]);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.from = Convert.ToSingle(args["from"]);
		t.to = Convert.ToSingle(args["to"]);
		t.duration = Convert.ToSingle(args["time"]);
		t.onUpdate = (string)args["onupdate"];
		t.updateTarget = (GameObject)args["onupdatetarget"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
		float v = from + (to - from) * k;
		if (move)
		{
			Vector3 p = transform.position;
			transform.position = new Vector3(v, p.y, p.z);
		}
		else if (updateTarget != null)
		{
			updateTarget.SendMessage(onUpdate, v);
		}
		if (k >= 1f) Destroy(this);
	}
}
