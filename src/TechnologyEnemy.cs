/*
 * Drives one enemy as a per-frame state machine over m_states. Start gathers the animator, navMove
 * path follower, NavMesh agent, shooting and health components, and init then loads a waypoint
 * path with a Pause message on every point, so the mover halts at each one. Update first decides
 * whether the enemy has entered its escape phase: either the shared EnemyController already
 * reports the player found, or m_notShootEnemyShootTime has passed and the enemy raises that
 * shared alarm itself. doStaus then dispatches to one handler, and each handler moves m_states on
 * only when its timer, counted from backTime, and usually its animator clip have both finished.
 * Once alerted, patrolToFight builds a private fight path, optionally detouring to rest at a
 * wounded point, and arrival at its end calls EnemyHealth.CastBlood with EnumDeath.DestoryDeath.
 */
using SmoothMoves;
using UnityEngine;
using SWS;
using System.Xml.Serialization;
using System;

public class TechnologyEnemy : Enemy {

	/// <summary>
	/// Time.time recorded in Start; Update measures against it to raise the global alarm on its
	/// own.
	/// </summary>
	public float m_activityBackTime;
	
	/// <summary>
	/// Only ever set to true in this class; once it is true, patrol handlers jump to state 4 and
	/// the bunker handlers may leave instead of sitting.
	/// </summary>
	bool m_isInEsc = false;
	/// <summary>
	/// Read in doShootingStay to choose between running to the wounded point (state 7) and running
	/// straight to the end (state 10); patrolToFight clears it when m_woundedTransform is not set.
	/// </summary>
	public bool m_hasWounded;
	/// <summary>
	/// 治疗时间
	/// </summary>
	public float m_fixWoundedTime = 15f; 
	/// <summary>
	/// 需要治疗的标志
	/// </summary>
	public bool m_shouldFix;
	/// <summary>
	/// 治疗之后或者不需要治疗等待时间
	/// </summary>
	public float m_standToEscTime;
	/// <summary>
	/// Per-enemy copy of the fight PathManager, parented to this enemy, which holds the waypoint
	/// list built in patrolToFight.
	/// </summary>
	public PathManager pa;
	/// <summary>
	/// Set to true once patrolToFight has installed the fight path.
	/// </summary>
	public bool m_isRun;
	void Start () 
	{
		m_animator = this.GetComponent<Animator> ();

		if (EnemyController.getInstance.m_enemyFindPlayer) {
			m_animator.SetInteger("states",0);
		}
		else
		{
			m_animator.SetInteger("states",0);
		}		
		
		m_animator.SetBool ("isdeath", false);

		// The components must be fetched before init runs, because init works through m_navMove
		// and m_mes.
		m_agent = this.GetComponent<NavMeshAgent> ();
		m_navMove = this.GetComponent<navMove> ();
		m_mes = m_navMove.messages;

		// -1 matches no case in doStaus, so the enemy does nothing until m_isStandInit is set and
		// Update calls StartShow.
		m_states = -1;
		
		// Throws if no object is tagged Player, because .transform is read from the result.
		m_playerTransform = GameObject.FindGameObjectWithTag ("Player").transform;
		
		m_selfTransform = this.transform;
		backTime = Time.time;

		m_shoot=this.GetComponent<EnemyShoot>();
		m_shoot.m_isSnipe = false;
		m_activityBackTime =Time.time;
		
		m_enemyHealth = this.GetComponent<EnemyHealth>();

		addToNavMove ();
		init ();
		doSitPatrol ();
	}


	/// <summary>
	/// Chooses the first active state: 14 (doPatrolStand) when m_patrolOrSit is set, otherwise 0
	/// (doBornStay). While Time.timeScale is 0 and m_patrolOrSit is not set, m_states keeps its old
	/// value.
	/// </summary>
	void StartShow()
	{
		if(m_patrolOrSit){
			m_animator.SetInteger("states",14);
			m_states = 14;
			return;
		}		
		if(Time.timeScale!=0)
		{
			m_states = 0;
		}
	}

