/*
 * One-shot sound trigger: other code sets m_isShooting, and the next Update clears it and plays
 * m_shootClip once at the enemy's position.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {
	public bool m_isSnipe;
	public bool m_isShooting;
	public AudioClip m_shootClip;

	void Update () {
		if (m_isShooting) {
			m_isShooting = false;
			AudioSource.PlayClipAtPoint (m_shootClip, transform.position);
		}
	}
}
