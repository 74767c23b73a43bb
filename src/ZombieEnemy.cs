/*
 * Runs one enemy as a per-frame state machine over m_states, set up in Start and init so that
 * every waypoint carries a Pause message and the navMove mover stops at each one. Update only
 * calls doStaus, so the enemy reacts only when the shared EnemyController reports the player
 * found. Once alerted, it follows the fight path stop by stop; at each stop it sits, stands and
 * fires until m_hasShootNum reaches m_shootNum. At the final waypoint it switches to a melee loop
 * that keeps alternating the knife idle and attack states.
 */
using SmoothMoves;
using UnityEngine;
using SWS;

public class ZombieEnemy : Enemy
{
	/// <summary>
	///已经开枪的数目
	/// </summary>
	int m_hasShootNum = 0;


	// Use this for initialization
	void Start ()
	{
		// Starting in Run means doShootingStay skips look-around and sitting and goes straight to
		// the fight path, unless m_shootingStates is changed later.
		m_shootingStates =FightMoveStates.Run;
		m_animator = this.GetComponent<Animator> ();
		
		if (EnemyController.getInstance.m_enemyFindPlayer) {
			m_animator.SetInteger ("states", 0);
		} else {
			m_animator.SetInteger ("states", 0);
		}		
		
		m_animator.SetBool ("isdeath", false);
		
		m_agent = this.GetComponent<NavMeshAgent> ();
		m_navMove = this.GetComponent<navMove> ();
		m_mes = m_navMove.messages;
		
		m_states = 0;
		
		m_playerTransform = GameObject.FindGameObjectWithTag ("Player").transform;
		
		m_selfTransform = this.transform;
		backTime = Time.time;
		
		m_shoot = this.GetComponent<EnemyShoot> ();

		m_enemyHealth = this.GetComponent<EnemyHealth>();

		addToNavMove ();
		// init needs m_mes and m_navMove, so it runs after the component lookups.
		init ();
		doSitPatrol ();
	}

