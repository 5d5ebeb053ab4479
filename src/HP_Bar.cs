using UnityEngine;

public class HP_Bar : MonoBehaviour
{
	UISprite m_pValue = null;
	// Use this for initialization
	void Start ()
	{
		// The sprite comes from this same GameObject; Full, Empty, Add and Get all use it, so they
		// must not be called before Start has set it.
		m_pValue = GetComponent<UISprite> ();
		m_pValue.fillAmount=1.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
	
	public void Full()
	{
		m_pValue.fillAmount = 1.0f;
	}
	
	public void Empty()
	{
		m_pValue.fillAmount = 0;
	}
	
	public void Add(float fvalue)
	{
		// Negative values drain the bar, and the result is clamped to 0–1, so 0.9 plus 0.3 gives
		// 1.0.
		m_pValue.fillAmount += fvalue;
		if (m_pValue.fillAmount > 1.0f)
		{
			m_pValue.fillAmount = 1.0f;
		}
		
		if (m_pValue.fillAmount < 0.0f)
		{
			m_pValue.fillAmount = 0.0f;
		}
		
	}
	
	public float Get()
	{
		return m_pValue.fillAmount;
	}
}
