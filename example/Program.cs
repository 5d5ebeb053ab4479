// The start: it does Unity's part for the game's scripts. It leaves Global, Bgm and Sound as the title and select screens would,
// builds the vs and game scenes that the scripts expect, and runs the frame loop.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Clip names that Bgm and Sound look up through Sound.FindClip; a name not listed here makes
	/// FindClip return null.
	/// </summary>
	static string[] m_sClip = {"bgm_game", "vs", "round1", "round2", "round3", "fight", "ko", "youwin", "youlose", "guard"};

	public static void Main(string[] args)
	{
		// args[0] and args[1] become the two selections stored on Global; fewer than two arguments
		// or a non-number makes this throw before anything is built.
		Setup(int.Parse(args[0]), int.Parse(args[1]));
		// Only requests the level: Engine.Frame builds the vs scene at the end of the first frame,
		// so no scene script exists before that frame has run.
		Application.LoadLevel("vs");
		// Runs until Frame reports a level with no registered scene or 600 seconds of scaled game
		// time pass, which is 36000 frames at 60 a second and time scale 1; if the scripts set
		// time scale to 0, only Frame's false ends it.
		while(Engine.Frame() && Time.time < 600.0f)
		{
		}

		// Read after the loop, so it reports what the last frame left.
		Console.WriteLine("level " + Application.loadedLevelName + ", wins " + GameManager.Instance.m_iWin1Count + " - " + GameManager.Instance.m_iWin2Count + ", stage " + Global.Instance.m_iStage);
	}

	/// <summary>
	/// Reset comes first so a second call starts from an empty scene; the Awake of Global, Bgm and
	/// Sound runs in the first frame, before that frame ends with the first level load, so they are
	/// marked to keep in time to survive it.
	/// </summary>
	public static void Setup(int iUser1, int iUser2)
	{
		Engine.Reset();

		Global pGlobal = new GameObject("Global").AddComponent<Global>();
		pGlobal.m_iUser1Select = iUser1;
		pGlobal.m_iUser2Select = iUser2;

		// Bgm and Sound each get their own array of fresh clips with the same names.
		AudioObject("Bgm").AddComponent<Bgm>().m_pClip = Clips();
		AudioObject("Sound").AddComponent<Sound>().m_pClip = Clips();

		// These builders run when Frame loads a level of that name, so the names must match the
		// strings given to Application.LoadLevel.
		Engine.AddScene("vs", BuildVS);
		Engine.AddScene("game", BuildGame);
	}

	static GameObject AudioObject(string sName)
	{
		GameObject p = new GameObject(sName);
		p.AddComponent<AudioSource>();
		return p;
	}

	static AudioClip[] Clips()
	{
		AudioClip[] pClip = new AudioClip[m_sClip.Length];
		for(int i=0; i<m_sClip.Length; i++)
		{
			pClip[i] = new AudioClip();
			pClip[i].name = m_sClip[i];
		}
		return pClip;
	}

	static void BuildVS()
	{
		new GameObject("VS").AddComponent<VS>();
	}

	static void BuildGame()
	{
		GameManager pGame = new GameObject("GameManager").AddComponent<GameManager>();
		pGame.m_pHPBar = new GameObject[]{Bar("HP1"), Bar("HP2")};
		pGame.m_pKIBar = new GameObject[]{Bar("KI1"), Bar("KI2")};
		// Eight sign objects, each with a ScaleStart, so the game scripts can call ScaleBegin on
		// any of them.
		pGame.m_pFightUI = new GameObject[8];
		for(int i=0; i<pGame.m_pFightUI.Length; i++)
		{
			pGame.m_pFightUI[i] = new GameObject("Sign" + i);
			pGame.m_pFightUI[i].AddComponent<ScaleStart>();
		}
		pGame.m_pBlack = new GameObject("Black");
		pGame.m_pBlack.AddComponent<UIPanel>();
		pGame.m_pHCamera = new GameObject("HCamera");
		pGame.m_pFKey = new GameObject("FKey");
		pGame.m_pJoystickUI = new GameObject("JoystickUI");
		// Both objects share a name, so GameObject.Find on "Win1" returns only the first.
		pGame.m_pWinIcon1 = new GameObject[]{new GameObject("Win1"), new GameObject("Win1")};
		pGame.m_pWinIcon2 = new GameObject[]{new GameObject("Win2"), new GameObject("Win2")};

		UserManager pUsers = new GameObject("UserManager").AddComponent<UserManager>();
		// Six fighters, held as prefabs outside the scene, so only the copies made by Instantiate
		// get messages and triggers.
		pUsers.m_pChar = new GameObject[6];
		for(int i=0; i<pUsers.m_pChar.Length; i++)
		{
			pUsers.m_pChar[i] = Fighter("Fighter" + i);
		}
		// The shadow component is added after the object leaves the scene; Instantiate copies
		// components, so every copy still gets one.
		pUsers.m_pShadow = Engine.Prefab(new GameObject("Shadow"));
		pUsers.m_pShadow.AddComponent<shadow>();

		EffectManager pEffects = new GameObject("EffectManager").AddComponent<EffectManager>();
		pEffects.m_pEffect = new GameObject[4];
		for(int i=0; i<pEffects.m_pEffect.Length; i++)
		{
			// AddEffect picks these by its type argument, so 0 to 3 are the valid types.
			pEffects.m_pEffect[i] = Engine.Prefab(new GameObject("Effect" + i));
		}

		new GameObject("BG").AddComponent<BG>();
	}

	static GameObject Bar(string sName)
	{
		GameObject p = new GameObject(sName);
		p.AddComponent<UISprite>();
		p.AddComponent<HP_Bar>();
		return p;
	}

	static GameObject Fighter(string sName)
	{
		GameObject p = Engine.Prefab(new GameObject(sName));
		p.tag = "PlayerAttack";
		p.AddComponent<User>();
		p.AddComponent<SphereCollider>();
		// Instantiate redirects references to the original object, so each copy's UserCrack and
		// UserAttack point at that copy, not at the prefab.
		p.AddComponent<UserCrack>().m_pParent = p;
		p.AddComponent<UserAttack>().m_pParent = p;
		return p;
	}
}
