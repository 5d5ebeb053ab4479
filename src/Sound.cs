/*
 * Plays one-shot sounds by name and is kept across level loads; FindClip searches the array in
 * order and returns the first clip with that name, or null when none has it.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public static Sound Instance = null;

	public AudioClip[] m_pClip = null;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Play_Sound(string sName)
	{
		GetComponent<AudioSource>().PlayOneShot(FindClip(m_pClip, sName));
	}

	public static AudioClip FindClip(AudioClip[] pClip, string sName)
	{
		for(int i=0; i<pClip.Length; i++)
		{
			if(pClip[i].name == sName)
			{
				return pClip[i];
			}
		}

		return null;
	}
}
