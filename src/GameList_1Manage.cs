/*
 * Drives a sliding advert panel with two layouts, chosen by type. Init, Awake, Start, OpenAni,
 * CloseAni and the two close methods behave the same as in GameListManage. OpenAni must run after
 * the game list is loaded, because it reads the list's icon count without a null check. The
 * tween's onFinished handler registered in Awake uses isopen to decide whether the object stays
 * active or is hidden.
 */
using UnityEngine;
using LitJson;

public class GameList_1Manage : MonoBehaviour {
	private GameObject m_obj;
	public UITexture	m_bgObj;
	public GameObject	m_one;
	public GameObject   m_two;
    float m_form = 0, m_to = 0;
    private bool isscene = false;
	private GameListObject	m_data;
	public TweenPosition     twPosion;

	bool isopen = true;
	bool isHome = false;
	private int m_type = 1;
	public void Init(int type,bool isScene)
	{
		m_type	= type;
		isscene	= isScene;
		if (isScene == true) {
		} else {
			// The input-switch singleton is used without a null check here, unlike in CloseAni.
			UISwitchInputControl.getInstance.isShow ();
		}
		if(m_type==1)
		{
			m_one.SetActive (true);
			m_two.SetActive (false);
			OpenAni();
		}
		else if(m_type==2)
		{
			m_one.SetActive (false);
			m_two.SetActive (true);
		}
	}

	// Use this for initialization
	void Awake () {
		EventDelegate.Add(twPosion.onFinished,()=>{
			if(isopen==true)
			{
				Debug.Log("打开");
				gameObject.SetActive(true);
			}
			else{
				Debug.Log("关闭");
				gameObject.SetActive(false);
			}
			return;
		});
		
		if (isscene == true) {
		}
		
		if(m_type==1)
		{
			m_one.SetActive (true);
			m_two.SetActive (false);
		}
		else if(m_type==2)
		{
			m_one.SetActive (false);
			m_two.SetActive (true);
		}
	}
	
	void Start () {
		if(m_type	== 1)
		{
			OpenAni();
		}
	}

	public void OpenAni()
	{
		m_data	= NetWorkManage.Instance.GetGameList ();
		int count	= m_data.adverts.icon.Count;
		int	v		= count/4;
		int vv		= count%4;
		int height 	= 370;
		// With four icons per row, any count under 12 keeps the height at 370. For 13 adverts, v =
		// 3 and vv = 1, so the height is 370 + 110 = 480.
		if(v>=3)
		{
			if(vv>0)
			{
				height += (v-3+1)*110;
			}
			else if(vv==0)
			{
				height += (v-3)*110;
			}
		}
		m_bgObj.height = height;
		isopen = true;
		gameObject.SetActive(true);
		twPosion.from	= m_one.transform.localPosition;
		// Both ends of the tween are taken again from m_one's position on every open.
		twPosion.to		= m_one.transform.localPosition + Vector3.right*510;
		twPosion.PlayForward ();
	}

	public void CloseAni()
	{
		isopen = false;
		// Reversing the tween runs the onFinished handler with isopen false, and that handler
		// deactivates the panel.
		twPosion.PlayReverse ();
		if(m_type==1)
		{
			if(isscene==false)
			{
				if(UISwitchInputControl.getInstance!=null)
				UISwitchInputControl.getInstance.UICallBack();
			}
		}
	}

	public void ClosePanel()
	{
		CloseAni ();
	}
	/// <summary>
	/// This is the close path for type 2, and it skips the tween.
	/// </summary>
	public void ClosePanel_2()
	{
		m_two.SetActive (false);
		gameObject.SetActive (false);
	}
	
	
	public void InitList()
	{
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.A))
		{
		}
	}
	
}
