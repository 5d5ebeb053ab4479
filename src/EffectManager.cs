/*
 * Spawns a copy of an effect prefab chosen by index, at a fixed x with the given height, with the
 * x argument placed on z; the copy is destroyed half a second later.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {

	public static EffectManager g_EffectMgr = null;

	public GameObject[] m_pEffect;

	void Start()
	{
		if(null == g_EffectMgr)
			g_EffectMgr = GameObject.Find("EffectManager").GetComponent<EffectManager>();
	}

	public void AddEffect(float x, float y, int iType)
	{
		GameObject effect = (GameObject)Instantiate(m_pEffect[iType]
						, new Vector3(5.704755f, y, x)
						, Quaternion.identity);
		Destroy(effect, 0.5f);
	}
}
