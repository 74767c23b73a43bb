/// <summary>
/// Game modes: ToString gives MapManage's table key, and JFPlayerData stores the int value under
/// _type.
/// </summary>
public enum MapType
{
	MainMap = 0,
	DailyMap = 1,
	SnipMap = 2,
	KillMap = 3,
	MoneyMap = 5,
}
