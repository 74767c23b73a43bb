/*
 * Built once through TSingleton, it reads the killaward TextAsset as a JSON list of kill-count
 * awards.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class KillTaskAwardManage
{
	public List<KillTaskAwardStruct> m_killAward;

	public KillTaskAwardManage()
	{
		m_killAward = JsonMapper.ToObject<List<KillTaskAwardStruct>>((Resources.Load("killaward") as TextAsset).text);
	}
}
