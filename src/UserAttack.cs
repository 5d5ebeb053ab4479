using UnityEngine;

public class UserAttack : MonoBehaviour {

	public	GameObject	m_pParent;
	public	User		m_sUser;

	// Use this for initialization
	void Start () 
	{
		// UserCrack reads m_sUser from this component on contact, so m_pParent must carry a User
		// before any hit.
		m_sUser = m_pParent.GetComponent<User>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
