/*
 * Plays looping background music that is kept across level loads, looking clips up by name in its
 * own array through Sound.FindClip.
 */
using UnityEngine;

public class Bgm : MonoBehaviour {

	public static Bgm Instance = null;

	public AudioClip[] m_pClip = null;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Play_Bgm(string sName)
	{
		AudioSource pSource = GetComponent<AudioSource>();
		pSource.clip = Sound.FindClip(m_pClip, sName);
		pSource.loop = true;
		pSource.Play();
	}

	public void StopBgm()
	{
		GetComponent<AudioSource>().Stop();
	}
}
