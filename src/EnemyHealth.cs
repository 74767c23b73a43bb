/*
 * Applies damage to an enemy. Once m_IsDeath is set, every later call is ignored, so a kill is
 * counted only once. DestoryDeath removes the enemy from the registry and destroys it without
 * counting a kill. Other damage lowers Blood, clamped at 0. For example, Blood 30 with damage 50
 * gives 0, which sets the death flag and animator bool, stops the mover and the agent, and raises
 * KillNumber.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {
	public float m_bloodMax = 100;
	public float Blood = 100;
	public bool m_IsDeath;
	public bool m_isCastBlood;

	public void CastBlood(float damage, EnumDeath type, int part, bool a, bool b){
		if (m_IsDeath) return;
		// The enemy got away: it leaves the scene without counting as a kill.
		if (type == EnumDeath.DestoryDeath) {
			EnemyController.getInstance.Enemies.Remove (GetComponent<Enemy> ().m_count);
			Destroy (gameObject);
			return;
		}
		Blood = Mathf.Max (0, Blood - damage);
		if (Blood <= 0) {
			m_IsDeath = true;
			GetComponent<Animator> ().SetBool ("isdeath", true);
			GetComponent<SWS.navMove> ().Stop ();
			GetComponent<NavMeshAgent> ().Stop ();
			GameDataControl.getInstance.KillNumber++;
		}
	}
}
