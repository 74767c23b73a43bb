/*
 * Counts a UILabel up to m_number once m_hasScore is set, stopping when the shown value matches.
 */
using UnityEngine;

public class ScoreNumber : MonoBehaviour {
	public int m_number;
	public bool m_hasScore;
	private int m_shown = -1;
	private UILabel m_label;

	void Start () {
		m_label = GetComponent<UILabel> ();
	}

	void Update () {
		if (!m_hasScore || m_shown == m_number) return;
		// Counts up in about 20 frames.
		m_shown = Mathf.Min (m_number, Mathf.Max (0, m_shown) + Mathf.Max (1, m_number / 20));
		m_label.text = m_shown.ToString ();
	}
}
