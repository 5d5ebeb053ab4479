/*
 * Holds settings kept across levels: the stage, both player selections and a random source.
 * GetAddX turns a per-second speed into one fixed step's distance, so 2 per second times 0.02 s
 * gives 0.04.
 */
using UnityEngine;

public class Global : MonoBehaviour {

	public static Global Instance = null;

	public int m_iStage = 0;
	public int m_iUser1Select = -1;
	public int m_iUser2Select = -1;

	System.Random m_pRandom = new System.Random();

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public float randomf(float f)
	{
		return (float)m_pRandom.NextDouble() * f;
	}

	public float GetAddX(float fSpeed)
	{
		return fSpeed * Time.fixedDeltaTime;
	}
}
