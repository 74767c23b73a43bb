/*
 * AlertLiBao shows GoodsList's m_libaoImage[id] on m_libaoTexture; id must index that array.
 */
using UnityEngine;

public class LibaoManage : MonoBehaviour {
	public UITexture m_libaoTexture;

	public void AlertLiBao(int id){
		m_libaoTexture.mainTexture = GoodsList.getInstance.m_libaoImage[id];
	}
}
