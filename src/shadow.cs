using UnityEngine;

public class shadow : MonoBehaviour {

		public	GameObject		m_pRoot;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 v		= m_pRoot.transform.position;
		// Follows the root's x and z but stays on the ground plane.
		v.y	= 0;
		
		this.transform.position	= v;
	}
}
