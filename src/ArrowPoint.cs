/*
 * Shows the mesh during timed windows counted from Start: window i opens m_ShowTime[i] seconds
 * after Start and lasts m_ShowTimeLast[i] seconds. The windows are handled in index order, the
 * start clip plays when the mesh appears, and the object bobs vertically while it is visible.
 */
using UnityEngine;

public class ArrowPoint : MonoBehaviour
{
    public MeshRenderer m_selfMesh;
    public float[] m_ShowTime;
    public float[] m_ShowTimeLast; 
    private float m_stratTime;
    private int m_stratNum;
    private Transform m_selfTransform;

    //移动
    private Vector3 m_moveVec = Vector3.zero;
    private int m_addNum;
    private float m_moveAdd = 0.1f;
    public AudioClip m_StartAudio;


    void Start()
    {
        m_selfMesh.enabled = false;
        m_stratTime = Time.time;
        m_selfTransform = transform;
    }


    void Update()
    {
        // m_ShowTimeLast needs at least as many entries as m_ShowTime.
        if (m_stratNum < m_ShowTime.Length && m_stratTime + m_ShowTime[m_stratNum] < Time.time)
        {
            if(m_selfMesh.enabled==false)
            {
                m_selfMesh.enabled = true;
                if (m_StartAudio != null)
                {
                    AudioSource.PlayClipAtPoint(m_StartAudio, transform.position);
                }
                
            }
            // For example, a ShowTime of 2 and a ShowTimeLast of 3 keep the mesh visible from 2 to
            // 5 seconds after Start.
            if (m_stratTime + m_ShowTime[m_stratNum] + m_ShowTimeLast[m_stratNum] < Time.time)
            {
                m_stratNum++;
                if (m_selfMesh.enabled == true)
                {
                    m_selfMesh.enabled = false;
                }
            }
            else
            {
                // Counts frames rather than time, so the direction flips every 21 frames and the
                // bob speed follows the frame rate.
                m_addNum++;
                if (m_addNum > 20)
                {
                    m_addNum = 0;
                    m_moveAdd = -m_moveAdd;
                }
                m_moveVec = Vector3.up * m_moveAdd;
                m_selfTransform.position += m_moveVec;
            }
                
        }
    }
}
