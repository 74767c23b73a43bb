/// <summary>
/// Process-wide flags shared through static fields; all start false and survive scene loads.
/// </summary>
public static class Global {
	public static bool bCloseBtnCntrol;
	public static bool videoadPoint;
	public static bool WJCControl;
	public static bool bGameOverGiftControl;
}
