/*
 * Runs a lottery wheel. Start hides every gift highlight and restores the remaining draw count
 * from PlayerPrefs. ChouJiangBegin spends a draw, locks both buttons and starts choujiang, which
 * lights the Gifts entries in turn. After two laps, Update stops the spin and calls getGift to
 * pick a result. giveGift blinks the result, and showGift grants the reward, shows it, resets all
 * spin state and unlocks the buttons.
 */
using UnityEngine;
using System.Collections;

public class ChoujiangCtr : MonoBehaviour {

    public GameObject[] Gifts;
    public UIButton WatchVideoBtn;
    public UIButton ChouJiangBtn;
    public UILabel cjNumber;

    /// <summary>
    /// Count tallies full laps of the highlight, and Number is the index of the gift currently lit;
    /// showGift resets both.
    /// </summary>
    private int Count = 0;
    private int Number = 0;
    //声明所获取道具ID
    public int id= -1;

	// Use this for initialization
	void Start () {

        for (int i = 0; i < Gifts.Length; i++)
        {
            Gifts[i].GetComponent<UITexture>().enabled = false;
        }
        // The remaining draws are stored as a string; a missing key gives one draw.
        if (PlayerPrefs.HasKey("CJnumber"))
        {
            cjNumber.text = PlayerPrefs.GetString("CJnumber");
        }
        else
        {
            cjNumber.text = "1";
        }

	}
	
	// Update is called once per frame
	void Update () {
        
        // Stops the spin and picks the result once choujiang has completed two laps.
        if (Count >= 2)
        {
            StopAllCoroutines();
            Count = 0;
            getGift();
        }

	}
/// <summary>
/// 抽奖动画
/// </summary>
    public void ChouJiangBegin() {
        

        // Only closeChoujiangUI saves the count. With zero draws left, a message shows and nothing
        // is spent.
        int number = int.Parse(cjNumber.text);
        if (number <= 0)
        {
            UISwitchInputControl.getInstance.ShowMessage(1, "抽奖次数不足");
            return;
        }
        number--;
        cjNumber.text = number.ToString();
        setChoujiangBtn(false);
        setWatchBtn(false);
        StartCoroutine(choujiang());

    }
    IEnumerator choujiang() {
        while (true)
        {
            // Passing index 7 counts a lap, so Gifts needs at least 8 entries. Each step takes 0.3
            // s. Two laps are 16 steps, about 4.8 s; Count then reaches 2, and Update stops the
            // coroutine while it waits.
            if (Number >= 8)
            {
                Number = 0;
                Count++;
            }
            yield return new WaitForSeconds(0.2f);
            Gifts[Number].GetComponent<UITexture>().enabled = true;
            yield return new WaitForSeconds(0.1f);
            Gifts[Number].GetComponent<UITexture>().enabled = false;
            Number++;
        }
    }
/// <summary>
/// 抽中奖品进行闪烁
/// </summary>
    void getGift() {

        // The first draw on a device always gives id 6. Setting the key makes later draws use
        // getGigtID.
        if (PlayerPrefs.HasKey("NotFirstCJ"))
        {
            id = getGigtID();
        }
        else
        {
            id = 6;
            PlayerPrefs.SetInt("NotFirstCJ", 1);
        }
        
        Debug.Log("id==" + id);
        StartCoroutine(giveGift());
    }

