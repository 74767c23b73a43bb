/*
 * Reads gamelist.json from the persistent data folder into a GameListObject. It returns null when
 * the file is absent; malformed JSON makes JsonMapper throw.
 */
using System.IO;
using UnityEngine;
using LitJson;

public class NetWorkManage
{
	public static readonly NetWorkManage Instance = new NetWorkManage();

	public GameListObject GetGameList()
	{
		string path = Application.persistentDataPath + "/gamelist.json";
		if (!File.Exists(path))
			return null;
		return JsonMapper.ToObject<GameListObject>(File.ReadAllText(path));
	}
}