	public override void init ()
	{
		// Each waypoint of the chosen path gets a Pause message. The fight path is used without
		// looping if the alarm is already up; otherwise the patrol path ping-pongs at patrol
		// speed.
		if (EnemyController.getInstance.m_enemyFindPlayer) {
			for (int i=0; i<WaypointManager.Paths[m_fightWayName].waypoints.Length; i++) {
				MessageOptions messageO = m_mes.GetMessageOption (i);
				messageO.message.Add ("Pause");
				m_mes.FillOptionWithValues (messageO);	
			}
		} else {
			for (int i=0; i<WaypointManager.Paths[m_patrolWayName].waypoints.Length; i++) {
				MessageOptions messageO = m_mes.GetMessageOption (i);
				messageO.message.Add ("Pause");	
				m_mes.FillOptionWithValues (messageO);					
			}
		}		
		if (EnemyController.getInstance.m_enemyFindPlayer) {
			m_navMove.SetPath (WaypointManager.Paths[m_fightWayName]);
			m_navMove.loopType = navMove.LoopType.none;
			m_navMove.ChangeSpeed (m_shootRunSpeed);
		} else {
			m_navMove.SetPath (WaypointManager.Paths[m_patrolWayName]);
			m_navMove.loopType = navMove.LoopType.pingPong;
			m_navMove.ChangeSpeed (m_patrolRunSpeed);
		}
		
		// The mover is placed on the path but held paused until a handler calls Resume.
		m_navMove.StartMove ();
		m_navMove.Pause ();
		// While riding a moto, the mover and the agent are both disabled, and doStaus returns
		// early.
		if (!m_runOutOfMoto && m_isTakeMoto) {
			m_navMove.Stop ();
			m_agent.Stop ();
			
			m_navMove.enabled = false;
			m_agent.enabled = false;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		doStaus ();
	}

	/// <summary>
	/// States 0 to 12 each have a handler; any other value does nothing. Nothing runs on a moto,
	/// after death, or during m_isCastBlood.
	/// </summary>
	void doStaus ()
	{
		if (m_isTakeMoto && !m_runOutOfMoto) {
			return;
		}
		if(m_enemyHealth&&m_enemyHealth.m_IsDeath)return;
		if(m_enemyHealth.m_isCastBlood){
			return;
		}
		
		
		switch (m_states) {
		case 0:
			doBornStay ();
			break;
		case 1:
			doYawn ();
			break;
		case 2:
			doPatrol ();
			break;
		case 3:
			doTurn ();
			break;
		case 4:
			doShootingStay ();
			break;
		case 5:
			doLookAround ();
			break;
		case 6:
			doStaySit ();
			break;
		case 7:
			doRunToBunker ();
			break;
		case 8:
			doStandOnBunker ();
			break;
		case 9:
			doSitInBunker ();
			break;
		case 10:
			doShooting ();
			break;
		case 11:
			doKnifeStand ();
			break;
		case 12:
			doKnife ();
			break;
		}
		
	}
	/// <summary>
	/// 出生站立待机
	/// </summary>
	void doBornStay ()
	{
		// Only the shared alarm flag sends this enemy into state 4.
		if (EnemyController.getInstance.m_enemyFindPlayer) {
			backTime = Time.time;
			m_animator.SetInteger ("states", 4);
			m_navMove.Pause ();
			m_states = 4;
			return;
		}
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		// Idle ends after one full play of Base Layer.idle, with no transition running and
		// m_bornStandTime elapsed.
		if (animatorInfo.nameHash == Animator.StringToHash ("Base Layer.idle") &&
				!m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 &&
				(Time.time - backTime) >= m_bornStandTime) {
			m_animator.SetInteger ("states", 1);
			m_states = 2;	
			m_navMove.Resume ();
					backTime = Time.time;
				}
	}
	/// <summary>
	/// 出生时判断伊拉拉还是巡逻  从待机到移动
	/// </summary>
	void doPatrol ()
	{
		
		if (EnemyController.getInstance.m_enemyFindPlayer) {
			backTime = Time.time;
			m_animator.SetInteger ("states", 4);
			m_navMove.Pause ();
			m_states = 4;
			return;
		}		
		
		if (((Time.time - backTime) >= m_yawnStartTime) && m_isYawn) {
			backTime = Time.time;
			// The int Random.Range returns 1 to 99, so about 29 percent of rolls start a yawn.
			int randomNumber = Random.Range (1, 100);
			if (randomNumber < 30) {
				m_animator.SetInteger ("states", 2);
				m_navMove.Pause ();
				m_states = 1;
				return;
			}
		}
		// A stop at a waypoint, caused by its Pause message, plays the turn state.
		if (m_agent.velocity.magnitude <= 0.01 && !m_navMove.isPlaying) {
			
			m_animator.SetInteger ("states", 3);
			m_states = 3;
		}	
	}
	/// <summary>
	/// 转弯
	/// </summary>
	void doTurn ()
	{
		if (EnemyController.getInstance.m_enemyFindPlayer) {
			backTime = Time.time;
			m_animator.SetInteger ("states", 4);
			m_navMove.Pause ();
			m_states = 4;
			return;
		}		
		
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		if (animatorInfo.nameHash == Animator.StringToHash ("Base Layer.turn") &&
				!m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_turnTime) {
			m_states = 2;	
			m_navMove.Resume ();
			backTime = Time.time;
			m_animator.SetInteger ("states", 1);
		}	
	}
	/// <summary>
	/// 打哈欠
	/// </summary>
	void doYawn ()
	{
		if (EnemyController.getInstance.m_enemyFindPlayer) {
			backTime = Time.time;
			m_animator.SetInteger ("states", 4);
			m_navMove.Pause ();
			m_states = 4;
			return;
		}
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		if (animatorInfo.nameHash == Animator.StringToHash ("Base Layer.yawn") &&
				!m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_yawnTime) {
			m_animator.SetInteger ("states", 1);
			backTime = Time.time;
			m_states = 2;
			m_navMove.Resume ();
		}	
	}
	/// <summary>
	///射击待机
	/// </summary>
	void doShootingStay ()
	{
		// After m_pshootingStayTime, both look-around modes enter state 5, which later chooses
		// between sitting and running. Sit enters state 6, and Run builds the fight path and runs
		// in state 7.
		if ((Time.time - backTime) >= m_pshootingStayTime) {
			backTime = Time.time;
			switch (m_shootingStates) {
			case FightMoveStates.LookAroundToSit:
				m_animator.SetInteger ("states", 5);
				m_states = 5;
				break;
			case FightMoveStates.LookAroundToRun:
				m_animator.SetInteger ("states", 5);
				m_states = 5;
				break;
			case FightMoveStates.Sit:
				m_animator.SetInteger ("states", 6);
				m_states = 6;
				break;
			case FightMoveStates.Run:
				patrolToFight ();
				doChangeWalk();
				m_states = 7;
				break;
			}
		}
	}
	
	/// <summary>
	///寻视
	/// </summary>
	void doLookAround ()
	{
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		// The look-around ends after its clip and m_pshootingLookTime; only the two look-around
		// modes lead anywhere.
		if (animatorInfo.nameHash == Animator.StringToHash ("runToPoint.lookaround") &&
				!m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_pshootingLookTime) {
			backTime = Time.time;
			switch (m_shootingStates) {
			case FightMoveStates.LookAroundToRun:
				patrolToFight ();
				doChangeWalk();
				m_states = 7;
				break;
			case FightMoveStates.LookAroundToSit:
				m_animator.SetInteger ("states", 6);
				m_states = 6;	
				break;
			}
		}
	}
	
	/// <summary>
	///蹲地待机
	/// </summary>
	void doStaySit ()
	{
		
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		// After the crouch clip and m_pshootingStaySit, the enemy starts running the fight path.
		if (animatorInfo.nameHash == Animator.StringToHash ("runToPoint.staysitdown") &&
				!m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_pshootingStaySit) {
					backTime = Time.time;
					patrolToFight ();
					doChangeWalk();
					m_states = 7;
				}
	}
	/// <summary>
	///跑向堡垒
	/// </summary>
	void doRunToBunker ()
	{
		

		// Below 80 percent health the enemy switches once to the slower walk; m_isCastMove
		// prevents repeats.
		if(!m_isCastMove && m_enemyHealth.Blood/m_enemyHealth.m_bloodMax <0.8f)
		{
			m_navMove.ChangeSpeed (m_castBloodWalkSpeed);
			m_isCastMove = true;
			m_animator.SetInteger("states",17);
		}

		if (m_agent.velocity.magnitude <= 0.01 && !m_navMove.isPlaying) {
			// Stopping at index Length - 1 or later starts melee in state 11; any earlier stop is
			// treated as a bunker, entered at sub-phase 0 with the shot count reset. Example: with
			// 4 waypoints, a stop at index 3 starts melee and a stop at index 1 or 2 is a bunker.
			if (m_navMove.currentPoint >= WaypointManager.Paths[m_fightWayName].waypoints.Length - 1) {
				backTime = Time.time;
				m_states = 11;
				m_animator.SetInteger ("states", 11);
				m_standKnife = 0;
			} else {
				backTime = Time.time;
				m_animator.SetInteger ("states", 8);
				m_states = 8;
				m_standInBunker = 0;
				m_hasShootNum = 0;
			}
		}
	}
	/// <summary>
	///堡垒上站立
	/// </summary>
	void doStandOnBunker ()
	{
		// m_standInBunker selects a sub-phase. In 0, the enemy waits m_firstToBunkerStandTime and
		// then sits. In 1 (after a sit), it waits m_bunkerStandTime, faces the player and fires in
		// state 10. In 2 (after each shot), it waits m_bunkerAfterShootStandTime and then either
		// leaves or sits again.
		if (m_standInBunker == 0) {
			if ((Time.time - backTime) >= m_firstToBunkerStandTime) {
				backTime = Time.time;
				m_animator.SetInteger ("states", 9);
				m_states = 9;
				m_standInBunker = 1;
				m_hasShootNum = 0;
			}
		} else if (m_standInBunker == 1) {
			if ((Time.time - backTime) >= m_bunkerStandTime) {
				backTime = Time.time;
				m_animator.SetInteger ("states", 10);
				m_states = 10;
				m_standInBunker = 2;
				m_selfTransform.LookAt(m_playerTransform);
			}
		} else if (m_standInBunker == 2) {
			if ((Time.time - backTime) >= m_bunkerAfterShootStandTime) {
				// Example: with m_shootNum 3, the enemy sits and shoots three times before
				// resuming. Because the check happens only after a shot, m_shootNum 0 still
				// produces one shot.
				if (m_hasShootNum >= m_shootNum) {
					backTime = Time.time;
					doChangeWalk();
					m_states = 7;
					m_navMove.Resume ();
				} else {
					backTime = Time.time;
					m_animator.SetInteger ("states", 9);
					m_states = 9;
					m_standInBunker = 1;
				}
			}
		}
	}
	/// <summary>
	///躲在堡垒小于-2
	/// </summary>
	void doSitInBunker ()
	{
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		// After the sit clip and m_bunkerSitTime, the enemy returns to standing sub-phase 1, which
		// leads to the next shot.
		if (animatorInfo.nameHash == Animator.StringToHash ("shooting.sit") &&
				!m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_bunkerSitTime) {
					backTime = Time.time;
					m_animator.SetInteger ("states", 8);
					m_states = 8;
					m_standInBunker = 1;
				}
	}
	
	/// <summary>
	///开枪
	/// </summary>
	void doShooting ()
	{
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		// m_shoot.m_isShooting is set only after the shoot clip finishes and m_shootTing has
		// passed; the enemy then returns to sub-phase 2 and counts the shot.
		if (animatorInfo.nameHash == Animator.StringToHash ("shooting.shoot") &&
				!m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_shootTing) {

				
					backTime = Time.time;
					m_shoot.m_isShooting = true;
					m_animator.SetInteger ("states", 8);
					m_states = 8;
					m_standInBunker = 2;
					m_hasShootNum++;
				}
	}
	/// <summary>
	///近战待机
	/// </summary>
	void doKnifeStand ()
	{
		// doKnife leaves m_standKnife at 1, so after each attack the idle waits
		// m_afterKnifeStandTime, resets to 0, and then waits m_beforKnifeStandTime before
		// attacking again.
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		if (m_standKnife == 0) {
			if (animatorInfo.nameHash == Animator.StringToHash ("knife.idle") &&
			    !m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_beforKnifeStandTime) {
				backTime = Time.time;
				m_animator.SetInteger ("states", 12);
				m_states = 12;
				m_standKnife = 1;
			}
		} else if (m_standKnife == 1) {
			if (animatorInfo.nameHash == Animator.StringToHash ("knife.idle") &&
			    !m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_afterKnifeStandTime) {
				backTime = Time.time;
				m_animator.SetInteger ("states", 11);
				m_states = 11;
				m_standKnife = 0;
			}
		}
	}
	/// <summary>
	///近战
	/// </summary>
	void doKnife ()
	{
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		// The attack also waits m_afterKnifeStandTime before it returns to the idle state 11.
		if (animatorInfo.nameHash == Animator.StringToHash ("knife.attack") &&
				!m_animator.IsInTransition (0) && animatorInfo.normalizedTime >= 1 && (Time.time - backTime) >= m_afterKnifeStandTime) {

					
					backTime = Time.time;
					m_states = 11;
					m_animator.SetInteger ("states", 11);
				}
	}

	void doChangeWalk()
	{
		// Health below 80 percent picks the wounded walk speed and sets m_isCastMove; otherwise
		// the run speed is used and the flag is cleared.
		if(m_enemyHealth.Blood/m_enemyHealth.m_bloodMax <0.8f)
			{
				m_navMove.ChangeSpeed (m_castBloodWalkSpeed);
				m_isCastMove = true;
				m_animator.SetInteger("states",17);
			}else {
				m_navMove.ChangeSpeed(m_shootRunSpeed);
				m_isCastMove = false;
				m_animator.SetInteger("states",7);
			}
	}
	void patrolToFight ()
	{
		m_navMove.loopType = navMove.LoopType.none;		
		m_navMove.ChangeSpeed (m_shootRunSpeed);
		m_navMove.moveToPath = true;
		m_navMove.updateRotation = true;
		// Uses the shared fight path directly and appends another Pause message to each of its
		// points, so every stop before the last is treated as a bunker.
		m_navMove.SetPath (WaypointManager.Paths[m_fightWayName]);
		for (int i=0; i<WaypointManager.Paths[m_fightWayName].waypoints.Length; i++) {
			MessageOptions messageO = m_mes.GetMessageOption (i);
			messageO.message.Add ("Pause");
			m_mes.FillOptionWithValues (messageO);	
		}
		m_navMove.Resume ();
	}

}
