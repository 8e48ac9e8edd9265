// Replacement for the iTween extension methods, not the library: own code with the members the scripts call.
// A "From" tween sets the given value at once and goes back to the value the object had.
using System.Linq;
using UnityEngine;

public static class iTweenExtensions
{
	public static void ColorTo(this GameObject go, Color color, float time, float delay) =>
		iTween.ColorTo(go, iTween.Hash("color", color, "time", time, "delay", delay));

	public static void ColorFrom(GameObject go, Color color, float time, float delay)
	{
		var renderers = go.GetComponentsInChildren<Renderer>(true);
		var originals = renderers.Select(r => r.material.color).ToArray();
		foreach (var r in renderers)
			r.material.color = color;
		iTween.Launch(go, iTween.Hash("time", time, "delay", delay), () => e =>
		{
			for (int i = 0; i < renderers.Length; i++)
				renderers[i].material.color = iTween.Lerp(color, originals[i], e);
		});
	}

	public static void ScaleFrom(GameObject go, Vector3 scale, float time, float delay, EaseType easeType, LoopType loopType = LoopType.none)
	{
		Vector3 original = go.transform.localScale;
		go.transform.localScale = scale;
		iTween.Launch(go, iTween.Hash("time", time, "delay", delay, "easeType", easeType, "loopType", loopType),
			() => e => go.transform.localScale = scale + (original - scale) * e);
	}

	// amount is in whole turns.
	public static void RotateBy(this GameObject go, Vector3 amount, float time, float delay, EaseType easeType, LoopType loopType) =>
		iTween.RotateBy(go, iTween.Hash("x", amount.x, "y", amount.y, "z", amount.z, "time", time, "delay", delay, "easeType", easeType, "loopType", loopType));
}
