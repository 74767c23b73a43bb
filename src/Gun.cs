/*
 * Finds the scene's Gun on first access, caches it, and holds one public int.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	private static Gun _instance;
	public static Gun getInstance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(Gun)) as Gun;
				// When no Gun is found the cache stays null, so each later access searches again.
				if (_instance == null){
					Debug.LogError ("There needs to be one active Gun script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

	public int m_BoxShowNum;
}
