/*
 * Spawns and tracks the two fighters, each a character prefab with a User component and a
 * following shadow, and lets other scripts command or query them by team. Start spawns team 0 at z
 * -1.732071 and team 1 at +1.732071 from the global selections. FixedUpdate keeps both inside ±2.4
 * by scrolling the background, runs each User's Process, turns idle fighters to face each other,
 * and drives AI for non-team-0 fighters during game state 3. Queries scan UserList in insertion
 * order, skip destroyed entries, and return the first match or a fixed default.
 */
using UnityEngine;
using System.Collections;

public class UserManager : MonoBehaviour {

	#region				singleton
	/// <summary>
	/// Filled in Start through a scene object that must be named "UserManager", so callers that run
	/// earlier see null.
	/// </summary>
	public 			static	UserManager		g_UserMgr	= null;
	#endregion
	
	/// <summary>
	/// Indexed by character type; m_fGuardPro uses the same index, so a type must be valid in both
	/// arrays, 0 to 5 for the six values.
	/// </summary>
	public		GameObject[]	m_pChar;
	public		GameObject		m_pShadow;

		/// <summary>
		/// Destroyed fighters stay in the list; Unity makes them compare equal to null after
		/// destruction, which is why every loop checks for null.
		/// </summary>
		ArrayList		UserList		= new ArrayList();
		ArrayList		ShadowList		= new ArrayList();
		
		float[] m_fGuardPro = new float[]{0.1f, 0.1f, 0.15f, 0.2f, 0.2f, 0.2f};
		
		int m_iFightCount;
	
	// Use this for initialization
	void Awake () 
	{
	}
	
	public void AddUser(float x, float y, int iCharType, int iTeam)
	{
		if(iCharType < 0)
			return;
			
		// The game x goes on the world z axis and world x stays fixed, so every fighter sits in
		// one vertical plane.
		GameObject user = (GameObject)Instantiate(m_pChar[iCharType]
						, new Vector3(5.704755f, y, x)
						, Quaternion.identity);
		user.transform.Rotate(new Vector3(0, 0, 0));

		GameObject shadow = (GameObject)Instantiate(m_pShadow
						, new Vector3(5.704755f, y, x)
						, Quaternion.identity);
		shadow.transform.Rotate(new Vector3(0, 0, 0));
		
		// Linking the shadow to its fighter makes it follow at ground height.
		shadow.GetComponent<shadow>().m_pRoot = user;
	
		user.GetComponent<User>().m_iTeam = iTeam;
		user.GetComponent<User>().m_iCharacter = iCharType;
			
		user.GetComponent<User>().m_fX = x;
		user.GetComponent<User>().m_fY = y;
		user.GetComponent<User>().SetGuardPro( m_fGuardPro[iCharType] );
		
		// Team 0 starts with direction 1 and any other team with direction 2, matching what
		// FixedUpdate assigns while team 0 stands at the smaller x.
		if(iTeam == 0)
		{
			user.GetComponent<User>().SetDir(1);
		}
		else
		{
			user.GetComponent<User>().SetDir(2);
		}
			
		UserList.Add(user);
	}
	
	// Use this for initialization
	void Start () 
	{
		m_iFightCount	= 0;
		
		if(null == g_UserMgr)
			g_UserMgr		= GameObject.Find("UserManager").GetComponent<UserManager>();
		
		// Destroys any existing fighters before the two new ones are spawned.
		Release();
		
		AddUser(-1.732071f, 0, Global.Instance.m_iUser1Select, 0);
		AddUser( 1.732071f, 0, Global.Instance.m_iUser2Select, 1);
	}
	
