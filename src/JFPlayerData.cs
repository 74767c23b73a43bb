/*
 * Keeps player progress and inventory in PlayerPrefs behind one static Instance. Goods are
 * addressed by a type code that indexes the key table. Level rewards and unlock checks read the
 * level that was started, stored under _type and _level, from MapManage's tables. mapSuc and
 * mapFail pay out after a level. RMBBuyGoods starts a payment and, only once it reports paid,
 * grants the goods listed in GoodsManage.m_pay and then calls m_rmbCallBack.
 */
using UnityEngine;

public class JFPlayerData
{
	public delegate void RMBCallBack();

	public static readonly JFPlayerData Instance = new JFPlayerData();

	// PlayerPrefs key of each goods type code (0 bomb, 1 special bullet, 2 slow time, 3 target find, 5 coin, 6 money, 7 energy medic).
	private static readonly string[] s_goodsKeys = { "BombNum", "SpecilalBullet", "SlowTime", "TargetFind", "", "Coin", "Money", "EnergyMedic" };

	/// <summary>
	/// Called after a successful purchase has granted its goods; may be left null.
	/// </summary>
	public RMBCallBack m_rmbCallBack;
	public string m_orderId;
	public int m_liBaoId;
	public bool m_showLibao;
	public int m_gameOverType;
	public GameScene m_playerInScene;
	/// <summary>
	/// Order id of the most recent RMBBuyGoods call; getOrderId returns null before any purchase.
	/// </summary>
	private string m_lastOrderId;

	public int MapRegion
	{
		// Read-only here; a player with no saved value is in region 1.
		get { return PlayerPrefs.GetInt("MapRegion", 1); }
	}

	public int MapPrimary
	{
		// Frontier of the main map: starts at 1 and moves up only when mapSuc clears exactly this
		// level.
		get { return PlayerPrefs.GetInt("MapPrimary", 1); }
		set { PlayerPrefs.SetInt("MapPrimary", value); }
	}

	public int MapZhongjiChallenge
	{
		get { return PlayerPrefs.GetInt("MapZhongjiChallenge", 1); }
		set { PlayerPrefs.SetInt("MapZhongjiChallenge", value); }
	}

	public void addGoods(int type, int num)
	{
		// Read-modify-write on the stored count, so a negative num subtracts. For example, BombNum
		// 3 plus addBombNum(2) stores 5. A type beyond the table throws IndexOutOfRangeException.
		PlayerPrefs.SetInt(s_goodsKeys[type], getGoods(type) + num);
	}

	public int getGoods(int type)
	{
		// A key never written reads as 0, so every goods count starts at zero.
		return PlayerPrefs.GetInt(s_goodsKeys[type]);
	}

	public void addBombNum(int num) { addGoods(0, num); }
	public void addSpecilalBullet(int num) { addGoods(1, num); }
	public void addSlowTime(int num) { addGoods(2, num); }
	public void addTargetFind(int num) { addGoods(3, num); }
	public void addCoin(int num) { addGoods(5, num); }
	public void addMoney(int num) { addGoods(6, num); }
	public void addEnergyMedic(int num) { addGoods(7, num); }

	public int getExperience()
	{
		return PlayerPrefs.GetInt("Experience");
	}

	public MapType getStartGameType()
	{
		// The stored int is cast directly; a missing key gives 0, which is MainMap.
		return (MapType)PlayerPrefs.GetInt("_type");
	}

	public int getStartGameLevel()
	{
		// The level is stored as text, so int.Parse throws a FormatException when the key is
		// missing or not a number.
		return int.Parse(PlayerPrefs.GetString("_level"));
	}

	private MapManage.Level startLevel()
	{
		// Null when the mode or number is outside the map table, so the Map* getters below then
		// throw NullReferenceException.
		return TSingleton<MapManage>.Instance.getLevel(getStartGameType(), getStartGameLevel());
	}

	public int MapSucBaseMoney() { return startLevel().sucMoney; }
	public int MapFailBaseMoney() { return startLevel().failMoney; }
	public int MapSucExperces() { return startLevel().sucExp; }
	public int MapFailExperces() { return startLevel().failExp; }
	public string getWinInfo() { return startLevel().win; }
	public string getLoseInfo() { return startLevel().lose; }

