/*
 * Starts the GuideShouAnim animation with the texture hidden. Each frame after that, the texture
 * is shown only while the region is 1, MapPrimary is at most 10 and m_guide is inactive.
 */
using UnityEngine;

public class GuideClickStart : MonoBehaviour
{
	public GameObject m_guide;
    private bool m_type;
    private bool m_nowType;
    void Start()
    {
        transform.GetComponent<GuideShouAnim>().runAnim();
        transform.GetComponent<UITexture>().enabled	= false;
    }
    private void Update()
    {
		if(JFPlayerData.Instance.MapPrimary<=10&&JFPlayerData.Instance.MapRegion==1&&!m_guide.activeSelf)
        {
            m_type = true;
        }
        else
        {
            m_type = false;
        }

        // m_nowType holds the last applied state, so the UITexture is toggled only when the
        // condition changes, not every frame.
        if (m_type == true && m_nowType == false)
        {
			transform.GetComponent<UITexture>().enabled	= true;
            m_nowType = true;
        }
        else if (m_type == false && m_nowType == true)
        {
			transform.GetComponent<UITexture>().enabled	= false;
            m_nowType = false;
        }
    }
}
