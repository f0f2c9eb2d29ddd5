// Stand-in for the GoKit tween library, which can't be had here: tweens of a transform's
// localPosition and uniform scale that advance with the engine's frames and land on their end value.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// This stub has only three ease curves; GoKit's own enum offers many more, such as elastic and
/// bounce ones.
/// </summary>
public enum GoEaseType
{
	Linear,
	SineIn,
	SineOut,
}

public class GoTweenConfig
{
	internal Vector3 end;
	internal bool isRelative, isScale;
	internal GoEaseType easeType;

	public GoTweenConfig localPosition (Vector3 endValue, bool isRelative = false)
	{
		end = endValue;
		this.isRelative = isRelative;
		return this;
	}

	// Relative scales multiply the current scale: 1.05 grows it by a twentieth.
	public GoTweenConfig scale (float endValue, bool isRelative = false)
	{
		end = Vector3.one * endValue;
		this.isRelative = isRelative;
		isScale = true;
		return this;
	}

	public GoTweenConfig setEaseType (GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}
}

public class GoTween
{
	readonly Coroutine run;

	internal GoTween (Transform target, float duration, GoTweenConfig config)
	{
		run = Engine.Run (null, Play (target, duration, config));
	}

	static IEnumerator Play (Transform target, float duration, GoTweenConfig config)
	{
		Vector3 from = config.isScale ? target.localScale : target.localPosition;
		Vector3 to = !config.isRelative ? config.end : config.isScale ? from * config.end.x : from + config.end;
		for (float elapsed = 0f; elapsed < duration;) {
			yield return null;
			elapsed += Time.deltaTime;
			float t = Math.Min (elapsed / duration, 1f);
			t = config.easeType == GoEaseType.SineIn ? 1f - MathF.Cos (t * MathF.PI / 2f)
				: config.easeType == GoEaseType.SineOut ? MathF.Sin (t * MathF.PI / 2f) : t;
			Vector3 value = elapsed >= duration ? to : from + (to - from) * t;
			if (config.isScale)
				target.localScale = value;
			else
				target.localPosition = value;
		}
	}

	public IEnumerator waitForCompletion ()
	{
		while (!run.done)
			yield return null;
	}
}

public static class Go
{
	public static GoTween to (Transform target, float duration, GoTweenConfig config) => new GoTween (target, duration, config);
}

public static class GoKitTransformExtensions
{
	public static GoTween localPositionTo (this Transform self, float duration, Vector3 endValue, bool isRelative = false) =>
		Go.to (self, duration, new GoTweenConfig ().localPosition (endValue, isRelative));

	public static GoTween scaleTo (this Transform self, float duration, float endValue, bool isRelative = false) =>
		Go.to (self, duration, new GoTweenConfig ().scale (endValue, isRelative));
}
