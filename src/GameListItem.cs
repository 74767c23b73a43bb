/*
 * Shows one advert icon from the game list and opens that advert's app when Jump is called. Awake
 * takes the item's index from its object name and hides items whose index has no advert. On
 * enable, an item with no texture first loads a cached PNG named by that index from the persistent
 * data path. If that load fails, it downloads the advert's iconUrl instead.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
using System.Collections.Generic;

public class GameListItem : MonoBehaviour {
	private GameObject	m_obj;
	private GameListObject m_data;

	public	UISprite	m_icon;
	int count = 10;
	private int m_Id;
	public UIAtlas  m_atlas;
	public  UITexture	m_texture;
	// Use this for initialization
	void Awake () {
		m_texture	= gameObject.GetComponentInChildren<UITexture> ();
		m_data	= NetWorkManage.Instance.GetGameList ();
		if(m_data==null)
		{
			return;
		}
		count	= m_data.adverts.icon.Count;
        // The index is the object name without its first two characters, so a name like "ab3"
        // gives 3 and selects adverts.icon[3].
        m_Id = int.Parse(gameObject.name.Remove(0, 2));
		// With 10 adverts, indexes 10 and above hide their item, so one item stays visible per
		// advert.
		if(m_Id>=count)
		{
			gameObject.SetActive(false);
			return;
		}
    }
	void OnEnable()
	{
        if (m_texture.mainTexture == null)
		{

            Debug.Log("======= item  ===========  ");
            if (m_texture.mainTexture == null)
            {
                StartCoroutine(LoadImg());
            }

        }
	}
    private IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);

        yield return www;

        // The texture is set only when the download had no error and the UITexture still exists.
        if (string.IsNullOrEmpty(www.error))
        {
            if (url != null)
            {
                if (m_texture != null)
                {
                    m_texture.mainTexture = www.texture;
                    
                }
            }
        }
        else
            Debug.LogError("download image [url=" + www.url + "] error!" + www.error);



    }

    private IEnumerator LoadImg()
    {
        // For index 3 this reads "<persistentDataPath>/3.png".
        string Imgurl = Application.persistentDataPath + "/" + m_Id + ".png";
        Debug.Log("local url==" + Imgurl);
        WWW www = new WWW(Imgurl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            m_texture.mainTexture = www.texture;
        }
        else
        {
            // If the local file fails to load, the icon is downloaded from its iconUrl instead; with
            // no game list there is no iconUrl, and the tile stays blank.
            if (m_data != null)
                StartCoroutine(LoadImage(m_data.adverts.icon[m_Id].iconUrl));
            Debug.Log("www error=" + www.error);
        }
    }

    public void Jump()
    {
        if (m_data == null)
            return;

        string url = m_data.adverts.icon[m_Id].jumpUrl;
        string packageName = m_data.adverts.icon[m_Id].packagename;

        try
        {

            // The advert's jumpUrl and packagename are passed to jumpApk on the current Android
            // activity through Unity's Java bridge. Exceptions thrown by the bridge or by the Java
            // method are caught and only logged.
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("jumpApk", url, packageName);


        }
        catch (Exception ex)
        {

            Debug.Log("Jump error" + ex.ToString());

        }

    }




}
