/*
 * ChangeSc loads the scene named in m_nextScene, which is Scene_Menu unless changed.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {
	public string m_nextScene = "Scene_Menu";

	public void ChangeSc(){
		Application.LoadLevel (m_nextScene);
	}
}
