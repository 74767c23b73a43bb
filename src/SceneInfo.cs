/*
 * Holds an integer id and a name, set in the inspector; no logic.
 */
using UnityEngine;

public class SceneInfo : MonoBehaviour {

	public int m_Scene_Id;
	public string m_Scene_Name;

}
