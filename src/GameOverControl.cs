/*
 * Plays the end-of-round screen. GameOverAnimationRun is the entry point and takes 1 for a win or
 * 2 for a loss. It swaps textures and the info text, plays a sound when the audioMusic preference
 * is 0, computes the reward from the round's kill counts, records the result in JFPlayerData, may
 * open a gift or purchase panel, and then starts runAnimation. That coroutine calls initInfo to
 * record each widget's resting position and hide or offset it, then tweens the widgets back in
 * timed stages and switches on each score label. restart_Item and quit_Item forward to
 * UIInputControl.
 */
using UnityEngine;
using System.Collections;

public class GameOverControl : MonoBehaviour 
{
	private Vector3 m_OneVec= Vector3.one;
	private Vector3 m_ZeroVec = Vector3.zero;

	public GameObject m_bg;
	public GameObject m_di;
	public GameObject m_write_left;
	public GameObject m_double_jiangli;
	public GameObject m_baotou_jiangli;
	public GameObject m_renwu_jiangli;
	public GameObject m_others_jiangli;
	public GameObject m_aidai;
	public GameObject m_san_gang_suc_1;
	public GameObject m_san_gang_suc_2;
	public GameObject m_tittle;
	public GameObject m_failLabelBg;

	public GameObject m_right_star;
	public GameObject m_left_star;
	public GameObject m_money;
	public GameObject m_numbers;
	public GameObject m_restart_button;
	public GameObject m_continue_button;
	public GameObject m_left_gun;
	public GameObject m_right_gun;

	public AudioClip m_SuccessfulAudio;
	public AudioClip m_FailAudio;

	public UITexture m_GameOverBg_Texture;
	public UITexture m_san_gang_1_Texture;
	public UITexture m_san_gang_2_Texture;
	public UITexture m_tittle_Texture;

	public Texture m_GameOverBg_Sucessful;
	public Texture m_GameOverBg_Fail;
	public Texture m_san_gang_1_Sucessful;
	public Texture m_san_gang_1_Fail;
	public Texture m_san_gang_2_Sucessful;
	public Texture m_san_gang_2_Fail;
	public Texture m_tittle_Sucessful;
	public Texture m_tittle_Fail;

	public GameObject m_aidaiObj;
	public GameObject m_hongStarObj1;
	public GameObject m_hongStarObj2;
	
	public GameObject m_failLabel;
	public GameObject m_GameListObj;
	public ScoreNumber m_renwuLabel;
	public ScoreNumber m_baotouLabel;
	public ScoreNumber m_shuangshaLabel;
	public ScoreNumber m_othersLabel;
	
	public UILabel m_moneyLabel;
	public UILabel m_FailLabel;
	
	public UITexture m_resetZi;
	public UIButton m_RestratBtn;

	public GameObject m_AdsBtn;

	private int _allMoney;
	/// <summary>
	/// Set by the first GameOverAnimationRun call, so the result is recorded and rewarded only once
	/// per screen.
	/// </summary>
	private bool isGameOverAnimationed=false;
	