	/// <summary>
	/// The fight path is used without looping if the player was already found at spawn; otherwise
	/// the patrol path ping-pongs at patrol speed.
	/// </summary>
	public override void init ()
	{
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
		
				// StartMove followed by Pause places the mover on its path but holds it there
				// until a handler calls Resume.
				m_navMove.StartMove ();
				m_navMove.Pause ();
				// While the enemy rides a moto and has not yet left it, navigation is switched off
				// entirely, and doStaus also returns early in this case.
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
		if(m_isStandInit)
		{
			m_isStandInit = false;
			StartShow();
		}
		// This block runs only until m_isInEsc becomes true, so the shared controller flags are
		// written at most once per enemy.
		if (!m_isInEsc) {
			if (EnemyController.getInstance.m_enemyFindPlayer) {
				m_isInEsc = true;
			} else if (Time.time - m_activityBackTime >= m_notShootEnemyShootTime) {
				EnemyController.getInstance.isPlay  = true;
				EnemyController.getInstance.m_playPoint = m_playerTransform.position;
				m_isInEsc = true;
				EnemyController.getInstance.m_enemyFindPlayer = true;
			}
		}
		doStaus ();
	}



	/// <summary>
	/// No handler runs while the enemy is on a moto, dead, or in m_isCastBlood. Case 11 does
	/// nothing, and cases 12 and 13 share doPatrolSit.
	/// </summary>
	void doStaus()
	{
		if (m_isTakeMoto&&!m_runOutOfMoto) {		
						return;
				}
		if(m_enemyHealth&&m_enemyHealth.m_IsDeath)return;
		if(m_enemyHealth.m_isCastBlood){
		return;
		}
		switch (m_states) 
		{
		case 0:
			doBornStay();
			break;
		case 1:
			doYawn();
			break;
		case 2:
			doPatrol();
			break;
		case 3:
			doTurn();
			break;
		case 4:
			doShootingStay();
			break;
		case 5:
			doLookAround();
			break;
		case 6:
			doStaySit();
			break;
		case 7:
			doRunToBunker();
			break;
		case 8:
			doStandOnBunker();
			break;
		case 9:
			doSitInBunker();
			break;
		case 10:
			runToEnd();
			break;
		case 11:
			break;
		case 12:
		case 13:
			doPatrolSit();
			break;
		case 14:
			doPatrolStand();
			break;
		}
	}
	/// <summary>
	/// 出生站立待机
	/// </summary>
	void doBornStay()
	{
		// This is the escape check repeated in each patrol handler: reset the timer, pause
		// movement, and enter state 4, which waits m_findPlayerStayTime before the run starts.
		if(EnemyController.getInstance.m_enemyFindPlayer||m_isInEsc){
			backTime = Time.time;
			m_animator.SetInteger("states",4);
			m_navMove.Pause();
			m_states = 4;
			return;
		}
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo (0);  
		// Idle ends only after the Base Layer.idle clip has played through once (normalizedTime >=
		// 1), no transition is running, and m_bornStandTime has passed; walking then resumes as
		// state 2.
		if (animatorInfo.nameHash == Animator.StringToHash ("Base Layer.idle")&&
		    !m_animator.IsInTransition (0)&&animatorInfo.normalizedTime>=1&&
			(Time.time-backTime)>=m_bornStandTime) 
		{
			m_animator.SetInteger("states",1);
			m_states = 2;	
			m_navMove.Resume();
			backTime = Time.time;
		}	
		
	}
	/// <summary>
	/// 出生时判断伊拉拉还是巡逻  从待机到移动
	/// </summary>
	void doPatrol()
	{
		if(EnemyController.getInstance.m_enemyFindPlayer||m_isInEsc){
			backTime=Time.time;
			m_animator.SetInteger("states",4);
			m_navMove.Pause();
			m_states = 4;
			return;
		}
			

		// Random.Range with int arguments returns 1 to 99, so values 1 to 29 start a yawn, which
		// is about 29 percent. backTime resets on every roll, so the next roll waits another
		// m_yawnStartTime.
		if(((Time.time-backTime)>=m_yawnStartTime)&&m_isYawn)
		{
			backTime = Time.time;
			int randomNumber = UnityEngine.Random.Range(1,100);
			if(randomNumber<30)
			{
				m_animator.SetInteger("states",2);
							m_navMove.Pause();
				m_states = 1;
				return ;
			}
		}
		// Near-zero velocity while navMove is not playing is taken as a stop at a waypoint, caused
		// by its Pause message, so the turn state 3 plays there.
		if(m_agent.velocity.magnitude<=0.01&&!m_navMove.isPlaying)
		{
			
			m_animator.SetInteger("states",3);
			m_states = 3;
		}	
	}
	/// <summary>
	/// 转弯
	/// </summary>
	void doTurn()
	{
		if(EnemyController.getInstance.m_enemyFindPlayer||m_isInEsc){
			backTime = Time.time;
			m_animator.SetInteger("states",4);
			m_navMove.Pause();
			m_states = 4;
			return;
		}
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo(0);  
		// The turn ends once the Base Layer.turn clip finishes and m_turnTime has passed; walking
		// then resumes.
		if(animatorInfo.nameHash== Animator.StringToHash("Base Layer.turn")&&
		   !m_animator.IsInTransition(0)&&animatorInfo.normalizedTime>=1&&(Time.time-backTime)>=m_turnTime)
		{
			m_states = 2;	
			m_navMove.Resume();
			backTime = Time.time;
			m_animator.SetInteger("states",1);
		}
	}
	/// <summary>
	/// 打哈欠
	/// </summary>
	void doYawn()
	{
		if(EnemyController.getInstance.m_enemyFindPlayer||m_isInEsc){
			backTime=Time.time;
			m_animator.SetInteger("states",4);
			m_navMove.Pause();
			m_states = 4;
			return;
		}
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo(0);  
		if(animatorInfo.nameHash==Animator.StringToHash("Base Layer.yawn")&&
		   !m_animator.IsInTransition(0)&&animatorInfo.normalizedTime>=1&&(Time.time-backTime)>=m_yawnTime)
		{
			m_animator.SetInteger("states",1);
			backTime = Time.time;
			m_states = 2;
			m_navMove.Resume();
		}
	}
	/// <summary>
	///射击待机
	/// </summary>
	void doShootingStay()
	{
		// After m_findPlayerStayTime, patrolToFight replaces the path and doChangeWalk sets speed
		// from health. A wounded enemy enters state 7 to reach the wounded point first; any other
		// enemy runs to the end in state 10.
		if((Time.time-backTime)>=m_findPlayerStayTime)
		{
			backTime=Time.time;
					patrolToFight();
					doChangeWalk();
			if(!m_hasWounded){
				m_states = 10;
			}else{
				m_states = 7;
			}
		}
	}
	
