// Stand-in for NGUI's UITweener: the base of the tweens, moving a factor 0..1 over time (small working replacement written from its callers).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public float duration = 1f;
	public float delay;
	public Style style = Style.Once;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float tweenFactor;

	float m_dir = 1f;
	float m_elapsed;

	protected abstract void Sample(float factor);

	public void AddOnFinished(EventDelegate.Callback call)
	{
		EventDelegate.Add(onFinished, call);
	}

	public void SetOnFinished(EventDelegate.Callback call)
	{
		onFinished.Clear();
		EventDelegate.Add(onFinished, call);
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		m_dir = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = m_dir < 0f ? 1f : 0f;
		m_elapsed = 0f;
		Sample(tweenFactor);
	}

	void Update()
	{
		float dt = Time.deltaTime;
		m_elapsed += dt;
		// The delay is read here, so it may be set after Begin.
		float run = Mathf.Min(dt, m_elapsed - delay);
		if (run <= 0f)
			return;
		tweenFactor += m_dir * (duration > 0f ? run / duration : 1f);
		if (style == Style.Loop)
		{
			tweenFactor -= (float)System.Math.Floor(tweenFactor);
		}
		else if (style == Style.PingPong)
		{
			if (tweenFactor > 1f || tweenFactor < 0f)
			{
				tweenFactor = tweenFactor > 1f ? 2f - tweenFactor : -tweenFactor;
				m_dir = -m_dir;
			}
		}
		else if (tweenFactor >= 1f || tweenFactor <= 0f)
		{
			tweenFactor = Mathf.Clamp01(tweenFactor);
			Sample(tweenFactor);
			// Disabled before the callbacks, which may Begin this tween again.
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(tweenFactor);
	}

	protected static T GetOrAdd<T>(GameObject go) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null)
			tw = go.AddComponent<T>();
		return tw;
	}

	// Used by Begin once from/to are set: plays forward from the start; no duration sets the end at once.
	protected void Restart(float time)
	{
		duration = time;
		onFinished.Clear();
		tweenFactor = 0f;
		m_dir = 1f;
		m_elapsed = 0f;
		enabled = true;
		if (time <= 0f)
		{
			tweenFactor = 1f;
			Sample(1f);
			enabled = false;
		}
	}
}
