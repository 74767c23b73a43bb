/*
 * Drives zombie and technology enemies through small scripted scenes on the stub host and checks
 * their states, positions, agent settings and kill counts. Each test first builds the scene with
 * Scene: a tagged player, an EnemyController, GameDataControl, and the "patrol" and "fight" paths
 * under a WaypointManager. It then spawns one enemy with Spawn, which adds the components an enemy
 * uses. Finally it advances simulated time with Host.Frame and Host.Run before asserting. Every
 * test calls Scene before Spawn. The expected state numbers are the values the enemy's m_states
 * should hold at each point.
 */
using SWS;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
	/// <summary>
	/// A and B are the two patrol points; F is the first fight point, and some tests add F * 2 as a
	/// second one further along.
	/// </summary>
	static readonly Vector3 A = Vector3.zero, B = new Vector3(3, 0, 0), F = new Vector3(0, 0, 4);

	// The player, the controllers and the paths "patrol" and "fight" under a WaypointManager.
	static void Scene(bool found, params Vector3[] fight)
	{
		new GameObject("player").tag = "Player";
		EnemyController ec = new GameObject("ec").AddComponent<EnemyController>();
		ec.m_enemyFindPlayer = found;
		ec.nNavAreaMaskValue = 8;
		new GameObject("data").AddComponent<GameDataControl>();
		// Paths is static, so it is emptied here to drop paths registered by an earlier test.
		WaypointManager.Paths.Clear();
		GameObject wm = new GameObject("ways");
		// AddComponent skips Awake on an inactive object, so WaypointManager and both PathManagers
		// wake only at SetActive(true), after every waypoint is in place.
		wm.SetActive(false);
		Path(wm, "patrol", A, B);
		Path(wm, "fight", fight);
		wm.AddComponent<WaypointManager>();
		wm.SetActive(true);
	}

	static void Path(GameObject wm, string name, params Vector3[] points)
	{
		GameObject p = new GameObject(name);
		p.transform.parent = wm.transform;
		PathManager pm = p.AddComponent<PathManager>();
		pm.waypoints = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			pm.waypoints[i] = new GameObject("p" + i).transform;
			pm.waypoints[i].parent = p.transform;
			// Set after parenting, so the position setter turns the world point into a local one
			// under the path object.
			pm.waypoints[i].position = points[i];
		}
	}

	static T Spawn<T>() where T : Enemy
	{
		GameObject go = new GameObject("enemy");
		go.AddComponent<Animator>();
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<navMove>();
		go.AddComponent<EnemyShoot>();
		go.AddComponent<EnemyHealth>();
		T e = go.AddComponent<T>();
		e.m_count = 3;
		e.m_patrolWayName = "patrol";
		e.m_fightWayName = "fight";
		return e;
	}

	[Fact]
	public void ZombiePatrolsThenLeavesForTheFightPathOnceItFindsThePlayer()
	{
		Scene(false, F);
		ZombieEnemy z = Spawn<ZombieEnemy>();
		Host.Frame();
		Assert.Same(z, EnemyController.getInstance.Enemies[3]);
		Assert.Equal(8, z.m_agent.areaMask);
		z.m_animator.Play("Base Layer.idle");
		Host.Run(2.1f);
		Assert.Equal(2, z.m_states);
		Host.Run(2.5f);
		Assert.Equal(B, z.transform.position);
		Assert.Equal(3, z.m_states);
		EnemyController.getInstance.m_enemyFindPlayer = true;
		Host.Run(1.1f);
		Assert.Equal(7, z.m_states);
		Host.Run(2);
		Assert.Equal(F, z.transform.position);
	}

	[Theory]
	[InlineData(1, 11)]
	[InlineData(2, 8)]
	public void ZombieStoppingAtTheLastFightPointFightsCloseElseTakesCover(int points, int state)
	{
		// The slice keeps one or two fight points. With one, F is the last point and state 11 is
		// expected. With two, the zombie is still at F after 1.2 s but F is not the last point,
		// and state 8 is expected.
		Scene(true, new[] { F, F * 2 }[..points]);
		ZombieEnemy z = Spawn<ZombieEnemy>();
		Host.Run(1.2f);
		Assert.Equal(F, z.transform.position);
		Assert.Equal(state, z.m_states);
	}

	[Theory]
	[InlineData(40, 0, 8, 1)]
	[InlineData(100, 1, 7, 4)]
	public void CastBloodKillsAtZeroAndCountsTheKill(float damage, int kills, int state, float speed)
	{
		Scene(true, F, F * 2);
		ZombieEnemy z = Spawn<ZombieEnemy>();
		z.GetComponent<navMove>().moveToPath = true;
		Host.Run(1.5f);
		z.m_enemyHealth.CastBlood(damage, EnumDeath.NormalDeath, 0, false, false);
		Vector3 fell = z.transform.position;
		Host.Run(3);
		// 100 damage kills the zombie: it stays where it fell and one kill is counted. 40 damage
		// leaves it alive, and it goes on to F. Each InlineData row gives the expected kill count,
		// death flag, state and agent speed.
		Assert.Equal(kills == 1 ? fell : F, z.transform.position);
		Assert.Equal(kills, GameDataControl.getInstance.KillNumber);
		Assert.Equal(kills == 1, z.m_animator.GetBool("isdeath"));
		Assert.Equal(state, z.m_states);
		Assert.Equal(speed, z.m_agent.speed);
	}

	[Fact]
	public void TechnologyEnemyRaisesTheAlarmRunsToTheEndAndEscapes()
	{
		Scene(false, F);
		TechnologyEnemy t = Spawn<TechnologyEnemy>();
		t.m_notShootEnemyShootTime = 1;
		Host.Frame();
		Assert.Same(t, EnemyController.getInstance.Enemies[3]);
		t.m_isStandInit = true;
		Host.Run(1.2f);
		Assert.True(EnemyController.getInstance.m_enemyFindPlayer);
		Host.Run(1.5f);
		Assert.Equal(10, t.m_states);
		Host.Run(1.5f);
		// Uses the stub's Object equality, which is true once the escaped enemy's object has been
		// destroyed, although the reference itself remains.
		Assert.True(t == null);
		Assert.Empty(EnemyController.getInstance.Enemies);
		Assert.Equal(0, GameDataControl.getInstance.KillNumber);
	}
}
