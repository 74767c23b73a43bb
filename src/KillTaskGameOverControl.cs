/*
 * Drives the kill-task end-of-round panel: GameOverAnimationRun picks success (1) or fail (2) art,
 * sound and labels, records the outcome in player data, shows kill counts and the next kill
 * award's goods, then starts the intro coroutine. runAnimation calls initInfo, which snaps each
 * element to a hidden, offset start state and saves its resting position, then tweens the elements
 * back in timed stages. Two tween-finished callbacks add the final settle steps. Flags make
 * repeated calls to the run method or coroutine do nothing. The button handlers remove the banner
 * ad and forward to the input controller.
 */
using UnityEngine;
using System.Collections;

public class KillTaskGameOverControl : MonoBehaviour
{

    public GameObject m_bg;
    public GameObject m_di;
    public GameObject m_write_left;
    public GameObject m_aidai;
    public GameObject m_san_gang_suc_1;
    public GameObject m_san_gang_suc_2;
    public GameObject m_tittle;
    public GameObject m_right_star;
    public GameObject m_left_star;
    public GameObject m_starts;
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
    public GameObject m_StartsObj;
    public GameObject m_aidaiObj;
    public GameObject m_hongStarObj1;
    public GameObject m_hongStarObj2;
    public UIButton m_RestratBtn;
    public UILabel m_getNum;
    public UILabel m_hasNum;
    public UILabel m_nextNum;
    public UILabel m_FailLabel; 
    public UITexture[] m_goodsTex;
    public Texture[] goodsTexture;
    public GameObject m_effect;
    public UITexture m_resetZi;
    public UILabel m_GoldLabel;
    public GameObject m_GoldTex;
    public UILabel m_getNum_2;
    public GameObject m_effect_2;

    /// <summary>
    /// Set on the first GameOverAnimationRun call and never cleared here, so the panel is filled
    /// and animated once per component instance.
    /// </summary>
    private bool isGameOverAnimationed = false;
    /// <summary>
    /// Resting positions captured in initInfo; the tweens in runAnimation move elements back to
    /// these.
    /// </summary>
    private Vector3 m_restart_button_BasicPos;
    private Vector3 m_continue_button_BasicPos;
    private Vector3 m_write_left_BasicPos;
    /// <summary>
    /// Public, but initInfo overwrites these with the object's current local position, so any
    /// inspector value is replaced.
    /// </summary>
    public Vector3 m_san_gang_suc_1_BasicPos;
    public Vector3 m_san_gang_suc_2_BasicPos;
    public Vector3 m_tittle_BasicPos;
    private bool isRunAnimationed = false;
    private Vector3 m_OneVec = Vector3.one;
    private Vector3 m_ZeroVec = Vector3.zero;

    public void GameOverAnimationRun(int nResult)
    {
        if (isGameOverAnimationed == true)
            return;

        isGameOverAnimationed = true;

        // Restores normal speed so the coroutine's WaitForSeconds delays, which follow scaled
        // time, last their stated length; fixedDeltaTime is rescaled with it, here 0.02 * 1 = 0.02
        // seconds.
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02F * Time.timeScale;
        }

