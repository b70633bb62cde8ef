// Stand-in for the NGUI widgets that the scripts use; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public float fillAmount = 1;
	public Color color = new Color(1, 1, 1, 1);
}

public class UI2DSprite : MonoBehaviour {
	public float fillAmount = 1;
}

public static class NGUITools {
	/// <summary>
	/// Instantiates the prefab under parent.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab){
		GameObject g = (GameObject)Object.Instantiate(prefab);
		g.transform.parent = parent.transform;
		return g;
	}
}
