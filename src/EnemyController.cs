/*
 * Scene-wide enemy registry, reached through a lazy singleton that FindObjectOfType locates once
 * and caches. If none is active it logs an error and returns null, retrying on the next access. It
 * holds the enemies keyed by their count and the nav area mask each enemy copies; -1 sets every
 * bit.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour {
	private static EnemyController _instance;
	public static EnemyController getInstance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(EnemyController)) as EnemyController;
				if (_instance == null){
					Debug.LogError ("There needs to be one active EnemyController script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

	public Dictionary<int, Enemy> Enemies = new Dictionary<int, Enemy> ();
	public bool m_enemyFindPlayer;
	public bool isPlay;
	public Vector3 m_playPoint;
	public int nNavAreaMaskValue = -1;
}