	public void SetGameListObj(GameObject obj){
		m_GameListObj=obj;	
	}
	public void GameOverAnimationRun(int nResult){
		// The ads button is refreshed from Global.videoadPoint on every call, before the guard
		// below returns early on repeat calls.
		m_AdsBtn.SetActive(false);
		m_AdsBtn.SetActive(Global.videoadPoint);

		if (isGameOverAnimationed) 
		{
			return;
		}

		// If time was scaled, normal speed is restored and fixedDeltaTime is set to match, which
		// gives 0.02 at scale 1.
		if (Time.timeScale != 1) {
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
		}

		isGameOverAnimationed=true;
		
		JFPlayerData.Instance.m_playerInScene = GameScene.GameOverScene;

		int basicMap = 0;

		// nResult 1 is a win and 2 is a loss. Any other value skips both branches, leaves basicMap
		// at 0 and records no result further down.
		if( 1 == nResult )
		{
			if (PlayerPrefs.GetInt("audioMusic")==0) 
			{
				AudioSource.PlayClipAtPoint(m_SuccessfulAudio, transform.position, 0.5f);
			}

			// The info text is wrapped in an NGUI color tag, which [-] closes.
			m_FailLabel.text = "[00FF00]" + JFPlayerData.Instance.getWinInfo() + "[-]";
			m_GameOverBg_Texture.mainTexture = m_GameOverBg_Sucessful;
			m_san_gang_1_Texture.mainTexture = m_san_gang_1_Sucessful;
			m_san_gang_2_Texture.mainTexture = m_san_gang_2_Sucessful;
			m_tittle_Texture.mainTexture = m_tittle_Sucessful;
			basicMap = JFPlayerData.Instance.MapSucBaseMoney();
			

			// After a win the restart button is disabled and drawn black, and its caption is
			// greyed.
			m_RestratBtn.enabled=false;
			m_RestratBtn.GetComponent<UISprite> ().color = new Color (0, 0, 0, 1);
			m_resetZi.color=new Color(0.62f,0.62f,0.62f);
			JFPlayerData.Instance.m_gameOverType = 1;
		}
		else if( 2 == nResult )
		{
			AdsManager.ShowNormalDeadAds();

			if (PlayerPrefs.GetInt("audioMusic")==0) 
			{
				AudioSource.PlayClipAtPoint(m_FailAudio, transform.position, 0.5f);
			}
			
			// On a loss m_aidaiObj and both gun objects are hidden, and both m_hongStar objects
			// are shown.
			m_aidaiObj.SetActive(false);
			m_left_gun.SetActive(false);
			m_right_gun.SetActive(false);
			
			m_hongStarObj1.SetActive(true);
			m_hongStarObj2.SetActive(true);
			
			m_FailLabel.text = "[FF0000]" + JFPlayerData.Instance.getLoseInfo() + "[-]";
			
			m_GameOverBg_Texture.mainTexture=m_GameOverBg_Fail;
			m_san_gang_1_Texture.mainTexture=m_san_gang_1_Fail;
			m_san_gang_2_Texture.mainTexture=m_san_gang_2_Fail;
			m_tittle_Texture.mainTexture=m_tittle_Fail;
			JFPlayerData.Instance.m_gameOverType = 2;
			basicMap = JFPlayerData.Instance.MapFailBaseMoney();
		}

		int allMoney=0;

		// Daily maps pay 5 per kill, headshot, double kill and m_BoxShowNum on top of basicMap;
		// other maps pay 25, 50 and 60 for the first three and 5 per box. Example on a non-daily
		// map with basicMap 100, 3 kills, 1 headshot, 0 double kills and 2 boxes: 175 + 50 + 0 +
		// 10 = 235.
		if ( MapType.DailyMap == JFPlayerData.Instance.getStartGameType() ) {
			m_renwuLabel.m_number = GameDataControl.getInstance.KillNumber*5 + basicMap;
			m_baotouLabel.m_number = GameDataControl.getInstance.KillHeadNumber*5;
			m_shuangshaLabel.m_number = GameDataControl.getInstance.DoubleKill*5;
			m_othersLabel.m_number = Gun.getInstance.m_BoxShowNum*5;

			allMoney=m_renwuLabel.m_number+m_baotouLabel.m_number+m_shuangshaLabel.m_number+m_othersLabel.m_number;
			m_moneyLabel.text = allMoney.ToString();
		} else {
			m_renwuLabel.m_number = GameDataControl.getInstance.KillNumber*25 + basicMap;
			m_baotouLabel.m_number = GameDataControl.getInstance.KillHeadNumber*50;
			m_shuangshaLabel.m_number = GameDataControl.getInstance.DoubleKill*60;
			m_othersLabel.m_number = Gun.getInstance.m_BoxShowNum*5;

			allMoney=m_renwuLabel.m_number+m_baotouLabel.m_number+m_shuangshaLabel.m_number+m_othersLabel.m_number;
			m_moneyLabel.text = allMoney.ToString();
		}

		// The total is saved with the map's experience before any panel opens. On a win, MainMap
		// and SnipMap open gift 7 only when their extra-gun flag is set, or the type 2 purchase
		// panel when HasNotEnoughSliver is true. MoneyMap always opens gift 7.
		if( 1 == nResult )
		{
			JFPlayerData.Instance.mapSuc (allMoney,JFPlayerData.Instance.MapSucExperces ());

			if(MapType.MainMap==JFPlayerData.Instance.getStartGameType ()){
				if(JFPlayerData.Instance.HasNotEnough_Gun){ //如果是额外枪的活动，且无法打完，弹礼包界面
					if(!JFPlayerData.Instance.HasNotEnoughSliver){
						JFPlayerData.Instance.m_liBaoId = 7;
						showLibao();
					}else{
						JF_PopBuy(2);
					}
				}
			}else if(MapType.SnipMap==JFPlayerData.Instance.getStartGameType ()){
				if(JFPlayerData.Instance.HasNotEnough_Gun_SnipMap){ //如果是额外枪的活动，且无法打完，弹礼包界面
					if(!JFPlayerData.Instance.HasNotEnoughSliver){
						JFPlayerData.Instance.m_liBaoId = 7;
						showLibao();
					}else{
						JF_PopBuy(2);
					}
				}
			}else if(MapType.MoneyMap==JFPlayerData.Instance.getStartGameType ()){
				JFPlayerData.Instance.m_liBaoId = 7;
				showLibao();
			}

		}
		else if( 2 == nResult )
		{
			// Every recorded loss opens gift panel 7 after saving.
			JFPlayerData.Instance.mapFail (allMoney,JFPlayerData.Instance.MapFailExperces ());
			JFPlayerData.Instance.m_liBaoId = 7;
			showLibao();
		}

		// The total is kept in _allMoney before the staged reveal starts; runAnimation later sets
		// each label's m_hasScore.
		_allMoney=allMoney;
		StartCoroutine(runAnimation());
	}

