using UnityEngine;

public class GuideDailyTaskActive : MonoBehaviour {

	public UIAtlas m_atlas;
	// Use this for initialization
	void Start () {
	}
}
