// Stand-in for iTween, written from what src/ calls: MoveTo, MoveBy, ScaleTo, ScaleBy and RotateBy on
// scaled time, with looptype, easetype and oncomplete. A tween is a component on its object, so it
// stops with the object; a new tween of the same kind replaces the running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, pingPong }

	string kind;
	Vector3 from, to;
	float time, elapsed;
	bool pingPong, easeInOut, stopped;
	string onComplete;
	GameObject onCompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", target.transform.position, (now, v) => v);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", target.transform.position, (now, v) => now + v);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", target.transform.localScale, (now, v) => v);
	}

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", target.transform.localScale, (now, v) => now * v);
	}

	/// <summary>Amounts are whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", target.transform.eulerAngles, (now, v) => now + 360 * v);
	}

	/// <summary>No tween is ever paused in this stand-in, so there is nothing to resume.</summary>
	public static void Resume(GameObject target)
	{
	}

	static void Launch(GameObject target, Hashtable args, string kind, Vector3 now, Func<float, float, float> combine)
	{
		foreach (iTween running in target.components.OfType<iTween>().Where(t => t.kind == kind))
		{
			running.stopped = true;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = now;
		tween.to = new Vector3(Axis(args, "x", now.x, combine), Axis(args, "y", now.y, combine), Axis(args, "z", now.z, combine));
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.pingPong = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
		tween.easeInOut = "easeInOutQuad".Equals(args["easetype"]);
		tween.onComplete = (string)args["oncomplete"];
		tween.onCompleteTarget = (GameObject)args["oncompletetarget"];
	}

	static float Axis(Hashtable args, string axis, float now, Func<float, float, float> combine)
	{
		return args.ContainsKey(axis) ? combine(now, Convert.ToSingle(args[axis])) : now;
	}

	void Update()
	{
		if (stopped)
			return;
		elapsed += Time.deltaTime;
		float t = time > 0 ? elapsed / time : 1;
		if (pingPong)
		{
			t %= 2;
			if (t > 1)
				t = 2 - t;
		}
		else if (t > 1)
			t = 1;
		float e = !easeInOut ? t : t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		Vector3 v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
		if (kind == "move")
			transform.position = v;
		else if (kind == "scale")
			transform.localScale = v;
		else
			transform.eulerAngles = v;
		if (!pingPong && t >= 1)
		{
			stopped = true;
			Destroy(this);
			if (onComplete != null)
				(onCompleteTarget ?? gameObject).SendMessage(onComplete);
		}
	}
}
