using UnityEngine;

public class GuideFirstActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This hides the object on region 1, MapPrimary 1, only when the start game type is 0.
		if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary == 1 && (int)JFPlayerData.Instance.getStartGameType()==0)
		{
			gameObject.SetActive(false);
		}
	}
}
