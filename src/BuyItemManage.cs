/*
 * Runs a purchase popup. setInfo stores the selected goods id, switches the game to its pause
 * status and shows an info image. setAlert and setAlertXianshi switch to a pack view: they set
 * LIBaotype to 1 or 2, swap the button sets and choose which close controls show. buyOne buys one
 * item chosen by the goods id, and buyAll buys a pack chosen by LIBaotype. Both register
 * closeAlert as the payment callback, record an order id and a charge request, and set m_isbuy.
 * closeAlert reports charge success only when m_isbuy is set, then hides the popup.
 */
using UnityEngine;

public class BuyItemManage : MonoBehaviour {

    public Texture[] m_goods;
    public UITexture m_item_1_1;
    public UILabel m_item_name;
    public UILabel m_item_des;
    public UITexture m_item_2_1;
    public UILabel m_item_num;
    public UILabel m_item_money;

    public UITexture[] m_items;
    public UILabel m_items_money;

    private int m_goodsId;
    public GameObject[] m_CloseObj;

    public GameObject[] m_BtnObjs;

    public UITexture m_info;

    /// <summary>
    /// Selects the pack that buyAll charges for. A value of 2, set by setAlertXianshi, buys index
    /// 27 at price 20. Any other value, including 0 and the 1 that setAlert sets, buys index 14 at
    /// price 30.
    /// </summary>
    private int LIBaotype = 0;
    /// <summary>
    /// Must run before buyOne or buyAll, since both read m_goodsId.
    /// </summary>
    public void setInfo(int goodsId)
    {
        m_goodsId = goodsId;
        GameControl.getInstance.GameStatus = GameControl.enGameStatus.pause;

        m_info.mainTexture = GoodsList.getInstance.m_libaoImage[7];
    
    }

    public void setAlert()
    {
        LIBaotype = 1;
        m_info.mainTexture = GoodsList.getInstance.m_libaoWJCImage[7];
        m_BtnObjs[0].SetActive(false);
        m_BtnObjs[1].SetActive(true);
        m_CloseObj[0].SetActive(false);
        // This branch decides both close controls, whatever the line above set. They are hidden
        // together when Global.bCloseBtnCntrol is true and shown together otherwise.
        if (Global.bCloseBtnCntrol)
        {
            m_CloseObj[1].SetActive(false);
            m_CloseObj[0].SetActive(false);
        }
        else
        {
            m_CloseObj[1].SetActive(true);
            m_CloseObj[0].SetActive(true);
        }

    }

    public void setAlertXianshi()
    {
        // Differs from setAlert in the value 2, which makes buyAll choose the other pack, and in
        // the image index.
        LIBaotype = 2;
        m_info.mainTexture = GoodsList.getInstance.m_libaoWJCImage[6];
        m_BtnObjs[0].SetActive(false);
        m_BtnObjs[1].SetActive(true);
        m_CloseObj[0].SetActive(false);
        if (Global.bCloseBtnCntrol)
        {
            m_CloseObj[1].SetActive(false);
            m_CloseObj[0].SetActive(false);
        }
        else
        {
            m_CloseObj[1].SetActive(true);
            m_CloseObj[0].SetActive(true);
        }
    
    }