	public GameObject m_LiBaoPanelObj;
	private GameObject m_UI_LiBaoPanelObj;
	private LibaoManage _LibaoManage;
	/// <summary>
	/// Creates the gift panel from its prefab on first use and re-parents it beside this screen.
	/// Later calls reuse the cached instance and its LibaoManage, passing the current m_liBaoId.
	/// </summary>
	private void showLibao(){
		Debug.Log("showLibao");
		JFPlayerData.Instance.m_showLibao=true;
		if(JFPlayerData.Instance.m_showLibao){
			if(m_UI_LiBaoPanelObj==null){
				m_UI_LiBaoPanelObj=Instantiate(m_LiBaoPanelObj,Vector3.zero,Quaternion.identity) as GameObject;
				UIParentReset(m_UI_LiBaoPanelObj.transform);
			}
			GameFunc.getInstance.ObjSetActive(m_UI_LiBaoPanelObj,true);
			if(_LibaoManage==null){
				_LibaoManage=m_UI_LiBaoPanelObj.GetComponent<LibaoManage>();
			}

			_LibaoManage.AlertLiBao(JFPlayerData.Instance.m_liBaoId);
		}
	}

	public GameObject m_JFPopBuyPanelObj;
	private GameObject m_UI_JFPopBuyObj;
	private JFPopPay m_JFPopPay;
	/// <summary>
	/// Uses the same create-once-and-cache pattern as showLibao, for the purchase panel opened with
	/// the given type.
	/// </summary>
	private void JF_PopBuy(int type){
		if(m_UI_JFPopBuyObj==null){
			m_UI_JFPopBuyObj=Instantiate(m_JFPopBuyPanelObj,Vector3.zero,Quaternion.identity) as GameObject;
			UIParentReset(m_UI_JFPopBuyObj.transform);
		}
		GameFunc.getInstance.ObjSetActive(m_UI_JFPopBuyObj,true);
		if(m_JFPopPay==null){
			m_JFPopPay=m_UI_JFPopBuyObj.GetComponent<JFPopPay>();
		}
		m_JFPopPay.ShowByType(type);
	}


	/// 功能：恢复UIPanel父对象的属性为默认值
	private void UIParentReset(Transform targetTransform){
		targetTransform.parent=transform.parent;
		targetTransform.localScale=Vector3.one;
		targetTransform.localPosition=Vector3.zero;
	}


	public void OnAdsClick()
	{
	}