	/// <summary>
	/// Destroys the fighters but leaves their entries in UserList.
	/// </summary>
	public void Release()
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
					Destroy(user);
			}
		}
	}
	
	public void DeleteUser(int iTeam)
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				if(user.GetComponent<User>().m_iTeam == iTeam)
				{
					Destroy(user);
				}
			}
		}
	}
	
	/// <summary>
	/// Clears flags and clothing, then puts team 0 back at z -1.732071 and every other team at
	/// +1.732071 with y set to 0; world x is left alone.
	/// </summary>
	public void AgainPosition()
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				user.GetComponent<User>().ClearFlag();
				user.GetComponent<User>().ResetCloth();
				
				if(user.GetComponent<User>().m_iTeam == 0)
				{
					Vector3 v = user.transform.position;
					v.z = -1.732071f;
					
					v.y = 0;
					user.transform.position = v;
				}
				else
				{
					Vector3 v = user.transform.position;
					v.z = 1.732071f;
					
					v.y = 0;
					user.transform.position = v;
				}
			}
		}
	}
	
	/// <summary>
	/// Move 22 goes to every fighter. Move 27 goes only to fighters whose current move is 0 to 4.
	/// Any other value does nothing.
	/// </summary>
	public void SetEtcMove(int imove)
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				if(imove == 22)
				{
					user.GetComponent<User>().SetMove(imove);
				}
				if(imove == 27)
				{
					if( user.GetComponent<User>().m_iMove == 0 ||
						user.GetComponent<User>().m_iMove == 1 ||
						user.GetComponent<User>().m_iMove == 2 ||
						user.GetComponent<User>().m_iMove == 3 ||
						user.GetComponent<User>().m_iMove == 4 )
						{
							user.GetComponent<User>().SetMove(imove);
						}
				}
			}
		}
	}
	
	/// <summary>
	/// Commands team 0 only, while SetHMove below commands team 1 only.
	/// </summary>
	public void SetHAMove(int imove)
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				if(user.GetComponent<User>().m_iTeam == 0)
				{
					user.GetComponent<User>().SetMove(imove);
				}
			}
		}
	}
	
	public void SetHMove(int imove)
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				if(user.GetComponent<User>().m_iTeam == 1)
				{
					user.GetComponent<User>().SetMove(imove);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first live fighter's move, normally team 0 because it is added first, or -1 when
	/// no fighter is left.
	/// </summary>
	public int	GetMove()
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				return user.GetComponent<User>().m_iMove;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Uses a hit time of 1700, far longer than the 200 applied per hit in UserCrack.
	/// </summary>
	public void	SetPause()
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				user.GetComponent<User>().SetHitTime( 1700 );
			}
		}
	}
	
	/// <summary>
	/// Direction is set before the move, so the new move starts with the new facing.
	/// </summary>
	public void SetMove(int iteam,int x, int y, int idir, int imove)
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				if(user.GetComponent<User>().m_iTeam == iteam)
				{
					user.GetComponent<User>().SetDir(idir);
					user.GetComponent<User>().SetMove(imove);
				}
			}
		}
	}
	
	public void SetGuard(int iteam)
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				if(user.GetComponent<User>().m_iTeam == iteam)
				{
					user.GetComponent<User>().SetMove(16);
				}
			}
		}
	}
	
	/// <summary>
	/// True only when no live fighter is above y 0, and also true when the list is empty.
	/// </summary>
	public bool IsBadak()
	{
		for(int i=0; i<UserList.Count; i++)
		{
			GameObject user = (GameObject)UserList[i];
			if(user != null)
			{
				if(user.GetComponent<User>().m_fY > 0)
					return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// GetUser, GetUserForTeam and GetTeamUser share the same scan and each returns the first live
	/// fighter of the given team, or null.
	/// </summary>
	public	GameObject GetUser(int	iteam)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam == iteam)
					{
						return user;
					}
				}
			}
		}
		
		return null;
	}
	
	public GameObject GetUserForTeam(int iTeam)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam == iTeam)
					{
						return user;
					}
				}
			}
		}
		
		return null;
	}
	
	public GameObject	GetOtherUser(int iteam)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam != iteam)
					{
						return user;
					}
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns false when no fighter of another team exists.
	/// </summary>
	public bool	GetOtherUserAttackFlag(int iteam)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam != iteam)
					{
						return user.GetComponent<User>().IsAttack();
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Unlike the getters, this shifts every live fighter not on the given team.
	/// </summary>
	public void AddOtherX(int iteam, float fX)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam != iteam)
					{
						user.GetComponent<User>().AddX(fX);
					}
				}
			}
		}
	}
	
	public float	GetOtherX(int	iteam)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam != iteam)
					{
						return user.GetComponent<User>().m_fX;
					}
				}
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Falls back to direction 2 when no opponent is found.
	/// </summary>
	public int GetOtherDir(int	iteam)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam != iteam)
					{
						return user.GetComponent<User>().m_iDir;
					}
				}
			}
		}
		
		return 2;
	}
	
	/// <summary>
	/// Returns iteam itself whenever a live fighter of that team exists and 0 otherwise, so for
	/// team 0 the result is always 0.
	/// </summary>
	public int GetTeam(int	iteam)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam == iteam)
					{
						return user.GetComponent<User>().m_iTeam;
					}
				}
			}
		}
		
		return 0;
	}
	
	public GameObject GetTeamUser(int	iteam)
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					if(user.GetComponent<User>().m_iTeam == iteam)
					{
						return user;
					}
				}
			}
		}

		return null;
	}
	
	public void SetHide()
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					user.SetActive(false);
				}
			}
		}
	}
	
	public void SetShow()
	{
		if(UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user != null)
				{
					user.SetActive(true);
				}
			}
		}
	}
	
	public void Process()
	{
			
	}
	
	/// <summary>
	/// A fighter past ±2.4 is pinned there. The background then scrolls by that fighter's speed
	/// step, and only when BG.AddX returns true is the other fighter shifted by the same step. The
	/// left edge passes a positive step and the right edge a negative one. For example, with team 0
	/// at -2.5 and team 1 at 1.0, team 0 is set to -2.4, and team 1 moves by GetAddX of team 0's
	/// speed if the background moved. Team 1 is checked after team 0, so it sees any shift just
	/// applied.
	/// </summary>
	void ProcCamera()
	{
		GameObject p1 = GetUser(0);
		GameObject p2 = GetUser(1);
		
		if(p1 == null || p2 == null)
			return;
		
		// 캐릭 마지막
		if(p1.GetComponent<User>().m_fX < -2.4f)
		{
			p1.GetComponent<User>().SetPosX(-2.4f);
			if(p2.GetComponent<User>().m_fX < 2.4f)
			{
				if(BG.Instance.AddX( Global.Instance.GetAddX(p1.GetComponent<User>().m_fSpeed) ))
				{
					p2.GetComponent<User>().AddX( Global.Instance.GetAddX(p1.GetComponent<User>().m_fSpeed) );
				}
			}
		}
		// 캐릭 마지막
		else if(p1.GetComponent<User>().m_fX > 2.4f)
		{
			p1.GetComponent<User>().SetPosX(2.4f);
			if(p2.GetComponent<User>().m_fX > -2.4f)
			{
				if(BG.Instance.AddX( -Global.Instance.GetAddX(p1.GetComponent<User>().m_fSpeed) ))
				{
					p2.GetComponent<User>().AddX(-Global.Instance.GetAddX(p1.GetComponent<User>().m_fSpeed));
				}
			}
		}
		
		// 캐릭 마지막
		if(p2.GetComponent<User>().m_fX < -2.4f)
		{
			p2.GetComponent<User>().SetPosX(-2.4f);
			if(p1.GetComponent<User>().m_fX < 2.4f)
			{
				if(BG.Instance.AddX( Global.Instance.GetAddX(p2.GetComponent<User>().m_fSpeed) ))
				{
					p1.GetComponent<User>().AddX( Global.Instance.GetAddX(p2.GetComponent<User>().m_fSpeed) );
				}
			}
		}
		// 캐릭 마지막
		else if(p2.GetComponent<User>().m_fX > 2.4f)
		{
			p2.GetComponent<User>().SetPosX(2.4f);
			if(p1.GetComponent<User>().m_fX > -2.4f)
			{
				if(BG.Instance.AddX( -Global.Instance.GetAddX(p2.GetComponent<User>().m_fSpeed) ))
				{
					p1.GetComponent<User>().AddX(-Global.Instance.GetAddX(p2.GetComponent<User>().m_fSpeed));
				}
			}
		}
	}
	
	void FixedUpdate ()
	{
		ProcCamera();
		
		GameObject pUser = GetUser(0);
		
		// Nothing runs, not even Process for team 1, unless a team 0 fighter exists.
		if(pUser != null && UserList.Count > 0)
		{
			for(int i=0; i<UserList.Count; i++)
			{
				GameObject user = (GameObject)UserList[i];
				if(user == null)
					continue;
				
				user.GetComponent<User>().Process();

				if(user.GetComponent<User>().m_iTeam != 0)
				{
					// Each fighter turns to face the other only while it is neither moving nor
					// attacking. Equal x falls to the else branch, giving team 0 direction 2.
					if(pUser.GetComponent<User>().m_fX < user.GetComponent<User>().m_fX)
					{
						if( !pUser.GetComponent<User>().IsMove() &&
							!pUser.GetComponent<User>().IsAttack() )
						{
							pUser.GetComponent<User>().SetDir(1);
						}
						
						if( !user.GetComponent<User>().IsMove() &&
							!user.GetComponent<User>().IsAttack() )
						{
							user.GetComponent<User>().SetDir(2);
						}
					}
					else
					{
						if( !pUser.GetComponent<User>().IsMove() &&
							!pUser.GetComponent<User>().IsAttack() )
						{
							pUser.GetComponent<User>().SetDir(2);
						}
						
						if( !user.GetComponent<User>().IsMove() &&
							!user.GetComponent<User>().IsAttack() )
						{
							user.GetComponent<User>().SetDir(1);
						}
					}
					
					// State 3 is the state UserCrack moves to 4 on a knockout, so AI stops once a
					// round is decided.
					if( GameManager.Instance.m_iGameSun == 3)
						user.GetComponent<User>().AI();
				}
				
			}
		}
	}
}
