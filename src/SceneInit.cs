/*
 * On the scene named Scene_KillMap_2 only, switches the lantern material's shader by map time,
 * then uses the saved level to hide wall objects and set the enemy navigation area mask value;
 * other scenes are left untouched.
 */
using UnityEngine;

[System.Serializable]
public class SceneKillMapSet
{
	public Material LanternMaterial;
	public Texture LanternTexture;

	public GameObject WallObject_1;
	public GameObject WallObject_2;
	

	public void SceneInit(int nMapTime)
	{
		SceneSet (nMapTime);
		
	}

	protected void SceneSet(int nMapTime)
	{
		// Map time values other than 1 or 2 leave the material's shader and texture unchanged.
		if (nMapTime == 1) {
			LanternMaterial.shader = Shader.Find ("Mobile/Diffuse");
			LanternMaterial.SetTexture ("_MainTex", LanternTexture);						
		}else if(nMapTime == 2){
			LanternMaterial.shader = Shader.Find ("Self-Illumin/Diffuse");
			LanternMaterial.SetTexture ("_MainTex", LanternTexture);			
		}

		int nNum = 25;
		// The level is stored as a string, so a non-numeric saved value makes int.Parse throw
		// before the mask is set.
		int nLevel = int.Parse(PlayerPrefs.GetString("_level"));

		if (nLevel < 5) {
			nNum=97;
		}else if(nLevel < 9){
			WallObject_2.SetActive(false);
			if(nLevel== 8)
				nNum = 81;
			else
				nNum = 113;			
		}else{
			WallObject_1.SetActive(false);
			WallObject_2.SetActive(false);
			if(nLevel == 10)
				nNum = 57;
			else if(nLevel == 16)
				nNum = 89;
			else
				nNum = 25;
		}

		EnemyController.getInstance.nNavAreaMaskValue = nNum;
	}
}

public class SceneInit : MonoBehaviour {

	public SceneKillMapSet m_KillMapSet;

	public void Init (int nMapTime) {

		string nLevelName = Application.loadedLevelName;

		if (nLevelName.Equals ("Scene_KillMap_2")) {			
			m_KillMapSet.SceneInit(nMapTime);
		} else{
			return;
		}


	}
}