    public void buyOne()
    {
        int nIndex = -1;
        string itemName = null;
        // Maps goods ids 0–3 to purchase indexes 18, 16, 15 and 17, each with a matching item
        // name; for example, m_goodsId 2 gives index 15. Any other id leaves nIndex at -1, and the
        // method returns before it sets the callback or records a charge.
        switch (m_goodsId)
        {
            case 0:
                nIndex = 18;
                itemName = "火炮支援";
                break;
            case 1:
                nIndex = 16;
                itemName = "穿甲弹";
                break;
            case 2:
                nIndex = 15;
                itemName = "时间凝聚";
                break;
            case 3:
                nIndex = 17;
                itemName = "敌人标记";
                break;
            default:
                break;
        }

        if (nIndex == -1)
            return;

        // Registered before the purchase so the payment layer can call closeAlert when the
        // purchase ends.
        JFPlayerData.Instance.m_rmbCallBack = new JFPlayerData.RMBCallBack(closeAlert);

        int item1Money = TSingleton<GoodsManage>.Instance.m_goods[m_goodsId].getItem1Money();
        // Only when these two literals match do prices of 10, 20, 30, 50 or 100 go through
        // UIS_PayItem; otherwise RMBBuyGoods handles the purchase.
        if ("SANWANG".Equals("ZIYING"))
        {
            if (item1Money == 10 || item1Money == 20 || item1Money == 30 || item1Money == 50 || item1Money == 100)
            {
                UIInputControl.getInstance.UIS_PayItem(nIndex, item1Money);
            }
            else
            {
                JFPlayerData.Instance.RMBBuyGoods(nIndex, "0", null, null, item1Money, itemName);
            }
        }
        else
        {
            JFPlayerData.Instance.RMBBuyGoods(nIndex, "0", null, null, item1Money, itemName);
        
        }
        // The order id is stored so that closeAlert reports success for this same order. m_isbuy
        // marks that a charge request was recorded.
        JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();
        TDGAVirtualCurrency.OnChargeRequest(JFPlayerData.Instance.m_orderId, "道具" + m_goodsId, TSingleton<GoodsManage>.Instance.m_goods[m_goodsId].getItem1Money(), "CNY", 1, "sdk");
        m_isbuy = true;

    }

    public void buyAll()
    {
        Debug.Log("buy all+++++++++++++");
        // The selected goods' item2 money is used only for the UIS_PayItem choice and the charge
        // report. RMBBuyGoods gets the fixed price tied to LIBaotype.
        int nNum = TSingleton<GoodsManage>.Instance.m_goods[m_goodsId].getItem2Money();

        JFPlayerData.Instance.m_rmbCallBack = new JFPlayerData.RMBCallBack(closeAlert);
        Debug.Log("m_goodsId:" + m_goodsId + ",nNum:" + nNum);

        if ("SANWANG".Equals("ZIYING"))
        {
            if (nNum == 10 || nNum == 20 || nNum == 30 || nNum == 50 || nNum == 100)
            {
                UIInputControl.getInstance.UIS_PayItem(14, nNum);
            }
            else
            {
                Debug.Log("Buy all=======");
                if (LIBaotype == 2)
                {
                    JFPlayerData.Instance.RMBBuyGoods(27, "0", null, null, 20, "限时大礼包");
                }
                else
                {
                    Debug.Log("BUy all---------------");
                    JFPlayerData.Instance.RMBBuyGoods(14, "0", null, null, 30, "荣誉大礼包");

                }
               
            }
        }
        else
        {
            Debug.Log("Buy all=======");
            if (LIBaotype == 2)
            {
                JFPlayerData.Instance.RMBBuyGoods(27, "0", null, null, 20, "限时大礼包");
            }
            else
            {
                Debug.Log("BUy all---------------");
                JFPlayerData.Instance.RMBBuyGoods(14, "0", null, null, 30, "荣誉大礼包");

            }
        }
        JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();
        TDGAVirtualCurrency.OnChargeRequest(JFPlayerData.Instance.m_orderId, "荣誉大礼包" + m_goodsId, nNum, "CNY", 1, "sdk");
        m_isbuy = true;
    }
    /// <summary>
    /// buyOne and buyAll set this flag and closeAlert clears it. A success report is therefore sent
    /// at most once per purchase, and never when the popup closes without a buy.
    /// </summary>
    bool m_isbuy = false;
    /// <summary>
    /// Reports charge success only if a purchase was started, then resets the flag, hides this
    /// popup and passes control to ShowLibaoSecond.
    /// </summary>
    public void closeAlert()
    {
        AdsManager.RemoveBannerAds();
        if (m_isbuy)
        {
            TDGAVirtualCurrency.OnChargeSuccess(JFPlayerData.Instance.m_orderId);
        }
        m_isbuy = false;
        this.gameObject.SetActive(false);
        AdsManager.RemoveBannerAds();
        UISwitchInputControl.getInstance.ShowLibaoSecond();
        
    }

}
