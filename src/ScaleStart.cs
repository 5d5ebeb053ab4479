/*
 * Scales its object linearly from one size to another over a set number of real seconds. An
 * optional delay is used up by the next ScaleBegin. Real time drives it, so time scale does not
 * slow it.
 */
using UnityEngine;

public class ScaleStart : MonoBehaviour {

	Vector3 m_vFrom;
	Vector3 m_vTo;
	float m_fTime;
	float m_fBegin;
	float m_fDelay = 0.0f;
	bool m_bScale = false;

	public void SetStartDelay(float fDelay)
	{
		m_fDelay = fDelay;
	}

	public void ScaleBegin(Vector3 vFrom, Vector3 vTo, float fTime)
	{
		m_vFrom = vFrom;
		m_vTo = vTo;
		m_fTime = fTime;
		m_fBegin = Time.realtimeSinceStartup + m_fDelay;
		m_fDelay = 0.0f;
		m_bScale = true;
	}

	void Update()
	{
		if(!m_bScale || Time.realtimeSinceStartup < m_fBegin)
			return;

		float t = (Time.realtimeSinceStartup - m_fBegin) / m_fTime;
		if(t >= 1.0f)
		{
			t = 1.0f;
			m_bScale = false;
		}

		transform.localScale = m_vFrom + (m_vTo - m_vFrom) * t;
	}
}