	/// <summary>
	///寻视
	/// </summary>
	void doLookAround()
	{
		// Only LookAroundToRun and LookAroundToSit cause a move; for any other m_shootingStates
		// only backTime is reset.
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo(0);  
		if(animatorInfo.nameHash==Animator.StringToHash("runToPoint.lookaround")&&
		   !m_animator.IsInTransition(0)&&animatorInfo.normalizedTime>=1&&(Time.time-backTime)>=m_pshootingLookTime)
		{
			backTime = Time.time;
			switch(m_shootingStates)
			{
			case FightMoveStates.LookAroundToRun:
				patrolToFight();
				doChangeWalk();
				m_states = 7;
				break;
			case FightMoveStates.LookAroundToSit:
				m_animator.SetInteger("states",6);
				m_states = 6;	
				break;
			}
		}
	}
	
	/// <summary>
	///蹲地待机
	/// </summary>
	void doStaySit()
	{
		
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo(0);  
		if(animatorInfo.nameHash==Animator.StringToHash("runToPoint.staysitdown")&&
		   !m_animator.IsInTransition(0)&&animatorInfo.normalizedTime>=1&&(Time.time-backTime)>=m_pshootingStaySit)
		{
			backTime=Time.time;
			patrolToFight();
			doChangeWalk();
			m_states = 7;
		}
	}
	/// <summary>
	///跑向堡垒
	/// </summary>
	void doRunToBunker()
	{
			// Drops to m_castBloodWalkSpeed once health falls below 80 percent; for example, Blood
			// 70 of m_bloodMax 100 gives 0.7. m_isCastMove keeps this from repeating every frame.
			if(!m_isCastMove && m_enemyHealth.Blood/m_enemyHealth.m_bloodMax <0.8f)
			{
				m_navMove.ChangeSpeed (m_castBloodWalkSpeed);
				m_isCastMove = true;
				m_animator.SetInteger("states",17);
			}
		// currentPoint != 0 ignores the stop at p[0], which is the enemy's own transform, so
		// arrival counts only from the wounded point onward.
		if(m_agent.velocity.magnitude<=0.01&&!m_navMove.isPlaying&&m_navMove.currentPoint!=0)
		{
			backTime = Time.time;
			m_animator.SetInteger("states",4);
			m_states = 8;
			m_standInBunker = 0;
		}
	}
	/// <summary>
	///堡垒上站立
	/// </summary>
	void doStandOnBunker()
	{
		// m_standInBunker selects a sub-phase. In 0, the enemy waits m_firstToBunkerStandTime and
		// then sits to heal. In 1, it leaves for state 4 when escaping without m_shouldFix, or
		// sits again after m_patrolstandTime. In 4, it waits m_standToEscTime after healing and
		// then resumes the path in state 10.
		if(m_standInBunker == 0)
		{
			if((Time.time - backTime)>= m_firstToBunkerStandTime)
			{
				backTime = Time.time;
				m_animator.SetInteger("states",13);
				m_states = 9;
				m_standInBunker = 1;
				// Tells doSitInBunker to count m_fixWoundedTime instead of leaving for state 4.
				m_shouldFix = true;
				
			}
		}
		else if(m_standInBunker == 1)
		{
			if(m_isInEsc&&!m_shouldFix){
				backTime = Time.time;
				m_animator.SetInteger("states",4);
				m_navMove.Pause();
				m_states = 4;
				return;
			}
			else if((Time.time - backTime)>= m_patrolstandTime)
			{
				backTime = Time.time;
				m_animator.SetInteger("states",9);
				m_states = 9;
				m_standInBunker = 1;
			}
		}
		else if(m_standInBunker == 4){
			if((Time.time - backTime)>= m_standToEscTime){
				m_navMove.Resume();
				doChangeWalk();
				m_states = 10;
			}
		}
		
	}
	/// <summary>
	///躲在堡垒小于-2
	/// </summary>
	void doSitInBunker()
	{
		// The order of the branches decides the outcome. A patrol sitter that is not escaping
		// alternates with standing. An escaping sitter without m_shouldFix goes to state 4. A
		// healing sitter stands after m_fixWoundedTime. Otherwise the sit clip plus
		// m_bunkerSitTime leads to state 10.
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo(0);  
		if(m_patrolOrSit&&!m_isInEsc){
			if(animatorInfo.nameHash==Animator.StringToHash("shooting.sit")&&
		   !m_animator.IsInTransition(0)&&animatorInfo.normalizedTime>=1&&(Time.time-backTime)>=m_patrolsitTime)
			{
				backTime = Time.time;
				m_states = 8;
				m_animator.SetInteger("states",8);
				m_standInBunker = 1;
			}
		}else if(m_isInEsc&&!m_shouldFix){
			backTime = Time.time;
			m_animator.SetInteger("states",4);
			m_navMove.Pause();
			m_states = 4;
			return;
		}else if(m_shouldFix&&(Time.time - backTime)>= m_fixWoundedTime){
			backTime = Time.time;
			m_states = 8;
			m_animator.SetInteger("states",4);
			m_standInBunker=4;
			return;
		}else{
				if(animatorInfo.nameHash==Animator.StringToHash("shooting.sit")&&
		   !m_animator.IsInTransition(0)&&animatorInfo.normalizedTime>=1&&(Time.time-backTime)>=m_bunkerSitTime)
				{
					backTime = Time.time; 
				m_states = 10;
				}
		}
	}

