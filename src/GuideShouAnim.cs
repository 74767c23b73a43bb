/*
 * runAnim pulses this object's scale between its current value and 1.2 without end.
 */
using UnityEngine;

public class GuideShouAnim : MonoBehaviour {
	private float m_time = 0.5f;

	public void runAnim(){
		TweenScale.Begin (gameObject, m_time, new Vector3 (1.2f, 1.2f, 1.2f)).style = UITweener.Style.PingPong;
	}
}
