// Stands in for NGUI's UISprite and UIPanel: the fill and alpha that the game sets, with nothing drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1.0f;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// A plain field here; NGUI's setter clamps alpha to 0–1.
	/// </summary>
	public float alpha = 1.0f;
}
