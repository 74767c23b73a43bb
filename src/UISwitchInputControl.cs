/*
 * Lazy scene singleton found with FindObjectOfType, null with a logged error when absent, driving
 * menu panels. It shows messages and a panel of received goods, hides or restores the main panel,
 * and opens the m_xianshiLibao panel at most once per component.
 */
using UnityEngine;

public class UISwitchInputControl : MonoBehaviour {
	private static UISwitchInputControl _instance;
	public static UISwitchInputControl getInstance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(UISwitchInputControl)) as UISwitchInputControl;
				if (_instance == null){
					Debug.LogError ("There needs to be one active UISwitchInputControl script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Static, so its value outlives scene loads and is shared by every instance.
	/// </summary>
	public static bool bFromBattle;
	public GameObject m_mainPanel;
	public GameObject m_messagePanel;
	public UILabel m_messageLabel;
	public GameObject m_getGoodsPanel;
	public Texture[] m_goodsTextures;
	public UITexture[] m_goodsIcons;
	public UILabel[] m_goodsCounts;
	public BuyItemManage m_xianshiLibao;
	private bool m_hasShowXianshi;

	public void ShowMessage(int type, string msg){
		m_messageLabel.text = msg;
		m_messagePanel.SetActive (true);
	}

	public void showGetGoods(int[] types, int[] counts){
		// Shows one icon and count slot per entry in types and hides the rest. With 2 types and 4
		// slots, slots 0 and 1 show and slots 2 and 3 hide. Types beyond the slot count are
		// dropped, and counts must be at least as long as the shown part.
		for (int i = 0; i < m_goodsIcons.Length; i++) {
			bool show = i < types.Length;
			m_goodsIcons[i].gameObject.SetActive (show);
			m_goodsCounts[i].gameObject.SetActive (show);
			if (show) {
				// The goods type code indexes m_goodsTextures, so that array must cover every code
				// passed in.
				m_goodsIcons[i].mainTexture = m_goodsTextures[types[i]];
				m_goodsCounts[i].text = counts[i].ToString ();
			}
		}
		m_getGoodsPanel.SetActive (true);
	}

	public void isShow(){
		m_mainPanel.SetActive (false);
	}

	public void UICallBack(){
		m_mainPanel.SetActive (true);
	}

	public void ShowLibaoSecond(){
		// The flag lives on the component, so the panel opens once per component; a new scene load
		// gets a fresh component that can open it again.
		if (m_hasShowXianshi) return;
		m_hasShowXianshi = true;
		m_xianshiLibao.gameObject.SetActive (true);
		m_xianshiLibao.setAlertXianshi ();
	}
}
