/*
 * Lazy scene singleton located by FindObjectOfType, null with a logged error when absent. It holds
 * the textures that LibaoManage.AlertLiBao picks from m_libaoImage by id.
 */
using UnityEngine;

public class GoodsList : MonoBehaviour {
	private static GoodsList _instance;
	public static GoodsList getInstance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GoodsList)) as GoodsList;
				if (_instance == null){
					Debug.LogError ("There needs to be one active GoodsList script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

	public Texture[] m_libaoImage;
	public Texture[] m_libaoWJCImage;
}
