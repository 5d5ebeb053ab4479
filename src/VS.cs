using UnityEngine;

public class VS : MonoBehaviour {
	
	public static VS Instance	= null;
	
	// Use this for initialization
	void Awake () 
	{
		if(null == Instance)
			Instance		= GameObject.Find(this.gameObject.name).GetComponent<VS>();
	}
	
	float	m_fDelay;
	// Use this for initialization
	void Start () 
	{
		// Time.time is the baseline for the scene's fixed delay.
		m_fDelay = Time.time;
		Bgm.Instance.StopBgm();
		Sound.Instance.Play_Sound("vs");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// After 4.5 seconds on this screen the "game" scene loads.
		if(Time.time - m_fDelay > 4.5f)
		{
			Application.LoadLevel ("game");
		}
	}
}
