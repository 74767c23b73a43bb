// Stand-in for NGUI's TypewriterEffect: types its UILabel's text a few characters at a time (small working replacement written from its callers).
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 10;
	public bool isActive;
	public EventDelegate.Callback m_callBack;

	string m_full = "";
	string m_shown = "";
	int m_count;
	float m_budget;
	bool m_reset;

	public void ResetToBeginning()
	{
		m_reset = true;
	}

	void Update()
	{
		UILabel label = GetComponent<UILabel>();
		// A text set by someone else, or a reset, starts typing again from nothing.
		if (label.text != m_shown || m_reset)
		{
			if (label.text != m_shown)
				m_full = label.text;
			m_reset = false;
			m_count = 0;
			m_budget = 0f;
			label.text = m_shown = "";
			isActive = true;
		}
		if (!isActive)
			return;
		m_budget += charsPerSecond * Time.deltaTime;
		int n = (int)m_budget;
		if (n > 0)
		{
			m_budget -= n;
			m_count = Mathf.Min(m_count + n, m_full.Length);
			label.text = m_shown = m_full.Substring(0, m_count);
		}
		if (m_count >= m_full.Length)
		{
			isActive = false;
			if (m_callBack != null)
				m_callBack();
		}
	}
}
