/// <summary>
/// One kill award from the killaward JSON: the kill count it needs and the goods it grants.
/// </summary>
public class KillTaskAwardStruct
{
	public int limit;
	public AwardStruct[] goods;

	public AwardStruct[] m_award { get { return goods; } }

	public int getLimitNum() { return limit; }
	public int getGoodsNum() { return goods.Length; }
}
