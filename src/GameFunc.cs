/*
 * Math and visibility helpers for game code, reached through getInstance, which finds the one
 * GameFunc component in the scene on first use and caches it.
 */
using UnityEngine;

/*游戏中关于数学类的函数*/
public class GameFunc : MonoBehaviour {
    private static GameFunc _instance;

	/// <summary>
	/// Logs an error and returns null when no active GameFunc exists; because the cache stays null,
	/// the lookup is tried again on the next access.
	/// </summary>
	public static GameFunc getInstance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GameFunc)) as GameFunc;
				if (_instance == null){
					Debug.LogError ("There needs to be one active GameFunc script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

    /// 功能：计算两点间的距离
    /// 其作用同vector3下的Distance方法
    public float GameDistance(Vector3 startPoint, Vector3 endPoint){
        return Mathf.Sqrt((startPoint.x-endPoint.x)*(startPoint.x-endPoint.x)
            +(startPoint.y-endPoint.y)*(startPoint.y-endPoint.y)
            +(startPoint.z-endPoint.z)*(startPoint.z-endPoint.z));
    }

    public float GameDistance(Vector2 startPoint, Vector2 endPoint)
    {
        return Mathf.Sqrt((startPoint.x - endPoint.x) * (startPoint.x - endPoint.x)
            + (startPoint.y - endPoint.y) * (startPoint.y - endPoint.y));
    }

    /// 功能：对射线碰撞到的物体按照距离远近排序
    public void RaySort(ref RaycastHit[] info){
        int count=info.Length;
        object[] infoDis = new object[count];
        int i = 0;
        foreach (RaycastHit p in info)
        {
            infoDis[i++] = p.distance;
        }
        System.Array.Sort(infoDis, info);
    }

	/// 功能：设置游戏对象的显示/隐藏
	public void ObjSetActive(GameObject obj,bool isActive){
		if (obj!=null) {
			obj.SetActive(isActive);
		}
	}
}
