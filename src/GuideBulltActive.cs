/*
 * Hides this object while the region is 1 and MapPrimary is below 8.
 */
using UnityEngine;

public class GuideBulltActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 8)
		{
			gameObject.SetActive(false);
		}
	}
}
