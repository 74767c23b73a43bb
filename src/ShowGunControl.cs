/*
 * choseGun shows only the gun at index type, hides the rest, and puts num on the label; a type
 * outside the array hides them all. showGunUpdateSucEffect turns on the effect object.
 */
using UnityEngine;

public class ShowGunControl : MonoBehaviour {
	public GameObject[] m_guns;
	public UILabel m_numLabel;
	public GameObject m_sucEffect;

	public void choseGun(int type, int num){
		for (int i = 0; i < m_guns.Length; i++) {
			m_guns[i].SetActive (i == type);
		}
		m_numLabel.text = num.ToString ();
	}

	public void showGunUpdateSucEffect(){
		m_sucEffect.SetActive (true);
	}
}
