/*
 * Lazy scene singleton found with FindObjectOfType and cached, which logs an error and returns
 * null when none is active. It holds whether the game is running or paused, starting as running.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {
	private static GameControl _instance;
	public static GameControl getInstance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GameControl)) as GameControl;
				if (_instance == null){
					Debug.LogError ("There needs to be one active GameControl script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

	public enum enGameStatus { running, pause }
	public enGameStatus GameStatus = enGameStatus.running;
}
