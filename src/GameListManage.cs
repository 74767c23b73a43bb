/*
 * Slides a game-list panel in and out, showing the m_one layout for type 1 or the m_two layout for
 * type 2. Init sets the type and whether the panel was opened from a scene. When it was not, Init
 * calls UISwitchInputControl.isShow, and CloseAni later calls UICallBack for type 1. OpenAni sizes
 * the background from the advert count and plays the tween forward. CloseAni plays the same tween
 * in reverse. The onFinished handler added in Awake reads isopen and deactivates the object only
 * after a close finishes.
 */
using UnityEngine;
using LitJson;

public class GameListManage : MonoBehaviour
{
    private GameObject m_obj;
    public UITexture m_bgObj;
    public GameObject m_one;
    public GameObject m_two;
    /// <summary>
    /// These values are kept but never read here.
    /// </summary>
    float m_form = 0, m_to = 0;
    private bool isscene = false;
    private GameListObject m_data;
    public TweenPosition twPosion;

    bool isopen = true;
    bool isHome = false;
    private int m_type = 1;
    public void Init(int type, bool isScene)
    {
        m_type = type;
        isscene = isScene;
        if (isScene == true)
        {
        }
        else
        {
            UISwitchInputControl.getInstance.isShow();
        }
        if (m_type == 1)
        {
            m_one.SetActive(true);
            m_two.SetActive(false);
            OpenAni();
        }
        else if (m_type == 2)
        {
            m_one.SetActive(false);
            m_two.SetActive(true);
        }
    }

    void OnEnable()
    {
    }

    // Use this for initialization
    void Awake()
    {
        // onFinished fires at the end of both the forward and the reverse tween. isopen, set just
        // before each play, decides whether the panel stays active or is hidden.
        EventDelegate.Add(twPosion.onFinished, () =>
        {
            if (isopen == true)
            {
                Debug.Log("打开");
                gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("关闭");
                gameObject.SetActive(false);
            }
            return;
        });

        if (isscene == true)
        {
        }

        // Awake runs before any later Init, so m_type still holds its default of 1 unless Init ran
        // first.
        if (m_type == 1)
        {
            m_one.SetActive(true);
            m_two.SetActive(false);
        }
        else if (m_type == 2)
        {
            m_one.SetActive(false);
            m_two.SetActive(true);
        }
    }

    void Start()
    {
        if (m_type == 1)
        {
            OpenAni();
        }
    }

    public void OpenAni()
    {
        // This reads the game list without a null check, so the list must already be loaded.
        m_data = NetWorkManage.Instance.GetGameList();
        int count = m_data.adverts.icon.Count;
        int v = count / 4;
        int vv = count % 4;
        int height = 370;
        // Each row holds four icons, and the base height of 370 covers three rows. Each extra row,
        // full or partial, adds 110. For 14 adverts, v = 3 and vv = 2, so the height is 370 + 110
        // = 480. For 12 adverts the height stays 370, and for 16 it is 480.
        if (v >= 3)
        {
            if (vv > 0)
            {
                height += (v - 3 + 1) * 110;
            }
            else if (vv == 0)
            {
                height += (v - 3) * 110;
            }
        }
        m_bgObj.height = height;
        isopen = true;
        gameObject.SetActive(true);
        // The tween runs from m_one's current local position to a point 510 units to its right.
        twPosion.from = m_one.transform.localPosition;
        twPosion.to = m_one.transform.localPosition + Vector3.right * 510;
        twPosion.PlayForward();
    }

    public void CloseAni()
    {
        isopen = false;
        twPosion.PlayReverse();
        if (m_type == 1)
        {
            if (isscene == false)
            {   if(UISwitchInputControl.getInstance!=null)
                UISwitchInputControl.getInstance.UICallBack();
            }
        }
    }

    public void ClosePanel()
    {
        CloseAni();
    }
    /// <summary>
    /// This closes at once, with no tween and no input callback.
    /// </summary>
    public void ClosePanel_2()
    {
        m_two.SetActive(false);
        gameObject.SetActive(false);
    }


    public void InitList()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
        }
    }

}