	void runToEnd()
	{
		// Arrival at the end of the fight path freezes the animator (speed 0), stops the mover and
		// calls CastBlood with EnumDeath.DestoryDeath. Before arrival, the same 80 percent health
		// slowdown as in doRunToBunker applies.
		if(m_agent.velocity.magnitude<=0.01&&!m_navMove.isPlaying)
		{
			backTime = Time.time;
			m_animator.SetInteger("states",4);
			m_animator.speed = 0;
			m_navMove.Stop();
			m_enemyHealth.CastBlood(0,EnumDeath.DestoryDeath,0,false,false);
		}
		else if(!m_isCastMove && m_enemyHealth.Blood/m_enemyHealth.m_bloodMax <0.8f)
			{
				m_navMove.ChangeSpeed (m_castBloodWalkSpeed);
				m_isCastMove = true;
				m_animator.SetInteger("states",17);
			}
	}

	/// <summary>
	/// Sets speed and animation from health. Below 80 percent it uses the wounded walk speed and
	/// sets m_isCastMove; otherwise it uses the run speed and clears the flag, so the running
	/// handlers can still switch to the slow walk later.
	/// </summary>
	void doChangeWalk()
	{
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
	void doPatrolSit()
	{
		if(EnemyController.getInstance.m_enemyFindPlayer){
			backTime=Time.time;
			m_animator.SetInteger("states",4);
			m_navMove.Pause();
			m_states = 4;
			return;
		}		
		
		AnimatorStateInfo animatorInfo = m_animator.GetCurrentAnimatorStateInfo(0);  
		if(animatorInfo.nameHash==Animator.StringToHash("Base Layer.staySit")&&
		   !m_animator.IsInTransition(0)&&animatorInfo.normalizedTime>=1&&(Time.time-backTime)>=m_patrolsitTime)
		{
			backTime=Time.time;
			m_states = 14;
			m_animator.SetInteger("states",14);
		}
	}
	
	void doPatrolStand()
	{
		
		if(EnemyController.getInstance.m_enemyFindPlayer){
			backTime=Time.time;
			m_animator.SetInteger("states",4);
			m_navMove.Pause();
			m_states = 4;
			
			return;
		}		
		
		if((Time.time-backTime)>= m_patrolstandTime)
		{
			backTime = Time.time;
			m_states = 13;
			m_animator.SetInteger("states",15);
		}
	}

	void patrolToFight()
	{
		// Builds a new waypoint list: first the enemy's own transform, then optionally a hidden
		// copy of m_woundedTransform, then every fight-path point.
		m_navMove.loopType = navMove.LoopType.none;		
		m_navMove.ChangeSpeed(m_shootRunSpeed);
		m_navMove.moveToPath = true;
		m_navMove.updateRotation = true;
		Transform [] p;
		if(m_hasWounded && m_woundedTransform){
			p = new Transform[WaypointManager.Paths[m_fightWayName].waypoints.Length+2];
		    Transform wt = (Transform)Instantiate(m_woundedTransform,m_woundedTransform.position,m_woundedTransform.rotation);
			// The copy only marks a position, so it is deactivated.
			wt.gameObject.SetActive(false);
			// Shifts the copy 0.5 units from the wounded point toward the enemy, so the enemy
			// stops just short of it. For example, with the wounded point at (4,0,0) and the enemy
			// at (0,0,0), the copy lands at (3.5,0,0). If the two positions are equal, normalized
			// gives zero and no shift happens.
			wt.localPosition = wt.localPosition - (m_woundedTransform.localPosition - m_selfTransform.localPosition).normalized*0.5f;
			p[0] = m_selfTransform;
			p[1] = wt;
			for(int i =0;i<WaypointManager.Paths[m_fightWayName].waypoints.Length;i++){
				p[2+i ] = WaypointManager.Paths[m_fightWayName].waypoints[i];
			}
		}else{
			m_hasWounded = false;
			p = new Transform[WaypointManager.Paths[m_fightWayName].waypoints.Length+1];
			p[0] = m_selfTransform;
			for(int i =0;i<WaypointManager.Paths[m_fightWayName].waypoints.Length;i++){
				p[1+i] = WaypointManager.Paths[m_fightWayName].waypoints[i];
			}
		}
		m_isRun = true;
			// Instantiates the fight PathManager so that the shared path's waypoints are not
			// overwritten; parenting ties the copy to this enemy.
			pa = (PathManager)Instantiate(WaypointManager.Paths[m_fightWayName],transform.position,transform.rotation);
			pa.waypoints = p;
			pa.transform.parent = m_selfTransform;
			m_navMove.SetPath ( pa);
			m_navMove.Resume();
			// Point 0 gets Resume, so the mover does not halt at its own starting position, while
			// every later point gets Pause and stops the enemy there.
			MessageOptions messageO = m_mes.GetMessageOption (0);
								messageO.message.Add ("Resume");
								m_mes.FillOptionWithValues (messageO);	
		for (int i=1; i<pa.waypoints.Length; i++) {
						 messageO = m_mes.GetMessageOption (i);
							messageO.message.Add ("Pause");
							m_mes.FillOptionWithValues (messageO);	
					}
	}
}
