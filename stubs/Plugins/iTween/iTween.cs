// Stand-in of the iTween plug-in: a tween added to a game object that moves, scales, shakes or counts a value over the frame loop's time, then sends its "oncomplete" message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutQuad,
		easeOutExpo,
	}

	enum Kind
	{
		Move,
		Scale,
		Shake,
		Value,
	}

	Kind kind;
	Hashtable args;
	float time = 1f;
	float delay;
	EaseType easeType = EaseType.easeOutExpo;
	bool isLocal;
	float elapsed;
	bool started;
	Vector3 start;
	Vector3 end;
	Vector3[] path;

	// The arguments as pairs of name and value: "time", 0.3f, "oncomplete", "Done", ...
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	// "position" (with "islocal") or "path" (with "orienttopath").
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	// "scale".
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	// "amount": the shake's reach on each axis, fading out over the time; the object ends where it began.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Shake);
	}

	// "from" and "to" (float, Vector3 or Color); each frame the value is sent as "onupdate" to "onupdatetarget".
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		// A new tween of a kind takes over from the running one of that kind.
		foreach (iTween other in target.GetComponents<iTween>())
		{
			if (other.kind == kind && kind != Kind.Value) Destroy(other);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
		if (args.Contains("easetype"))
		{
			object ease = args["easetype"];
			if (ease is EaseType) tween.easeType = (EaseType)ease;
			else
			{
				EaseType parsed;
				if (Enum.TryParse(ease.ToString(), true, out parsed)) tween.easeType = parsed;
			}
		}
	}

	void Update()
	{
		// A copy made by Instantiate has no arguments of its own.
		if (args == null)
		{
			Destroy(this);
			return;
		}
		if (!started)
		{
			if (delay > 0f)
			{
				delay -= Time.deltaTime;
				return;
			}
			started = true;
			Begin();
		}

		elapsed += Time.deltaTime;
		float percent = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(percent);
		if (percent >= 1f)
		{
			Destroy(this);
			enabled = false;
			Callback("oncomplete", "oncompletetarget", args["oncompleteparams"]);
		}
	}

	void Begin()
	{
		switch (kind)
		{
			case Kind.Move:
				start = isLocal ? transform.localPosition : transform.position;
				if (args.Contains("path"))
				{
					path = (Vector3[])args["path"];
					end = path[path.Length - 1];
				}
				else
				{
					end = (Vector3)args["position"];
				}
				break;
			case Kind.Scale:
				start = transform.localScale;
				end = (Vector3)args["scale"];
				break;
			case Kind.Shake:
				start = isLocal ? transform.localPosition : transform.position;
				end = (Vector3)args["amount"];
				break;
		}
	}

	void Apply(float percent)
	{
		float t = Ease(percent);
		switch (kind)
		{
			case Kind.Move:
				Vector3 pos = path != null ? PointOnPath(t) : start + (end - start) * t;
				if (path != null && args.Contains("orienttopath") && (bool)args["orienttopath"] && percent < 1f)
				{
					Vector3 ahead = PointOnPath(Mathf.Min(1f, t + 0.05f));
					if ((ahead - pos).sqrMagnitude > 0f) transform.LookAt(ahead);
				}
				SetPosition(pos);
				break;
			case Kind.Scale:
				transform.localScale = start + (end - start) * t;
				break;
			case Kind.Shake:
				if (percent >= 1f)
				{
					SetPosition(start);
					break;
				}
				float fade = 1f - percent;
				SetPosition(start + new Vector3(UnityEngine.Random.Range(-end.x, end.x), UnityEngine.Random.Range(-end.y, end.y), UnityEngine.Random.Range(-end.z, end.z)) * fade);
				break;
			case Kind.Value:
				Callback("onupdate", "onupdatetarget", Value(args["from"], args["to"], t));
				break;
		}
	}

	void SetPosition(Vector3 pos)
	{
		if (isLocal) transform.localPosition = pos;
		else transform.position = pos;
	}

	static object Value(object from, object to, float t)
	{
		if (from is Color) return Color.Lerp((Color)from, (Color)to, t);
		if (from is Vector3) return (Vector3)from + ((Vector3)to - (Vector3)from) * t;
		float a = Convert.ToSingle(from);
		return a + (Convert.ToSingle(to) - a) * t;
	}

	// A smooth curve through the path's points (Catmull-Rom), t from 0 at the first point to 1 at the last.
	Vector3 PointOnPath(float t)
	{
		int segments = path.Length - 1;
		if (segments < 1) return path[0];
		float scaled = Mathf.Clamp01(t) * segments;
		int i = Mathf.Min(segments - 1, (int)scaled);
		float u = scaled - i;
		Vector3 p0 = path[Mathf.Max(0, i - 1)];
		Vector3 p1 = path[i];
		Vector3 p2 = path[i + 1];
		Vector3 p3 = path[Mathf.Min(path.Length - 1, i + 2)];
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.linear:
				return t;
			case EaseType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			default:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}

	void Callback(string nameKey, string targetKey, object value)
	{
		if (!args.Contains(nameKey)) return;
		GameObject receiver = args.Contains(targetKey) ? (GameObject)args[targetKey] : gameObject;
		if (receiver == null) return;
		if (value != null) receiver.SendMessage((string)args[nameKey], value, SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage((string)args[nameKey], SendMessageOptions.DontRequireReceiver);
	}
}