        // Any nResult other than 1 or 2 skips both branches but still fills the counts and goods
        // and starts the animation.
        if (nResult == 1)
        {
            
            // The clip plays only when the saved "audioMusic" value is 0, which is also what
            // GetInt returns when the key was never saved.
            if (PlayerPrefs.GetInt("audioMusic") == 0)
            {
                AudioSource.PlayClipAtPoint(m_SuccessfulAudio, this.transform.position, 0.5f);
            }

            m_hongStarObj1.SetActive(false);
            m_hongStarObj2.SetActive(false);

            m_GameOverBg_Texture.mainTexture = m_GameOverBg_Sucessful;
            m_san_gang_1_Texture.mainTexture = m_san_gang_1_Sucessful;
            m_san_gang_2_Texture.mainTexture = m_san_gang_2_Sucessful;
            m_tittle_Texture.mainTexture = m_tittle_Sucessful;

            // On success the restart button is disabled, tinted black and its text texture greyed.
            m_RestratBtn.enabled = false;
            m_RestratBtn.GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
            m_effect.SetActive(true);

            m_resetZi.color = new Color(0.62f, 0.62f, 0.62f);

            JFPlayerData.Instance.m_gameOverType = 1;

            m_FailLabel.text = "[00FF00]" + JFPlayerData.Instance.getWinInfo() + "[-]";

            // Gold is shown only when getLevelFinish is 0 and the started level equals
            // MapZhongjiChallenge; the coin value comes from m_killJob at MapZhongjiChallenge - 1,
            // so challenge 3 reads element 2.
            if (JFPlayerData.Instance.getLevelFinish() == 0 && JFPlayerData.Instance.getStartGameLevel() == JFPlayerData.Instance.MapZhongjiChallenge)
            {
                m_effect_2.SetActive(false);
                m_getNum_2.gameObject.SetActive(false);
                m_getNum.gameObject.SetActive(true);
                m_effect.transform.parent.gameObject.SetActive(true);
                m_GoldTex.SetActive(true);
                m_GoldLabel.gameObject.SetActive(true);
                m_GoldLabel.text = TSingleton<MapManage>.Instance.m_killJob[JFPlayerData.Instance.MapZhongjiChallenge - 1].getCoin().ToString();
                m_getNum.text = GameDataControl.getInstance.KillNumber.ToString();
            }
            else
            {
                // Otherwise the gold widgets and first count label are hidden and the kill count
                // goes to the second label and effect instead.
                m_GoldTex.SetActive(false);
                m_GoldLabel.gameObject.SetActive(false);
                m_getNum.gameObject.SetActive(false);
                m_effect.transform.parent.gameObject.SetActive(false);
                m_effect_2.SetActive(true);
                m_getNum_2.gameObject.SetActive(true);
                m_getNum_2.text = GameDataControl.getInstance.KillNumber.ToString();
            }

            JFPlayerData.Instance.mapSuc(0, JFPlayerData.Instance.MapSucExperces());

        }
        else if (nResult == 2)
        {
            // The fail path requests the death ad before sound and art are switched.
            AdsManager.ShowKillDeadAds();

            if (PlayerPrefs.GetInt("audioMusic") == 0)
            {
                AudioSource.PlayClipAtPoint(m_FailAudio, this.transform.position, 0.5f);
            }

            m_StartsObj.SetActive(false);
            m_aidaiObj.SetActive(false);
            m_left_gun.SetActive(false);
            m_right_gun.SetActive(false);
            m_hongStarObj1.SetActive(true);
            m_hongStarObj2.SetActive(true);

            m_FailLabel.text = "[FF0000]" + JFPlayerData.Instance.getLoseInfo() + "[-]";

            m_GameOverBg_Texture.mainTexture = m_GameOverBg_Fail;
            m_san_gang_1_Texture.mainTexture = m_san_gang_1_Fail;
            m_san_gang_2_Texture.mainTexture = m_san_gang_2_Fail;
            m_tittle_Texture.mainTexture = m_tittle_Fail;

            m_effect.SetActive(false);

            JFPlayerData.Instance.mapFail(0, JFPlayerData.Instance.MapFailExperces());

            m_GoldTex.SetActive(false);
            m_GoldLabel.gameObject.SetActive(false);
            m_getNum.gameObject.SetActive(false);
            m_effect.transform.parent.gameObject.SetActive(false);
            m_effect_2.SetActive(true);
            m_getNum_2.gameObject.SetActive(true);

            JFPlayerData.Instance.m_gameOverType = 2;

            m_getNum_2.text = GameDataControl.getInstance.KillNumber.ToString();
        }

