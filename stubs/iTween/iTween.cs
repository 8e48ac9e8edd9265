// Replacement for the iTween tweening library, not the library: own code with the members the scripts call.
// A tween is a script on its object that runs on game time: it waits its delay, takes its value from start
// to end over its time with its ease, loops or ping-pongs when asked, and else sends oncomplete.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public enum EaseType { linear, easeInQuad, easeOutBack, easeInOutExpo, easeInOutBack }

public enum LoopType { none, loop, pingPong }

public class iTween : MonoBehaviour
{
	Func<Action<float>> begin;
	Action<float> step;
	float startTime, time, delay;
	EaseType easeType;
	LoopType loopType;
	bool backwards;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Vector3 amount = Axes(args, Vector3.zero);
		Launch(target, args, () =>
		{
			Vector3 from = target.transform.position;
			return e => target.transform.position = from + amount * e;
		});
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args["islocal"] is true;
		Launch(target, args, () =>
		{
			Vector3 from = local ? target.transform.localPosition : target.transform.position;
			Vector3 to = Axes(args, from);
			return e =>
			{
				Vector3 p = from + (to - from) * e;
				if (local)
					target.transform.localPosition = p;
				else
					target.transform.position = p;
			};
		});
	}

	// x, y and z are whole turns.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Vector3 turns = Axes(args, Vector3.zero);
		Launch(target, args, () =>
		{
			Vector3 from = target.transform.eulerAngles;
			return e => target.transform.eulerAngles = from + turns * (360f * e);
		});
	}

	// The scale shakes by the amount and settles back where it was.
	public static void PunchScale(GameObject target, Hashtable args)
	{
		Vector3 amount = Axes(args, Vector3.zero);
		Launch(target, args, () =>
		{
			Vector3 from = target.transform.localScale;
			return e => target.transform.localScale = from + amount * ((float)Math.Sin(e * Math.PI * 6) * (1 - e));
		});
	}

	public static void ColorTo(GameObject target, Color color, float time) => ColorTo(target, Hash("color", color, "time", time));

	public static void ColorTo(GameObject target, Hashtable args) => Launch(target, args, () => Tint(target, c => (Color)args["color"]));

	public static void FadeTo(GameObject target, float alpha, float time) =>
		Launch(target, Hash("time", time), () => Tint(target, c => new Color(c.r, c.g, c.b, alpha)));

	// Colour tweens change the material colour of the object's renderer and of its children's.
	internal static Action<float> Tint(GameObject target, Func<Color, Color> end)
	{
		var steps = target.GetComponentsInChildren<Renderer>(true).Select(r =>
		{
			Color from = r.material.color, to = end(from);
			return (Action<float>)(e => r.material.color = Lerp(from, to, e));
		}).ToArray();
		return e => { foreach (var s in steps) s(e); };
	}

	internal static Color Lerp(Color a, Color b, float e) =>
		new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);

	// begin is called once the delay has passed: it takes the start values and gives the step for an eased 0..1.
	internal static void Launch(GameObject target, Hashtable args, Func<Action<float>> begin)
	{
		float time = Number(args, "time", 1f), delay = Number(args, "delay", 0f);
		string oncomplete = args["oncomplete"] as string;
		var oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		if (time <= 0 && delay <= 0)
		{
			begin()(1);
			if (oncomplete != null)
				oncompletetarget.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
			return;
		}
		var tween = target.AddComponent<iTween>();
		tween.begin = begin;
		tween.startTime = Time.time;
		tween.time = time;
		tween.delay = delay;
		tween.easeType = Parse(args["easeType"], EaseType.linear);
		tween.loopType = Parse(args["loopType"], LoopType.none);
		tween.oncomplete = oncomplete;
		tween.oncompletetarget = oncompletetarget;
	}

	void Update()
	{
		float elapsed = Time.time - startTime - delay;
		if (elapsed < 0)
			return;
		if (step == null)
			step = begin();
		float p = time > 0 ? Math.Min(1f, elapsed / time) : 1f;
		step(Ease(easeType, backwards ? 1 - p : p));
		if (p < 1)
			return;
		if (loopType != LoopType.none)
		{
			startTime += time;
			backwards = loopType == LoopType.pingPong && !backwards;
			return;
		}
		Destroy(this);
		if (oncomplete != null)
			oncompletetarget.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f, s2 = s * 1.525f;
		switch (type)
		{
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutBack:
				t -= 1;
				return t * t * ((s + 1) * t + s) + 1;
			case EaseType.easeInOutExpo:
				if (t <= 0 || t >= 1)
					return t;
				return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
			case EaseType.easeInOutBack:
				t *= 2;
				if (t < 1)
					return t * t * ((s2 + 1) * t - s2) / 2;
				t -= 2;
				return (t * t * ((s2 + 1) * t + s2) + 2) / 2;
			default:
				return t;
		}
	}

	static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	static Vector3 Axes(Hashtable args, Vector3 v) => new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));

	static T Parse<T>(object value, T otherwise) where T : struct, Enum =>
		value is T t ? t : value is string name ? Enum.Parse<T>(name) : otherwise;
}
