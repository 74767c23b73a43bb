// Stand-in for NGUI's TweenAlpha, TweenPosition, TweenScale and TweenRotation (small working replacements written from their callers).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float m_alpha = 1f;

	// The alpha of the widget on this object, or an own value when there is none.
	public float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : m_alpha; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; else m_alpha = value; }
	}

	protected override void Sample(float factor) { value = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Each Begin in this stub keeps a style and delay set earlier, unlike NGUI, whose Begin sets
	/// style back to Once and delay to 0.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = GetOrAdd<TweenAlpha>(go);
		tw.from = tw.value;
		tw.to = alpha;
		tw.Restart(duration);
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = GetOrAdd<TweenPosition>(go);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		tw.Restart(duration);
		return tw;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = GetOrAdd<TweenScale>(go);
		tw.from = go.transform.localScale;
		tw.to = scale;
		tw.Restart(duration);
		return tw;
	}
}

public class TweenRotation : UITweener
{
	public Quaternion from = Quaternion.identity;
	public Quaternion to = Quaternion.identity;

	protected override void Sample(float factor) { transform.localRotation = Quaternion.Slerp(from, to, factor); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tw = GetOrAdd<TweenRotation>(go);
		tw.from = go.transform.localRotation;
		tw.to = rot;
		tw.Restart(duration);
		return tw;
	}
}
