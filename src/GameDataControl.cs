/*
 * Lazy scene singleton found with FindObjectOfType, returning null with a logged error when
 * absent. It holds battle counters; EnemyHealth raises KillNumber once per enemy death.
 */
using UnityEngine;

public class GameDataControl : MonoBehaviour {
	private static GameDataControl _instance;
	public static GameDataControl getInstance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GameDataControl)) as GameDataControl;
				if (_instance == null){
					Debug.LogError ("There needs to be one active GameDataControl script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

	public int KillNumber;
	public int KillHeadNumber;
	public int DoubleKill;
}