        // Shows the stored kill-task total plus this round's kills, e.g. 120 stored and 15 this
        // round displays 135.
        m_hasNum.text = (JFPlayerData.Instance.getKillTaskTotal() +  GameDataControl.getInstance.KillNumber).ToString();
        // The next goal is the first award id from 0 to 19 whose state is 0. If none is 0, next
        // stays 0 and the first award is shown.
        int next = 0;
        for (int i = 0; i < 20; i++)
        {
            int state = JFPlayerData.Instance.getKillAwardStateById(i);
            if (state == 0)
            {
                next = i;
                break;
            }

        }

        // next is always 0 to 19, so m_killAward needs an entry at every index the loop can
        // return.
        KillTaskAwardStruct nextAward = TSingleton<KillTaskAwardManage>.Instance.m_killAward[next];

        m_nextNum.text =  nextAward.getLimitNum().ToString();


        // Every slot is hidden first so only the slots chosen below end up visible.
        for (int i = 0; i < m_goodsTex.Length; i++)
        {
            m_goodsTex[i].gameObject.SetActive(false);
        }


        // Goods are centred in a row of slots: one item uses slot 3, two use 2 and 4, three use 1,
        // 3 and 5, four use 0, 2, 4 and 6, so m_goodsTex needs at least 7 entries. goodsTexture is
        // indexed by map type minus one, so type 1 picks goodsTexture[0]. Any other count leaves
        // all slots hidden.
        switch (nextAward.getGoodsNum())
        {

            case 1:
                m_goodsTex[3].gameObject.SetActive(true);
                m_goodsTex[3].mainTexture = goodsTexture[nextAward.m_award[0].getMapType() - 1];
                break;

            case 2:
                m_goodsTex[2].gameObject.SetActive(true);
                m_goodsTex[2].mainTexture = goodsTexture[nextAward.m_award[0].getMapType() - 1];
                m_goodsTex[4].gameObject.SetActive(true);
                m_goodsTex[4].mainTexture = goodsTexture[nextAward.m_award[1].getMapType() - 1]; 
                break;

            case 3:
                m_goodsTex[1].gameObject.SetActive(true);
                m_goodsTex[1].mainTexture = goodsTexture[nextAward.m_award[0].getMapType() - 1];
                m_goodsTex[3].gameObject.SetActive(true);
                m_goodsTex[3].mainTexture = goodsTexture[nextAward.m_award[1].getMapType() - 1];
                m_goodsTex[5].gameObject.SetActive(true);
                m_goodsTex[5].mainTexture = goodsTexture[nextAward.m_award[2].getMapType() - 1];


                break;
            case 4:
                m_goodsTex[0].gameObject.SetActive(true);
                m_goodsTex[0].mainTexture = goodsTexture[nextAward.m_award[0].getMapType() - 1];
                m_goodsTex[2].gameObject.SetActive(true);
                m_goodsTex[2].mainTexture = goodsTexture[nextAward.m_award[1].getMapType() - 1];
                m_goodsTex[4].gameObject.SetActive(true);
                m_goodsTex[4].mainTexture = goodsTexture[nextAward.m_award[2].getMapType() - 1];
                m_goodsTex[6].gameObject.SetActive(true);
                m_goodsTex[6].mainTexture = goodsTexture[nextAward.m_award[3].getMapType() - 1];

                break;
        }