    IEnumerator giveGift() {
        yield return new WaitForSeconds(0.5f);
        // After a 0.5 s pause, blinks the chosen gift three times at 0.2 s each, then leaves it
        // lit.
        for (int i = 0; i < 3; i++)
        {
            Gifts[id].GetComponent<UITexture>().enabled = true;
            yield return new WaitForSeconds(0.1f);
            Gifts[id].GetComponent<UITexture>().enabled = false;
            yield return new WaitForSeconds(0.1f);
        }
        Gifts[id].GetComponent<UITexture>().enabled = true;
        showGift();
    }
/// <summary>
/// 掉落奖品道具并且进行物品的显示list
/// </summary>
    void showGift()
    {
        // typeList holds a reward type code and cnt_list its count for showGetGoods. For example,
        // id 2 grants 100 coins and shows type 5 with count 100. An id without a branch only logs
        // it, and both arrays keep their zero defaults.
        int[] typeList = new int[1];
        int[] cnt_list = new int[1];

        if (id == 0)
        {
            JFPlayerData.Instance.addSpecilalBullet(1);

            typeList[0] = 1;
            cnt_list[0] = 1;
        }
        else if (id == 2)
        {

            JFPlayerData.Instance.addCoin(100);

            typeList[0] = 5;
            cnt_list[0] = 100;
        }
        else if (id == 3)
        {
            JFPlayerData.Instance.addSlowTime(1);

            typeList[0] = 2;
            cnt_list[0] = 1;
        }
        else if (id == 4)
        {
            JFPlayerData.Instance.addTargetFind(1);

            typeList[0] = 3;
            cnt_list[0] = 1;
        }
        else if (id == 5)
        {

            JFPlayerData.Instance.addBombNum(1);

            typeList[0] = 0;
            cnt_list[0] = 1;
        }
        else if (id == 6)
        {

            JFPlayerData.Instance.addMoney(3000);

            typeList[0] = 6;
            cnt_list[0] = 3000;

        }
        else if (id == 7)
        {

            JFPlayerData.Instance.addEnergyMedic(3);

            typeList[0] = 7;
            cnt_list[0] = 3;
        }
        else
        {
            Debug.Log("idid=" + id);
        }

        UISwitchInputControl.getInstance.showGetGoods(typeList, cnt_list);

        
        // Clears the highlight and spin state and re-enables both buttons so another draw can
        // start.
        Gifts[id].GetComponent<UITexture>().enabled = false;
        id = -1;
        Count = 0;
        Number = 0;
        setChoujiangBtn(true);
        setWatchBtn(true);
    }

    int getGigtID() {
        int thisReturn = -1;
        // Random.Range on ints excludes the upper bound, so this yields 0–1000 and takes the first
        // branch 40 times in 1001.
        int _random1 = Random.Range(0, 1000+1);
        Debug.Log("_random1=" + _random1);
        if (_random1 < 40)
        {
            // Within that branch, 3 of 41 values give id 2, about 0.3% overall; the rest split
            // evenly between ids 5 and 6.
            int _random2 = Random.Range(0, 40 + 1);
            Debug.Log("_random2=" + _random2);
            if (_random2 < 3)
            {
                thisReturn = 2;
            }
            else
            {
                int _random = Random.Range(0, 2);
                Debug.Log("ccc=" + _random);
                if (_random == 0)
                {
                    thisReturn = 5;
                }
                else if (_random == 1)
                {
                    thisReturn = 6;
                }
            }
        }
        else
        {
            
            // The other 961 cases in 1001 split evenly among ids 0, 4, 3 and 7; id 1 is never
            // returned.
            int _random = Random.Range(0, 4);
            Debug.Log("bb=" + _random);
            if (_random == 0)
            {
                thisReturn = 0;
            }
            else if (_random == 1)
            {
                thisReturn = 4;
            } 
            else if (_random == 2)
            {
                thisReturn = 3;
            }
            else if (_random == 3)
            {
                thisReturn = 7;
            }

        }
        return thisReturn;
    }

    void setWatchBtn(bool Bool) {
        WatchVideoBtn.enabled = Bool;
    }

    void setChoujiangBtn(bool Bool) {
        ChouJiangBtn.enabled = Bool;
    }

    public void closeChoujiangUI() {
        // Saves the remaining draws so Start can restore them next time.
        PlayerPrefs.SetString("CJnumber" , cjNumber.text);
        this.gameObject.SetActive(false);
    }
    public void watchVideo() {
        
    }
}
