/*
 * Built once through TSingleton, it reads the goods and pay TextAssets from Resources and maps
 * their JSON. m_pay is keyed by the payment index as text; JFPlayerData.RMBBuyGoods looks rewards
 * up with nIndex.ToString(). A missing asset makes the as-cast null and the constructor throw.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GoodsManage
{
	public class Goods
	{
		public int one;
		public int pack;

		public int getItem1Money() { return one; }
		public int getItem2Money() { return pack; }
	}

	public List<Goods> m_goods;
	// What each payment index grants (goods type code and count).
	public Dictionary<string, AwardStruct[]> m_pay;

	public GoodsManage()
	{
		m_goods = JsonMapper.ToObject<List<Goods>>((Resources.Load("goods") as TextAsset).text);
		m_pay = JsonMapper.ToObject<Dictionary<string, AwardStruct[]>>((Resources.Load("pay") as TextAsset).text);
	}
}
