/*
 * Lazy scene singleton found with FindObjectOfType, null with a logged error when absent, serving
 * as the handler for in-game buttons. Restart reloads the current level and quit loads
 * m_menuScene. The game-over handler activates m_gameOverLibao before calling its setAlert. The
 * pay handler starts a purchase through JFPlayerData.
 */
using UnityEngine;

public class UIInputControl : MonoBehaviour {
	private static UIInputControl _instance;
	public static UIInputControl getInstance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(UIInputControl)) as UIInputControl;
				if (_instance == null){
					Debug.LogError ("There needs to be one active UIInputControl script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

	public string m_menuScene = "Scene_Menu";
	public BuyItemManage m_gameOverLibao;

	public void restart_Item(){
		Application.LoadLevel (Application.loadedLevelName);
	}

	public void quit_1_Item(){
		Application.LoadLevel (m_menuScene);
	}

	public void UIS_GameOverLibao(){
		m_gameOverLibao.gameObject.SetActive (true);
		m_gameOverLibao.setAlert ();
	}

	public void UIS_PayItem(int nIndex, int money){
		// The index both picks the reward set in the pay table and is appended to the product
		// name; the id is fixed at 0 and both extra parameters are null.
		JFPlayerData.Instance.RMBBuyGoods (nIndex, "0", null, null, money, "道具" + nIndex);
	}
}
