/*
 * Base class for enemy scripts: a derived class supplies init, and the public fields hold its
 * components, path names, speeds and timings. addToNavMove turns on the NavMeshAgent, gives it the
 * scene's area mask from EnemyController and registers the enemy there under m_count. EnemyHealth
 * later uses the same key to remove it. doSitPatrol acts only for enemies with m_patrolOrSit set,
 * switching the animator and m_states together and stamping backTime.
 */
using UnityEngine;
using SWS;

public abstract class Enemy : MonoBehaviour {
	/// <summary>
	/// Key of this enemy in EnemyController.Enemies, used both when registering and when
	/// EnemyHealth removes it.
	/// </summary>
	public int m_count;
	public int m_states;
	public float backTime;
	public bool m_isStandInit;
	public FightMoveStates m_shootingStates;

	public Animator m_animator;
	public NavMeshAgent m_agent;
	public navMove m_navMove;
	public Messages m_mes;
	public EnemyShoot m_shoot;
	public EnemyHealth m_enemyHealth;
	public Transform m_playerTransform;
	public Transform m_selfTransform;
	public Transform m_woundedTransform;

	public string m_patrolWayName;
	public string m_fightWayName;
	public float m_patrolRunSpeed = 1.5f;
	public float m_shootRunSpeed = 4f;
	public float m_castBloodWalkSpeed = 1f;
	public bool m_isCastMove;

	public bool m_isTakeMoto;
	public bool m_runOutOfMoto;
	public bool m_isYawn;
	public bool m_patrolOrSit;

	public float m_bornStandTime = 2f;
	public float m_yawnStartTime = 5f;
	public float m_yawnTime = 1f;
	public float m_turnTime = 1f;
	public float m_patrolstandTime = 3f;
	public float m_patrolsitTime = 3f;
	public float m_findPlayerStayTime = 1f;
	public float m_notShootEnemyShootTime = 30f;
	public float m_pshootingStayTime = 1f;
	public float m_pshootingLookTime = 1f;
	public float m_pshootingStaySit = 1f;

	public int m_standInBunker;
	public int m_standKnife;
	public int m_shootNum = 2;
	public float m_firstToBunkerStandTime = 1f;
	public float m_bunkerStandTime = 1f;
	public float m_bunkerSitTime = 1f;
	public float m_bunkerAfterShootStandTime = 1f;
	public float m_shootTing = 0.5f;
	public float m_beforKnifeStandTime = 1f;
	public float m_afterKnifeStandTime = 1f;

	public abstract void init ();

	// Puts the enemy on the nav mesh areas of this scene and registers it under its count.
	public void addToNavMove ()
	{
		m_agent.enabled = true;
		m_agent.areaMask = EnemyController.getInstance.nNavAreaMaskValue;
		// Assigning by key replaces any enemy already registered under the same m_count rather
		// than throwing.
		EnemyController.getInstance.Enemies[m_count] = this;
	}

	// A sit/stand patroller starts sitting.
	public void doSitPatrol ()
	{
		if (m_patrolOrSit) {
			m_animator.SetInteger ("states", 12);
			// m_states mirrors the integer just sent to the animator, and backTime records the
			// Time.time of the switch.
			m_states = 12;
			backTime = Time.time;
		}
	}
}
