// Stand-in for the Simple-Waypoint-System plug-in: named paths, per-point messages and a mover on the NavMeshAgent (small working replacement written from its callers).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
	public class WaypointManager : MonoBehaviour
	{
		public static Dictionary<string, PathManager> Paths = new Dictionary<string, PathManager>();

		void Awake()
		{
			foreach (PathManager p in GetComponentsInChildren<PathManager>())
				Paths[p.gameObject.name] = p;
		}
	}

	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints;
	}

	[Serializable]
	public class MessageOptions
	{
		public int pos;
		public List<string> message = new List<string>();
	}

	[Serializable]
	public class Messages
	{
		List<MessageOptions> m_options = new List<MessageOptions>();

		public MessageOptions GetMessageOption(int i)
		{
			MessageOptions o = m_options.Find(x => x.pos == i);
			if (o == null) {
				o = new MessageOptions { pos = i };
				m_options.Add(o);
			}
			return o;
		}

		public void FillOptionWithValues(MessageOptions opt)
		{
			m_options.RemoveAll(x => x.pos == opt.pos);
			m_options.Add(opt);
		}
	}

	public class navMove : MonoBehaviour
	{
		public enum LoopType { none, loop, pingPong }

		public Messages messages = new Messages();
		public LoopType loopType = LoopType.none;
		public bool moveToPath, updateRotation, isPlaying;
		public int currentPoint;
		PathManager m_path;
		int m_next = -1, m_dir = 1;
		bool m_moving;

		NavMeshAgent agent { get { return GetComponent<NavMeshAgent>(); } }

		public void SetPath(PathManager path)
		{
			Pause();
			m_path = path;
			currentPoint = m_next = 0;
			m_dir = 1;
		}

		public void ChangeSpeed(float speed)
		{
			agent.speed = speed;
		}

		public void StartMove()
		{
			currentPoint = m_next = 0;
			m_dir = 1;
			isPlaying = true;
			if (moveToPath) {
				GoNext();
			} else {
				transform.position = m_path.waypoints[0].position;
				Reach(0);
			}
		}

		public void Pause()
		{
			m_moving = isPlaying = false;
			agent.Stop();
		}

		public void Resume()
		{
			isPlaying = true;
			GoNext();
		}

		public void Stop()
		{
			Pause();
			m_next = -1;
		}

		void Update()
		{
			if (m_moving && agent.remainingDistance <= 0.01f)
				Reach(m_next);
		}

		void GoNext()
		{
			if (m_next < 0) {
				Pause();
				return;
			}
			Vector3 pos = m_path.waypoints[m_next].position;
			if (updateRotation) {
				Vector3 d = pos - transform.position;
				d.y = 0;
				if (d.magnitude > 0) transform.rotation = Quaternion.LookRotation(d);
			}
			agent.Resume();
			agent.SetDestination(pos);
			m_moving = true;
		}

		void Reach(int i)
		{
			m_moving = false;
			currentPoint = i;
			int n = m_path.waypoints.Length;
			if (loopType == LoopType.loop) {
				m_next = (i + 1) % n;
			} else if (loopType == LoopType.pingPong) {
				if (i + m_dir < 0 || i + m_dir >= n) m_dir = -m_dir;
				m_next = i + m_dir;
			} else {
				m_next = i + 1 < n ? i + 1 : -1;
			}
			bool acted = false;
			// Only the strings Pause and Resume do anything here; other messages are skipped,
			// whereas SWS sends each message to the moving object.
			foreach (string m in messages.GetMessageOption(i).message) {
				if (m == "Pause") { Pause(); acted = true; }
				else if (m == "Resume") { Resume(); acted = true; }
			}
			if (!acted) GoNext();
		}
	}
}
