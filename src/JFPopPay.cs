/*
 * ShowByType puts m_images[type] on m_show; type must be a valid index into that array.
 */
using UnityEngine;

public class JFPopPay : MonoBehaviour {
	public Texture[] m_images;
	public UITexture m_show;

	public void ShowByType(int type){
		m_show.mainTexture = m_images[type];
	}
}
