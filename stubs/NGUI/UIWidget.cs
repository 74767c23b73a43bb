// Stand-in for NGUI's widgets (UIWidget, UITexture, UILabel, UISprite), UIAtlas and UIButton (small working replacements written from their callers).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}