	private string finishKey()
	{
		// For example, KillMap level 4 gives Finish_3_4.
		return "Finish_" + (int)getStartGameType() + "_" + getStartGameLevel();
	}

	public int getLevelFinish()
	{
		return PlayerPrefs.GetInt(finishKey());
	}

	/// <summary>
	/// Success first pays money and experience exactly as a failure would, then handles unlocks.
	/// Clearing MainMap level 3 while MapPrimary is 3 raises it to 4; replaying level 2 changes
	/// nothing. For KillMap, the coin bonus and frontier step need the finish flag still unset.
	/// That is why the flag is written last, at the end: a replay of a finished level gets no coin.
	/// </summary>
	public void mapSuc(int money, int exp)
	{
		mapFail(money, exp);
		MapType type = getStartGameType();
		int level = getStartGameLevel();
		if (type == MapType.MainMap && level == MapPrimary)
			MapPrimary = level + 1;
		if (type == MapType.KillMap && level == MapZhongjiChallenge && getLevelFinish() == 0)
		{
			// m_killJob is the KillMap list itself, so index level - 1 is the same entry
			// getLevel(KillMap, level) returns.
			addCoin(TSingleton<MapManage>.Instance.m_killJob[level - 1].getCoin());
			MapZhongjiChallenge = level + 1;
		}
		PlayerPrefs.SetInt(finishKey(), 1);
	}

	public void mapFail(int money, int exp)
	{
		addMoney(money);
		// Experience only accumulates; it is never reset here.
		PlayerPrefs.SetInt("Experience", getExperience() + exp);
	}

	// The level after the started one in the given mode (null past the table's end).
	private MapManage.Level nextLevel(MapType type)
	{
		return TSingleton<MapManage>.Instance.getLevel(type, getStartGameLevel() + 1);
	}

	/// <summary>
	/// True only when the level after the started number exists, needs a gun, and that gun's key is
	/// unset or 0. For example, next.gun 2 checks the key Gun2.
	/// </summary>
	private bool lacksGun(MapType type)
	{
		MapManage.Level next = nextLevel(type);
		return next != null && next.gun != 0 && PlayerPrefs.GetInt("Gun" + next.gun) == 0;
	}

	/// <summary>
	/// Both properties look up the next number in a fixed table, MainMap or SnipMap, whatever mode
	/// was actually started.
	/// </summary>
	public bool HasNotEnough_Gun { get { return lacksGun(MapType.MainMap); } }
	public bool HasNotEnough_Gun_SnipMap { get { return lacksGun(MapType.SnipMap); } }

	public bool HasNotEnoughSliver
	{
		get
		{
			MapManage.Level next = nextLevel(getStartGameType());
			// Money is goods type 6. Past the end of the table there is no next level, so this is
			// false.
			return next != null && getGoods(6) < next.price;
		}
	}

	public int getKillTaskTotal()
	{
		return PlayerPrefs.GetInt("KillTaskTotal");
	}

	public int getKillAwardStateById(int id)
	{
		// Gives 1 once the kill total has reached the award's limit, else 0. For example, limit 50
		// with 60 kills gives 1. id indexes the award list directly and throws when out of range.
		return getKillTaskTotal() >= TSingleton<KillTaskAwardManage>.Instance.m_killAward[id].getLimitNum() ? 1 : 0;
	}

	public string getOrderId()
	{
		return m_lastOrderId;
	}

	public void RMBBuyGoods(int nIndex, string strId, string strParam1, string strParam2, int nMoney, string strName)
	{
		// A fresh 32-hex-digit id without hyphens is made for every call. It is stored before Pay,
		// so getOrderId already returns it while the payment is pending.
		m_lastOrderId = System.Guid.NewGuid().ToString("N");
		BillingService.Pay(m_lastOrderId, nIndex, nMoney, strName, paid => {
			if (!paid)
				return;
			// An index with no entry in the pay table throws KeyNotFoundException here, inside the
			// callback.
			foreach (AwardStruct goods in TSingleton<GoodsManage>.Instance.m_pay[nIndex.ToString()])
				addGoods(goods.type, goods.num);
			if (m_rmbCallBack != null)
				m_rmbCallBack();
		});
	}
}
