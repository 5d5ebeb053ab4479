/*
 * Handles one fighter being hit. While an attack collider tagged "PlayerAttack" overlaps it, it
 * reads the attacker's User through that collider's UserAttack component. When the teams differ
 * and the attacker's m_iATTACK is positive, it applies either a guarded hit or a damaging hit to
 * this fighter's User, found in Start from m_pParent. Both branches set the hit time on both
 * fighters and spawn effects near the attack collider. Clearing m_iATTACK afterwards keeps a
 * contact that lingers across OnTriggerStay calls from landing twice.
 */
using UnityEngine;

public class UserCrack : MonoBehaviour {

	public	GameObject	m_pParent;
	
	User		m_sUser;
	
	// Use this for initialization
	void Start () 
	{
		m_sUser = m_pParent.GetComponent<User>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void OnTriggerStay(Collider pObj)
	{
		if(pObj.tag == "PlayerAttack")
		{
			// Each collider with this tag needs a UserAttack whose Start has already cached its
			// User.
			User sOtherUser = pObj.GetComponent<UserAttack>().m_sUser;
			
			if(sOtherUser.m_iTeam == m_sUser.m_iTeam)
				return;
			 
			if(sOtherUser.m_iATTACK > 0)
			{
				// Move codes 13, 14 and 15 make the hit miss entirely, and this early return also
				// skips the reset of m_iATTACK at the end.
				if(m_sUser.m_iMove == 13 ||
					m_sUser.m_iMove == 14||
					m_sUser.m_iMove == 15 )
				{
					return;
				}
				
				float	fHitTime = 200;
			
				// An airborne defender above this height turns an attack value of 1 into 2 before
				// SetDamage receives it.
				if(m_sUser.m_fY > 0.1989379f && sOtherUser.m_iATTACK == 1)
				{
					sOtherUser.m_iATTACK = 2;
				}
				
				// 가드 하고 있을때 데미지
				if( m_sUser.m_iMove == 16 )
				{
					// Move 16 is the code UserManager.SetGuard assigns, so a guarding fighter
					// loses no HP and only gets hit time and effect type 3.
					Sound.Instance.Play_Sound("guard");
					
					m_sUser.SetHitTime( fHitTime );
					sOtherUser.SetHitTime( fHitTime );
					
					float	fOffsetX = Global.Instance.randomf(0.5f) - Global.Instance.randomf(0.5f);
					float	fOffsetY = Global.Instance.randomf(0.5f) - Global.Instance.randomf(0.5f);
					
					EffectManager.g_EffectMgr.AddEffect( pObj.transform.position.z + fOffsetX, pObj.transform.position.y + fOffsetY, 3 );
				}
				else
				{
					float	fAtt = 0.06f;
					
					// For example, a team HP of 0.05 drops to -0.01 here and triggers the knockout
					// branch.
					GameManager.Instance.AddHP(m_sUser.m_iTeam, -fAtt);
					if(GameManager.Instance.GetHP(m_sUser.m_iTeam) <= 0)
					{
						sOtherUser.m_iATTACK = 2;
						
						// Only game state 3 advances to 4, and UserManager runs AI only in state
						// 3, so the first knockout decides m_bWinner: false when team 1 struck,
						// true otherwise.
						if( GameManager.Instance.m_iGameSun == 3 )
						{
							GameManager.Instance.m_iGameSun = 4;
							
							if(sOtherUser.m_iTeam == 1)
							{
								GameManager.Instance.m_bWinner = false;
							}
							else
							{
								GameManager.Instance.m_bWinner = true;
							}
						}
					}
					
					m_sUser.SetHitTime( fHitTime );
					
					////////////////////////////////////////////////
					// m_iATTACK 방향 다르게 7타때 텀 발생
					// 캐릭 등에 따라서 들어가는 값이 달라 바로쓰지 못하고 상수로 조정
					if(sOtherUser.m_iDir==1) m_sUser.SetDamage(sOtherUser.m_iATTACK,2);
					else m_sUser.SetDamage(sOtherUser.m_iATTACK,1);
					
					///////////////////////////////////////////////
					
					sOtherUser.SetHitTime( fHitTime );
					
					// The positions pass world z as the horizontal coordinate, because UserManager
					// spawns fighters with their game x on the z axis.
					float	fOffsetX = Global.Instance.randomf(0.5f) - Global.Instance.randomf(0.5f);
					float	fOffsetY = Global.Instance.randomf(0.5f) - Global.Instance.randomf(0.5f);
					EffectManager.g_EffectMgr.AddEffect( pObj.transform.position.z + fOffsetX, pObj.transform.position.y + fOffsetY, 0 );
					EffectManager.g_EffectMgr.AddEffect( pObj.transform.position.z + fOffsetX, pObj.transform.position.y + fOffsetY, 1 );
					EffectManager.g_EffectMgr.AddEffect( pObj.transform.position.z + fOffsetX, pObj.transform.position.y + fOffsetY, 2 );
				}
				
				sOtherUser.m_iATTACK = 0;
			}
		}
	}
}