	/// <summary>
	/// Resting local positions captured in initInfo. Each widget is offset from its own position
	/// and tweened back to it in runAnimation.
	/// </summary>
	private Vector3 m_restart_button_BasicPos;
	private Vector3 m_continue_button_BasicPos;
	private Vector3 m_write_left_BasicPos;
	private Vector3 m_double_jiangli_BasicPos;
	private Vector3 m_baotou_jiangli_BasicPos;
	private Vector3 m_renwu_jiangli_BasicPos;
	private Vector3 m_others_jiangli_BasicPos;
	private Vector3 m_money_BasicPos;
	private Vector3 m_numbers_BasicPos;
	public Vector3 m_san_gang_suc_1_BasicPos;
	public Vector3 m_san_gang_suc_2_BasicPos;
	public Vector3 m_tittle_BasicPos;

	/// <summary>
	/// Zero-duration tweens apply the start state at once: widgets turn transparent and move off
	/// their resting spots by amounts taken from their texture sizes.
	/// </summary>
	private void initInfo(){
		//初始化各种数据
		TweenAlpha.Begin (m_bg, 0, 0);
		TweenScale.Begin (m_bg, 0, m_OneVec * 1.3f);

		TweenAlpha.Begin (m_restart_button, 0, 0);
		TweenAlpha.Begin (m_continue_button, 0, 0);
		m_restart_button_BasicPos = m_restart_button.transform.localPosition;
		m_continue_button_BasicPos = m_continue_button.transform.localPosition;

		// Both buttons start raised by half the continue button's height; with a height of 80 they
		// begin 40 units above their resting spots.
		UITexture texture = m_continue_button.GetComponent<UITexture> ();
		Vector3 adjustPos = new Vector3 (0, texture.height * 0.5f, 0);

		m_restart_button.transform.localPosition = m_restart_button_BasicPos + adjustPos;
		m_continue_button.transform.localPosition = m_continue_button_BasicPos + adjustPos;


		TweenAlpha.Begin (m_di, 0, 0);

		TweenAlpha.Begin (m_write_left, 0, 0);
		m_write_left_BasicPos = m_write_left.transform.localPosition;
		texture = m_write_left.GetComponent<UITexture> ();
		adjustPos = m_ZeroVec;
		// The left text starts one of its own widths to the left. The four reward rows below are
		// offset by minus this vector, so they start one width to the right.
		adjustPos.x = -texture.width;
		TweenPosition.Begin (m_write_left, 0, m_write_left_BasicPos + adjustPos);

		TweenAlpha.Begin (m_double_jiangli, 0, 0);
		TweenAlpha.Begin (m_baotou_jiangli, 0, 0);
		TweenAlpha.Begin (m_renwu_jiangli, 0, 0);
		TweenAlpha.Begin (m_others_jiangli, 0, 0);
		m_double_jiangli_BasicPos = m_double_jiangli.transform.localPosition;
		m_baotou_jiangli_BasicPos = m_baotou_jiangli.transform.localPosition;
		m_renwu_jiangli_BasicPos = m_renwu_jiangli.transform.localPosition;
		m_others_jiangli_BasicPos = m_others_jiangli.transform.localPosition;
		TweenPosition.Begin (m_double_jiangli, 0, m_double_jiangli_BasicPos - adjustPos);
		TweenPosition.Begin (m_baotou_jiangli, 0, m_baotou_jiangli_BasicPos - adjustPos);
		TweenPosition.Begin (m_renwu_jiangli, 0, m_renwu_jiangli_BasicPos - adjustPos);
		TweenPosition.Begin (m_others_jiangli, 0, m_others_jiangli_BasicPos - adjustPos);

		TweenAlpha.Begin (m_money, 0, 0);
		m_money_BasicPos = m_money.transform.localPosition;
		texture = m_money.GetComponent<UITexture> ();
		adjustPos = m_ZeroVec;
		// m_money starts up and right by its own height and width, at 1.3 scale. m_numbers reuses
		// the same height with x flipped, so it starts up and to the left by m_money's width.
		adjustPos.y = texture.height;
		adjustPos.x = texture.width;
		TweenPosition.Begin (m_money, 0, m_money_BasicPos + adjustPos);
		TweenScale.Begin (m_money, 0, m_OneVec * 1.3f);

		TweenAlpha.Begin (m_numbers, 0, 0);
		m_numbers_BasicPos = m_numbers.transform.localPosition;
		adjustPos.x = -texture.width;
		TweenPosition.Begin (m_numbers, 0, m_numbers_BasicPos + adjustPos);
		TweenScale.Begin (m_numbers, 0, m_OneVec * 1.3f);

		TweenAlpha.Begin (m_aidai, 0, 0);
		TweenAlpha.Begin (m_san_gang_suc_1, 0, 0);
		TweenAlpha.Begin (m_san_gang_suc_2, 0, 0);
		m_san_gang_suc_1_BasicPos = m_san_gang_suc_1.transform.localPosition;
		m_san_gang_suc_2_BasicPos = m_san_gang_suc_2.transform.localPosition;
		texture = m_san_gang_suc_1.GetComponent<UITexture> ();
		adjustPos = m_ZeroVec;
		adjustPos.x = -texture.width;
		TweenPosition.Begin (m_san_gang_suc_1, 0, m_san_gang_suc_1_BasicPos + adjustPos);
		// The two m_san_gang_suc widgets start on opposite sides, each one m_san_gang_suc_1 width
		// away from its resting spot.
		adjustPos.x = +texture.width;
		TweenPosition.Begin (m_san_gang_suc_2, 0, m_san_gang_suc_2_BasicPos + adjustPos);

		TweenAlpha.Begin (m_tittle, 0, 0);
		m_tittle_BasicPos = m_tittle.transform.localPosition;
		texture = m_tittle.GetComponent<UITexture> ();
		adjustPos = m_ZeroVec;
		adjustPos.y = texture.height * 0.5f;
		TweenPosition.Begin (m_tittle, 0, m_tittle_BasicPos + adjustPos);

		TweenAlpha.Begin (m_left_gun, 0, 0);
		TweenAlpha.Begin (m_right_gun, 0, 0);
		TweenScale.Begin (m_left_gun, 0, m_OneVec * 0.5f);
		TweenScale.Begin (m_right_gun, 0, m_OneVec * 0.5f);
		// The guns start at half size and rotated 35 degrees, the two in opposite directions.
		TweenRotation.Begin (m_left_gun, 0, Quaternion.Euler (0, 0, 35));
		TweenRotation.Begin (m_right_gun, 0, Quaternion.Euler (0, 0, -35));
	}

