/*
 * Shows an obtained gun with its upgrade effect and afterwards restores the scene. showInfo
 * activates this object, selects the gun and saves the prior active states of m_gunShow and the
 * false camera. It then swaps to the true camera at depth 10. back restores those saved states,
 * invokes m_endCallBack if one is set and hides this object, so back relies on showInfo having run
 * first.
 */
using UnityEngine;

public class GuideGetGun : MonoBehaviour {

	public Camera m_falseCamera, m_trueCamera;
	public ShowGunControl m_control;
	public GameObject m_gunShow;
	bool oldGunShowActive;
	bool oldFalseCameraActive;
	public delegate void endFunction();
	public endFunction m_endCallBack;
	public void showInfo(int nGunType, int nGunNum)
	{
		this.gameObject.SetActive(true);
		m_control.choseGun(nGunType, nGunNum);
		oldGunShowActive = m_gunShow.activeSelf;
		m_gunShow.SetActive(true);
		oldFalseCameraActive = m_falseCamera.gameObject.activeSelf;
		m_falseCamera.gameObject.SetActive(false);
		m_trueCamera.gameObject.SetActive(true);
		m_trueCamera.depth = 10;
		m_control.showGunUpdateSucEffect();
	}
	public void back()
	{
		if (oldFalseCameraActive) {
			m_falseCamera.gameObject.SetActive(true);		
		}
		if (m_endCallBack != null) {
			m_endCallBack.Invoke();
		}
		m_gunShow.SetActive(oldGunShowActive);
		m_trueCamera.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
	}
}
