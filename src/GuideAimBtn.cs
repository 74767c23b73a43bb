/*
 * Reparents this transform under GuideParent only on map region 1, primary 1.
 */
using UnityEngine;

public class GuideAimBtn : MonoBehaviour {

	public Transform GuideParent;
	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary == 1)
		{
			transform.parent = GuideParent;
		}
	}
}
