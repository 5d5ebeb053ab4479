/*
 * Moves the background along z and refuses any step that would take it more than m_fEnd from zero,
 * reporting whether it moved.
 */
using UnityEngine;

public class BG : MonoBehaviour {

	public static BG Instance = null;

	public float m_fEnd = 3.0f;

	void Awake()
	{
		Instance = this;
	}

	public bool AddX(float fx)
	{
		Vector3 v = transform.position;
		v.z += fx;
		if(System.Math.Abs(v.z) > m_fEnd)
		{
			return false;
		}

		transform.position = v;
		return true;
	}
}
