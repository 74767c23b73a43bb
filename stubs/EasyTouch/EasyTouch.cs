// Stand-in for EasyTouch: raises swipe events from the mouse button and position (small working replacement written from its callers).
using UnityEngine;

public class Gesture
{
	/// <summary>
	/// This stub carries only the position; EasyTouch's Gesture also gives finger, delta and swipe
	/// data.
	/// </summary>
	public Vector2 position;
}

public class EasyTouch : MonoBehaviour
{
	public delegate void SwipeHandler(Gesture gesture);

	public static event SwipeHandler On_SwipeStart;
	public static event SwipeHandler On_Swipe;
	public static event SwipeHandler On_SwipeEnd;

	bool m_down;
	bool m_swiping;
	Vector3 m_pressPos;

	void Update()
	{
		Vector3 pos = Input.mousePosition;
		Gesture gesture = new Gesture();
		gesture.position = new Vector2(pos.x, pos.y);
		if (Input.GetMouseButton(0))
		{
			if (!m_down)
			{
				m_down = true;
				m_pressPos = pos;
			}
			else if (!m_swiping && pos != m_pressPos)
			{
				m_swiping = true;
				if (On_SwipeStart != null) On_SwipeStart(gesture);
			}
			if (m_swiping && On_Swipe != null)
				On_Swipe(gesture);
		}
		else
		{
			if (m_swiping && On_SwipeEnd != null)
				On_SwipeEnd(gesture);
			m_down = false;
			m_swiping = false;
		}
	}
}