	/// <summary>
	/// Guards the coroutine so the reveal plays only once, even if it is started again.
	/// </summary>
	private bool isRunAnimationed = false;
	private IEnumerator runAnimation(){
		if( false == isRunAnimationed )
		{
			isRunAnimationed = true;
			yield return new WaitForSeconds (0.01f);
			
			// initInfo must run before any tween below, because those tweens target the base
			// positions it records.
			initInfo ();
			
			yield return new WaitForSeconds (0.1f);
			TweenAlpha.Begin (m_bg, 0.15f, 1);
			// The background overshoots to 0.9 scale; the finished callback runAnimation_1 then
			// settles it at 1.
			TweenScale.Begin (m_bg, 0.15f, m_OneVec * 0.9f).AddOnFinished (runAnimation_1);

			yield return new WaitForSeconds (0.15f);
			TweenAlpha.Begin (m_restart_button, 0.3f, 1);
			TweenAlpha.Begin (m_continue_button, 0.3f, 1);
			TweenPosition.Begin (m_restart_button, 0.3f, m_restart_button_BasicPos);
			TweenPosition.Begin (m_continue_button, 0.3f, m_continue_button_BasicPos);

			TweenAlpha.Begin (m_di, 0.03f, 1);
			
			TweenAlpha.Begin (m_write_left, 0.15f, 1);
			TweenPosition.Begin (m_write_left, 0.2f, m_write_left_BasicPos);


			TweenAlpha.Begin (m_aidai, 0.1f, 1);
			TweenAlpha.Begin (m_san_gang_suc_1, 0.1f, 1);
			UITexture texture = m_san_gang_suc_1.GetComponent<UITexture> ();
			// Each m_san_gang_suc piece overshoots its resting spot by a tenth of the width. When
			// the first one finishes, runAnimation_2 snaps both back in 0.05 s.
			TweenPosition.Begin (m_san_gang_suc_1, 0.2f, m_san_gang_suc_1_BasicPos + new Vector3 (texture.width * 0.1f, 0, 0)).AddOnFinished (runAnimation_2);
			TweenAlpha.Begin (m_san_gang_suc_2, 0.1f, 1);
			TweenPosition.Begin (m_san_gang_suc_2, 0.2f, m_san_gang_suc_2_BasicPos + new Vector3 (- texture.width * 0.1f, 0, 0));

			TweenAlpha.Begin (m_tittle, 0.2f, 1);
			TweenPosition.Begin (m_tittle, 0.2f, m_tittle_BasicPos);

			// Reward rows appear 0.4 s apart: m_renwu, then m_baotou, then m_double together with
			// the money widgets, then m_others. Each row's label gets m_hasScore as it appears.
			yield return new WaitForSeconds (0.4f);
			
			TweenAlpha.Begin (m_renwu_jiangli, 0.2f, 1);
			TweenPosition.Begin (m_renwu_jiangli, 0.2f, m_renwu_jiangli_BasicPos);
			m_renwuLabel.m_hasScore = true;


			// The guns become visible at once, then grow to full size while turning almost back to
			// zero rotation.
			TweenAlpha.Begin (m_left_gun, 0, 1);
			TweenAlpha.Begin (m_right_gun, 0, 1);
			TweenScale.Begin (m_left_gun, 0.3f, m_OneVec);
			TweenScale.Begin (m_right_gun, 0.3f, m_OneVec);
			TweenRotation.Begin (m_left_gun, 0.3f, Quaternion.Euler (0, 0, 0.01f));
			TweenRotation.Begin (m_right_gun, 0.3f, Quaternion.Euler (0, 0, -0.01f));
			
			yield return new WaitForSeconds (0.4f);
			
			TweenAlpha.Begin (m_baotou_jiangli, 0.2f, 1);
			TweenPosition.Begin (m_baotou_jiangli, 0.2f, m_baotou_jiangli_BasicPos);
			m_baotouLabel.m_hasScore = true;
			
			yield return new WaitForSeconds (0.4f);
			
			TweenAlpha.Begin (m_double_jiangli, 0.2f, 1);
			TweenPosition.Begin (m_double_jiangli, 0.2f, m_double_jiangli_BasicPos);
			m_shuangshaLabel.m_hasScore = true;
			
			TweenAlpha.Begin (m_money, 0.25f, 1);
			TweenPosition.Begin (m_money, 0.25f, m_money_BasicPos);
			TweenScale.Begin (m_money, 0.25f, m_OneVec);
			
			TweenAlpha.Begin (m_numbers, 0.25f, 1);
			TweenPosition.Begin (m_numbers, 0.25f, m_numbers_BasicPos);
			TweenScale.Begin (m_numbers, 0.25f, m_OneVec);
			
			yield return new WaitForSeconds (0.4f);
			
			TweenAlpha.Begin (m_others_jiangli, 0.2f, 1);
			TweenPosition.Begin (m_others_jiangli, 0.2f, m_others_jiangli_BasicPos);
			m_othersLabel.m_hasScore = true;
		}
	}

	void runAnimation_1(){
		TweenScale.Begin (m_bg, 0.05f, m_OneVec);
	}

	void runAnimation_2(){
		TweenPosition.Begin (m_san_gang_suc_1, 0.05f, m_san_gang_suc_1_BasicPos);
		TweenPosition.Begin (m_san_gang_suc_2, 0.05f, m_san_gang_suc_2_BasicPos);
	}


	public void restart_Item(){
		UIInputControl.getInstance.restart_Item();
	}

	public void quit_Item(){
		// When both Global flags are set and the started level number is odd, quitting goes to the
		// game-over gift screen; otherwise it takes the normal quit path.
		if(Global.WJCControl && Global.bGameOverGiftControl && JFPlayerData.Instance.getStartGameLevel() % 2 !=0)
		{
			UIInputControl.getInstance.UIS_GameOverLibao();
		}
		else
		{
			UIInputControl.getInstance.quit_1_Item();
		}
		// UISwitchInputControl is marked as reached from a battle on both paths.
		UISwitchInputControl.bFromBattle = true;
	}
}
