/*
 * Swaps the sprite's atlas to m_atlas while the region is 1 and MapPrimary is at most 14.
 */
using UnityEngine;

public class GuideKillTaskActive : MonoBehaviour {

	public UIAtlas m_atlas;
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary <= 14)
		{
			gameObject.GetComponent<UISprite>().atlas = m_atlas;
		}
	}
}
