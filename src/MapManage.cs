/*
 * Built once through TSingleton, it loads the map TextAsset as JSON mapping each mode name to its
 * list of levels. m_killJob is a direct reference to the KillMap list. getLevel turns a 1-based
 * level number into a list entry.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class MapManage
{
	public class Level
	{
		public int sucMoney, failMoney, sucExp, failExp, gun, price, coin;
		public string win, lose;

		public int getCoin() { return coin; }
	}

	public Dictionary<string, List<Level>> m_maps;
	public List<Level> m_killJob;

	public MapManage()
	{
		m_maps = JsonMapper.ToObject<Dictionary<string, List<Level>>>((Resources.Load("map") as TextAsset).text);
		// Keys are enum names such as KillMap; without that key the constructor throws.
		m_killJob = m_maps[MapType.KillMap.ToString()];
	}

	public Level getLevel(MapType type, int level)
	{
		List<Level> list;
		// Numbers are 1-based. In a list of 10, level 10 returns list[9], while 0, 11 or an absent
		// mode return null.
		if (!m_maps.TryGetValue(type.ToString(), out list) || level < 1 || level > list.Count)
			return null;
		return list[level - 1];
	}
}
