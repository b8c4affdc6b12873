// Stand-in for NGUI, not NGUI itself: position and scale tweens, written from this project's calls.
using System.Collections.Generic;
using UnityEngine;

// Moves a value from where it was to a target over a duration (0: at once), ends exactly on the
// target, runs onFinished and stops.
public abstract class UITweener : MonoBehaviour
{
	public float duration;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	protected Vector3 from, to;
	float elapsed;

	protected abstract Vector3 value { get; set; }

	protected static T Begin<T>(GameObject go, float duration, Vector3 target) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.from = tween.value;
		tween.to = target;
		tween.elapsed = 0;
		tween.enabled = true;
		if (duration <= 0) tween.value = target;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : System.Math.Min(1f, elapsed / duration);
		value = t >= 1 ? to : from + (to - from) * t;
		if (t < 1) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}
}

public class TweenPosition : UITweener
{
	protected override Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, pos); }
}

public class TweenScale : UITweener
{
	protected override Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, scale); }
}
