/*
 * Runs the rounds of a fight as a state machine that Update steps once per frame, keyed on
 * m_iGameSun, timing each state with m_fGameTime. The sequence is: fade in from black, show the
 * round banner, show the fight banner, play, then a slow-motion K.O., a win or lose banner, and a
 * fade out. After the fade out it either loads another scene or resets positions and bars and
 * loops back to the fade in. Update never leaves state 3 (play) itself. Because m_iGameSun and
 * m_bWinner are public, outside code must set them to start the K.O. sequence at state 4.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	//UI
	public const int UI_ROUND1 = 0;
	public const int UI_ROUND2 = 1;
	public const int UI_ROUND3 = 2;
	public const int UI_FIGHT = 3;
	public const int UI_YOUWIN = 4;
	public const int UI_YOULOSE = 5;
	public const int UI_K = 6;
	public const int UI_O = 7;

	public GameObject[] m_pHPBar = null;
	public GameObject[] m_pKIBar = null;

	public int m_iGameSun = 0;
	public float m_fGameTime = 0.0f;
	public int m_iRound = 0;

	public bool m_bWinner = false;

	public GameObject[] m_pFightUI = null;

	public float m_fAlpha = 0.0f;
	public GameObject m_pBlack = null;

	public GameObject m_pHCamera = null;

	public GameObject[] m_pWinIcon1 = null;
	public GameObject[] m_pWinIcon2 = null;

	public GameObject m_pFKey;

	public int m_iWin1Count = 0;
	public int m_iWin2Count = 0;

	public GameObject m_pJoystickUI;

	/// <summary>
	/// Assigned in Awake only if still null, by finding the scene object named "GameManager".
	/// </summary>
	public static GameManager Instance = null;

	void Awake()
	{
		if(null == Instance)
		{
			Instance = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		
		m_pHCamera.SetActive(false);
		m_pFKey.SetActive(false);

		// Deactivating and then reactivating makes Unity call OnDisable and then OnEnable on the
		// joystick's components.
		m_pJoystickUI.SetActive(false);
		m_pJoystickUI.SetActive(true);
	}

	// Use this for initialization
	void Start () {
		// The game starts fully black in state -2, so the first frames fade in.
		m_fAlpha = 1.0f;
		m_iGameSun = -2;
		m_iRound = 0;
		m_fGameTime = Time.time;

		ClearWinIcon();

		Bgm.Instance.Play_Bgm("bgm_game");
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("title");
		}

		switch(m_iGameSun)
		{
		case -2:
			{
				m_pBlack.GetComponent<UIPanel>().alpha = m_fAlpha;

				// The fade steps per frame, not by time: 0.02 a frame takes about 50 frames to go
				// from 1 to 0.
				m_fAlpha -= 0.02f;
				if(m_fAlpha < 0.0f)
				{
					m_fAlpha = 0.0f;
					m_iGameSun = -1;
					m_fGameTime = Time.time;
				}
			}
			break;
		case -1:
			{
				if(Time.time - m_fGameTime > 0.3f)
				{
					m_iGameSun = 0;
					m_fGameTime = Time.time;
				}
			}
			break;
		case 0:
			{
				if(Time.time - m_fGameTime > 1.0f)
				{
					// m_iRound only reaches 2. After two rounds at 1–1 the third round is index 2,
					// and any 2–0 or 2–1 result leaves the scene instead.
					if(0 == m_iRound)
					{
						Sound.Instance.Play_Sound("round1");
					}
					if(1 == m_iRound)
					{
						Sound.Instance.Play_Sound("round2");
					}
					if(2 == m_iRound)
					{
						Sound.Instance.Play_Sound("round3");
					}

					InitHPKI();
					m_pFightUI[m_iRound].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.3f);
					m_iGameSun = 1;
					m_fGameTime = Time.time;
				}
			}
			break;
		case 1:
			{
				if(Time.time - m_fGameTime > 1.0f)
				{
					Sound.Instance.Play_Sound("fight");
					m_pFightUI[m_iRound].GetComponent<ScaleStart>().ScaleBegin(new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.3f);
					m_pFightUI[UI_FIGHT].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.3f);

					m_iGameSun = 2;
					m_fGameTime = Time.time;
				}
			}
			break;
		case 2:
			{
				if(Time.time - m_fGameTime > 1.0f)
				{
					m_pFightUI[UI_FIGHT].GetComponent<ScaleStart>().ScaleBegin(new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.3f);

					m_iGameSun = 3;
					m_fGameTime = Time.time;
				}
			}
			break;
		case 3:
			{
				// Move 17 turns on m_pHCamera and aims it at user 0 every frame; any other move
				// hides it.
				if(17 == UserManager.g_UserMgr.GetMove())
				{
					if(false == m_pHCamera.active)
					{
						m_pHCamera.SetActive(true);
					}

					GameObject pUser = UserManager.g_UserMgr.GetUser(0);
					if(null != pUser)
					{
						m_pHCamera.transform.LookAt(pUser.transform.position);
					}
				}
				else
				{
					if(m_pHCamera.active)
					{
						m_pHCamera.SetActive(false);
					}
				}
			}
			break;
		case 4:
			{
				// State 4 has no wait, so it runs once per K.O.
				Sound.Instance.Play_Sound("ko");
				m_pFightUI[UI_K].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
				m_pFightUI[UI_O].GetComponent<ScaleStart>().SetStartDelay(0.3f);
				m_pFightUI[UI_O].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
				// Time.time is scaled, so waiting 0.01 in state 5 at a scale of 0.01 takes about
				// one real second.
				Time.timeScale = 0.01f;
				m_iGameSun = 5;
				m_fGameTime = Time.time;
			}
			break;
		case 5:
			{
				if(Time.time - m_fGameTime > 0.01f)
				{
					Time.timeScale = 0.4f;
					m_fGameTime = Time.time;
					m_iGameSun = 6;
					// Scaling to zero hides the K and O images again.
					m_pFightUI[UI_K].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.01f);
					m_pFightUI[UI_O].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.01f);

					if(m_bWinner)
					{
						Sound.Instance.Play_Sound("youwin");
						// The count is read before the increment, so the first win lights icon 0
						// and the second win lights icon 1.
						ShowWinIcon(0, m_iWin1Count);
						m_iWin1Count++;
						m_pFightUI[UI_YOUWIN].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.3f);
					}
					else
					{
						Sound.Instance.Play_Sound("youlose");
						ShowWinIcon(1, m_iWin2Count);
						m_iWin2Count++;
						m_pFightUI[UI_YOULOSE].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.3f);
					}
				}
			}
			break;
		case 6:
			{
				// At a time scale of 0.4, this 1.5 second wait lasts about 3.75 real seconds.
				if(Time.time - m_fGameTime > 1.5f)
				{
					Time.timeScale = 1.0f;
					m_iGameSun = 7;
					m_fGameTime = Time.time;
					m_pFightUI[UI_YOUWIN].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.01f);
					m_pFightUI[UI_YOULOSE].GetComponent<ScaleStart>().ScaleBegin(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.01f);
				}
			}
			break;
		case 7:
			{
				if(Time.time - m_fGameTime > 1.5f)
				{
					m_pBlack.GetComponent<UIPanel>().alpha = m_fAlpha;

					m_fAlpha += 0.02f;
					if(m_fAlpha > 1.0f)
					{
						m_fAlpha = 1.0f;

						// Two wins for side 0 move on to the next stage. For example, stage 4
						// becomes 5, which returns to the title screen instead of the select
						// screen.
						if(m_iWin1Count >= 2)
						{
							Global.Instance.m_iStage++;
							if(5 <= Global.Instance.m_iStage)
							{
								Application.LoadLevel("title");
							}
							else
							{
								Application.LoadLevel("select");
							}
						}
						else if(m_iWin2Count >= 2)
						{
							Application.LoadLevel("title");
						}
						else
						{
							// m_fAlpha stays at 1 here, so state 8 holds the screen black for 1.5
							// seconds before state -2 fades back in.
							m_iRound++;
							UserManager.g_UserMgr.AgainPosition();
							InitHPKI();
							
							m_iGameSun = 8;
							m_fGameTime = Time.time;
						}
					}
				}
			}
			break;
		case 8:
			{
				if(Time.time - m_fGameTime > 1.5f)
				{
					m_iGameSun = -2;
					m_fGameTime = Time.time;
				}
			}
			break;
		}
	}

	public void InitHPKI()
	{
		// Walks both arrays with the HP array's length, so m_pKIBar must be at least as long as
		// m_pHPBar.
		for(int i=0; i<m_pHPBar.Length; i++)
		{
			m_pHPBar[i].GetComponent<HP_Bar>().Full();
			m_pKIBar[i].GetComponent<HP_Bar>().Empty();
		}
	}

	/// <summary>
	/// Team 0 is the side whose wins go to m_iWin1Count in state 5.
	/// </summary>
	public void AddHP(int iteam, float fvalue)
	{
		m_pHPBar[iteam].GetComponent<HP_Bar>().Add(fvalue);
	}

	public void AddKI(int iteam, float fvalue)
	{
		m_pKIBar[iteam].GetComponent<HP_Bar>().Add(fvalue);
	}

	public float GetHP(int iteam)
	{
		return m_pHPBar[iteam].GetComponent<HP_Bar>().Get();
	}

	public float GetKI(int iteam)
	{
		return m_pKIBar[iteam].GetComponent<HP_Bar>().Get();
	}

	public void ClearWinIcon()
	{
		// Uses m_pWinIcon1's length for both arrays, so m_pWinIcon2 must be at least as long.
		for(int i=0; i<m_pWinIcon1.Length; i++)
		{
			m_pWinIcon1[i].SetActive(false);
			m_pWinIcon2[i].SetActive(false);
		}

		m_iWin1Count = 0;
		m_iWin2Count = 0;
	}

	public void ShowWinIcon(int iteam, int isun)
	{
		// Each side has two win icons, so any index above 1 is ignored.
		if(isun > 1)
		{
			return;
		}

		if(0 == iteam)
		{
			m_pWinIcon1[isun].SetActive(true);
		}
		else
		{
			m_pWinIcon2[isun].SetActive(true);
		}
	}
}
