using UnityEngine;

public class GuideFirstActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This hides the object on region 1, MapPrimary 1, only when the main map was started.
		if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary == 1 && JFPlayerData.Instance.getStartGameType()==MapType.MainMap)
		{
			gameObject.SetActive(false);
		}
	}
}