        StartCoroutine(runAnimation());
    }

    /// <summary>
    /// Zero-duration tweens place every animated element in its start state and record resting
    /// positions; it must run before runAnimation tweens back, because the BasicPos fields are only
    /// set here.
    /// </summary>
    private void initInfo()
    {
        TweenAlpha.Begin(m_bg, 0.0f, 0.0f);
        TweenScale.Begin(m_bg, 0.0f, m_OneVec * 1.3f);

        TweenAlpha.Begin(m_restart_button, 0.0f, 0.0f);
        TweenAlpha.Begin(m_continue_button, 0.0f, 0.0f);

        m_restart_button_BasicPos = m_restart_button.transform.localPosition;
        m_continue_button_BasicPos = m_continue_button.transform.localPosition;

        UITexture texture = m_continue_button.GetComponent<UITexture>();

        // Both buttons are lifted by half the continue button's texture height, e.g. height 80
        // lifts them by 40, and later slide down to rest.
        Vector3 adjustPos = new Vector3(0.0f, texture.height * 0.5f, 0.0f);



        m_restart_button.transform.localPosition = m_restart_button_BasicPos + adjustPos;
        m_continue_button.transform.localPosition = m_continue_button_BasicPos + adjustPos;

        TweenAlpha.Begin(m_di, 0.00f, 0.0f);
        TweenAlpha.Begin(m_write_left, 0.0f, 0.0f);

        m_write_left_BasicPos = m_write_left.transform.localPosition;

        texture = m_write_left.GetComponent<UITexture>();

        adjustPos = m_ZeroVec;

        // The left panel starts one own width to the left of its resting position.
        adjustPos.x = -texture.width;

        TweenPosition.Begin(m_write_left, 0.0f, m_write_left_BasicPos + adjustPos);

        TweenAlpha.Begin(m_aidai, 0.0f, 0.0f);

        TweenAlpha.Begin(m_san_gang_suc_1, 0.0f, 0.0f);
        TweenAlpha.Begin(m_san_gang_suc_2, 0.0f, 0.0f);

        m_san_gang_suc_1_BasicPos = m_san_gang_suc_1.transform.localPosition;
        m_san_gang_suc_2_BasicPos = m_san_gang_suc_2.transform.localPosition;

        texture = m_san_gang_suc_1.GetComponent<UITexture>();

        adjustPos = m_ZeroVec;
        adjustPos.x = -texture.width;

        TweenPosition.Begin(m_san_gang_suc_1, 0.0f, m_san_gang_suc_1_BasicPos + adjustPos);

        // The second piece starts to the right by the first piece's width, since texture still
        // refers to m_san_gang_suc_1.
        adjustPos.x = texture.width;
        TweenPosition.Begin(m_san_gang_suc_2, 0.0f, m_san_gang_suc_2_BasicPos + adjustPos);

        TweenAlpha.Begin(m_tittle, 0.0f, 0.0f);

        m_tittle_BasicPos = m_tittle.transform.localPosition;


        texture = m_tittle.GetComponent<UITexture>();

        adjustPos = m_ZeroVec;

        // The title starts half its height above rest.
        adjustPos.y = texture.height * 0.5f;

        TweenPosition.Begin(m_tittle, 0.0f, m_tittle_BasicPos + adjustPos);

        TweenAlpha.Begin(m_starts, 0.0f, 0.0f);
        TweenScale.Begin(m_starts, 0.0f, m_OneVec * 1.5f);

        TweenAlpha.Begin(m_left_gun, 0.0f, 0.0f);
        TweenAlpha.Begin(m_right_gun, 0.0f, 0.0f);
        TweenScale.Begin(m_left_gun, 0.0f, m_OneVec * 0.5f);
        TweenScale.Begin(m_right_gun, 0.0f, m_OneVec * 0.5f);

        // Guns start transparent, at half scale and tilted 35 degrees outward in opposite
        // directions.
        TweenRotation.Begin(m_left_gun, 0.0f, Quaternion.Euler(0.0F, 0.0F, 35.0f));
        TweenRotation.Begin(m_right_gun, 0.0f, Quaternion.Euler(0.0F, 0.0F, -35.0f));

    }

    /// <summary>
    /// Timeline: after a short wait initInfo runs, then after 0.1 s the background fades in while
    /// scaling from 1.3 to 0.9 over 0.15 s; 0.15 s later buttons, panels and title slide in, and
    /// after a further 0.4 s the stars and guns appear.
    /// </summary>
    IEnumerator runAnimation()
    {
        if (isRunAnimationed == true)
            yield break;

        isRunAnimationed = true;

        yield return new WaitForSeconds(0.01f);

        initInfo();

        yield return new WaitForSeconds(0.1f);

        TweenAlpha.Begin(m_bg, 0.15f, 1.00f);
        // When this scale finishes, runAnimation_1 settles the background from 0.9 to 1, giving a
        // small overshoot.
        TweenScale.Begin(m_bg, 0.15f, m_OneVec * 0.9f).AddOnFinished(new EventDelegate.Callback(runAnimation_1));

        yield return new WaitForSeconds(0.15f);

        TweenAlpha.Begin(m_restart_button, 0.3f, 1.0f);
        TweenAlpha.Begin(m_continue_button, 0.3f, 1.0f);

        TweenPosition.Begin(m_restart_button, 0.3f, m_restart_button_BasicPos);
        TweenPosition.Begin(m_continue_button, 0.3f, m_continue_button_BasicPos);

        TweenAlpha.Begin(m_di, 0.03f, 1.0f);
        TweenAlpha.Begin(m_write_left, 0.15f, 1.0f);

        TweenPosition.Begin(m_write_left, 0.2f, m_write_left_BasicPos);

        TweenAlpha.Begin(m_aidai, 0.1f, 1.0f);

        TweenAlpha.Begin(m_san_gang_suc_1, 0.1f, 1.00f);
        TweenAlpha.Begin(m_san_gang_suc_2, 0.1f, 1.00f);

        UITexture subTexture = m_san_gang_suc_1.GetComponent<UITexture>();

        // Each side piece overshoots its rest position by 10% of m_san_gang_suc_1's width, e.g.
        // width 200 overshoots by 20; runAnimation_2 returns both when this tween finishes.
        TweenPosition.Begin(m_san_gang_suc_1, 0.2f, m_san_gang_suc_1_BasicPos + new Vector3(subTexture.width * 0.1f, 0.0f, 0.0f)).AddOnFinished(new EventDelegate.Callback(runAnimation_2));

        TweenPosition.Begin(m_san_gang_suc_2, 0.2f, m_san_gang_suc_2_BasicPos + new Vector3(-subTexture.width * 0.1f, 0.0f, 0.0f));

        TweenAlpha.Begin(m_tittle, 0.2f, 1.00f);

        TweenPosition.Begin(m_tittle, 0.2f, m_tittle_BasicPos);

        yield return new WaitForSeconds(0.4f);

        TweenAlpha.Begin(m_starts, 0.3f, 1.0f);
        TweenScale.Begin(m_starts, 0.3f, m_OneVec);

        // Guns become fully opaque at once, then grow and untwist over 0.3 s.
        TweenAlpha.Begin(m_left_gun, 0.0f, 1.0f);
        TweenAlpha.Begin(m_right_gun, 0.0f, 1.0f);

        TweenScale.Begin(m_left_gun, 0.3f, m_OneVec);
        TweenScale.Begin(m_right_gun, 0.3f, m_OneVec);

        // Rotation ends at plus or minus 0.01 degrees rather than exactly zero.
        TweenRotation.Begin(m_left_gun, 0.3f, Quaternion.Euler(0.0f, 0.0f, 0.01F));
        TweenRotation.Begin(m_right_gun, 0.3f, Quaternion.Euler(0.0f, 0.0f, -0.01F));

    }

    private void runAnimation_1()
    {
        TweenScale.Begin(m_bg, 0.05f, m_OneVec);
    }

    private void runAnimation_2()
    {
        TweenPosition.Begin(m_san_gang_suc_1, 0.05f, m_san_gang_suc_1_BasicPos);
        TweenPosition.Begin(m_san_gang_suc_2, 0.05f, m_san_gang_suc_2_BasicPos);

    }

    /// <summary>
    /// Button handlers: each removes the banner ad before handing control to the input controller.
    /// </summary>
    public void restart_Item()
    {
        AdsManager.RemoveBannerAds();
        UIInputControl.getInstance.restart_Item();
    }

    public void quit_Item()
    {
        AdsManager.RemoveBannerAds();
        UIInputControl.getInstance.quit_1_Item();
    }
}
