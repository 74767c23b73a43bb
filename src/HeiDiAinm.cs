/*
 * On Start, pulses the object's scale toward 1.2 and back with a one-second ping-pong tween.
 */
using UnityEngine;

public class HeiDiAinm : MonoBehaviour {
    private float m_time = 1;

	// Use this for initialization
	void Start () {
        TweenScale.Begin(gameObject, m_time, new Vector3(1.2f, 1.2f, 1.2f)).style = UITweener.Style.PingPong;
	}
	
}
