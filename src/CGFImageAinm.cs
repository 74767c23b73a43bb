/*
 * Plays a one-shot scene image. RunAim moves the object to a target position, fades it out after a
 * delay and destroys it once the fade ends. Two near-instant tweens act as timers that fire the
 * caller's image and words callbacks partway through.
 */
using UnityEngine;

public class CGFImageAinm : MonoBehaviour {
    TweenAlpha m_twAph;
    TweenRotation m_twRo;
    TweenScale m_twSc1;

    EventDelegate.Callback m_endCall;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Times are in seconds. For example, RunAim(16, 10, 6, ...) moves the object for 16 s and
    /// fades it from 10 s to 16 s. imageCallBack fires just after 10 s and wordsCallBack at 10 + 6
    /// × 0.3 = 11.8 s.
    /// </summary>
    public void RunAim( float moveTime, float daltAphTime, float aphTime, Vector3 moveVe3, EventDelegate.Callback wordsCallBack, EventDelegate.Callback imageCallBack, EventDelegate.Callback end = null)
    {
        m_endCall = end;
        TweenPosition.Begin(gameObject, moveTime, moveVe3);
        m_twAph = TweenAlpha.Begin(gameObject, aphTime, 0);
        m_twAph.AddOnFinished(new EventDelegate.Callback(endCall));
        m_twAph.delay = daltAphTime;
        if (imageCallBack != null)
        {
            // A 0.01 s scale tween to unit size serves only as a delayed trigger for
            // imageCallBack.
            m_twSc1 = TweenScale.Begin(gameObject, 0.01f, new Vector3(1, 1, 1));
            m_twSc1.delay = daltAphTime;
            m_twSc1.AddOnFinished(imageCallBack);

        }
        if (wordsCallBack != null)
        {
            // Rotating to the current rotation changes nothing visible; this tween serves only as
            // a timer for wordsCallBack.
            m_twRo = TweenRotation.Begin(gameObject, 0.01f, gameObject.transform.localRotation);
            m_twRo.AddOnFinished(wordsCallBack);
            m_twRo.delay = daltAphTime + aphTime * 0.3f;
        }

    }
    /// <summary>
    /// Runs when the fade completes. Because the object is then destroyed, each object can run
    /// RunAim only once.
    /// </summary>
    public void endCall()
    {
        if (m_endCall != null)
            m_endCall();
            
        Object.Destroy(gameObject);
    }
}
