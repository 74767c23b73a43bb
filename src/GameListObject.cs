/*
 * Shape of the JSON read by NetWorkManage.GetGameList: an adverts object holding a list of icon
 * entries of four strings.
 */
using System.Collections.Generic;

public class GameListObject
{
	public class Icon
	{
		public string iconUrl, gamename, jumpUrl, packagename;
	}

	public class Adverts
	{
		public List<Icon> icon;
	}

	public Adverts adverts;
}
