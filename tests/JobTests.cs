/*
 * Tests that drive the fighting game frame by frame through the engine stubs. Each test picks two
 * characters, loads a level, issues commands through the user manager, then checks state on the
 * game manager, the fighters, the loaded level and the list of played sounds. The helpers build on
 * each other: Play starts a match, RunUntil steps frames, and Attack and KnockOut use both to
 * stage fights. All of them share static singletons and Engine.m_pPlayed, which is why the tests
 * run one at a time.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	static UserManager Users { get { return UserManager.g_UserMgr; } }
	static GameManager Game { get { return GameManager.Instance; } }

	/// <summary>
	/// Slot 0 is the player and slot 1 the CPU in every test here.
	/// </summary>
	static User Fighter(int iTeam)
	{
		return Users.GetUser(iTeam).GetComponent<User>();
	}

	/// <summary>
	/// Steps two frames after loading so the spawned fighters exist when a test reads them.
	/// </summary>
	static void Play(int iUser1, int iUser2)
	{
		Scenes.Setup(iUser1, iUser2);
		Application.LoadLevel("game");
		Engine.Frame();
		Engine.Frame();
	}

	// frames until done or the run ends, at most fSeconds of real time
	static bool RunUntil(Func<bool> pDone, float fSeconds = 30)
	{
		// The deadline is real time, so a slow frame rate shortens how much game time a run
		// covers.
		float fEnd = Time.realtimeSinceStartup + fSeconds;
		while(!pDone() && Time.realtimeSinceStartup < fEnd && Engine.Frame())
		{
		}
		// Checks pDone again so the result holds whether the loop ended by success, timeout or
		// Frame returning false.
		return pDone();
	}

	static void Run(float fSeconds)
	{
		// The predicate is never true, so this just steps frames for fSeconds or until frames
		// stop.
		RunUntil(() => false, fSeconds);
	}

	// puts the CPU in reach of the player and starts iTeam's attack
	static void Attack(int iTeam, int iMove)
	{
		// The player starts at -1.732071, so -1.4 leaves the CPU about 0.33 away, in reach.
		Fighter(1).SetPosX(-1.4f);
		// Direction 1 for team 0 and 2 for team 1 matches the facing each side spawns with.
		Users.SetMove(iTeam, 0, 0, iTeam == 0 ? 1 : 2, iMove);
		Run(0.05f);
	}

	static void KnockOut(int iLoser)
	{
		// Waits for state 3, the state reached after the fight call, so hits count.
		RunUntil(() => Game.m_iGameSun == 3);
		// From full HP of 1 this leaves 0.05, so the following attack finishes the loser.
		Game.AddHP(iLoser, -0.95f);
		Users.SetMove(iLoser, 0, 0, iLoser == 0 ? 1 : 2, 7);
		Attack(1 - iLoser, 6);
	}

	[Fact]
	public void VsStopsTheMusicPlaysVsAndLoadsTheGameAfterFourAndAHalfSeconds()
	{
		Scenes.Setup(0, 1);
		Application.LoadLevel("vs");
		Engine.Frame();
		Bgm.Instance.Play_Bgm("bgm_game");
		// 4.4 s is still before the 4.5 s switch, so the level must remain vs.
		Run(4.4f);
		Assert.False(Bgm.Instance.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new[]{"bgm_game", "vs"}, Engine.m_pPlayed);
		Assert.Equal("vs", Application.loadedLevelName);
		// A further 0.2 s passes 4.5 s, and the game level loads.
		Run(0.2f);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void MatchSetUpSpawnsTheChosenFightersFacingEachOtherWithShadows()
	{
		Play(2, 4);
		Assert.Equal(2, Fighter(0).m_iCharacter);
		Assert.Equal(4, Fighter(1).m_iCharacter);
		Assert.Equal(-1.732071f, Fighter(0).m_fX);
		Assert.Equal(1.732071f, Fighter(1).m_fX);
		Assert.Equal(1, Fighter(0).m_iDir);
		Assert.Equal(2, Fighter(1).m_iDir);
		// Move 3 lifts the player, while the shadow stays at height 0 and follows x along z.
		Users.SetMove(0, 0, 0, 1, 3);
		Run(0.2f);
		Transform pShadow = GameObject.Find("Shadow(Clone)").transform;
		Assert.True(Fighter(0).m_fY > 0.2f);
		Assert.Equal(0, pShadow.position.y);
		Assert.Equal(Fighter(0).m_fX, pShadow.position.z);
	}

	[Fact]
	public void ANegativeSelectionSpawnsNobodyForThatSide()
	{
		Play(-1, 4);
		Assert.Null(Users.GetUser(0));
		Assert.Equal(4, Fighter(1).m_iCharacter);
	}

	[Fact]
	public void RoundStartFadesInThenAnnouncesRoundOneAndFight()
	{
		Play(0, 1);
		UIPanel pBlack = Game.m_pBlack.GetComponent<UIPanel>();
		Assert.Equal(1, pBlack.alpha);
		Assert.True(RunUntil(() => Game.m_iGameSun == 1));
		Assert.Equal(0, pBlack.alpha, 4);
		Run(0.4f);
		Assert.Equal(1, Game.m_pFightUI[GameManager.UI_ROUND1].transform.localScale.x);
		Assert.True(RunUntil(() => Game.m_iGameSun == 3));
		Assert.Equal(new[]{"bgm_game", "round1", "fight"}, Engine.m_pPlayed);
		Assert.Equal(1, Game.GetHP(0));
		Assert.Equal(0, Game.GetKI(1));
	}

	[Fact]
	public void TheCpuGuardsWithItsChanceThenWalksInAndAttacks()
	{
		Play(0, 1);
		RunUntil(() => Game.m_iGameSun == 3);
		// A guard chance of 1 makes the CPU guard for certain, giving move 16 as SetGuard does.
		Fighter(1).SetGuardPro(1);
		Users.SetMove(0, 0, 0, 1, 5);
		Run(0.05f);
		Assert.Equal(16, Fighter(1).m_iMove);
		Assert.True(RunUntil(() => Game.GetHP(0) < 1));
		Assert.True(Fighter(1).m_fX < 1.732071f);
	}

	[Fact]
	public void FightersTurnToEachOtherAndAreHeldAtTheEdgeWhileTheStageScrolls()
	{
		Play(0, 1);
		// The CPU is given direction 1 but turns back to 2 to face the player.
		Users.SetMove(1, 0, 0, 1, 0);
		Run(0.05f);
		Assert.Equal(2, Fighter(1).m_iDir);
		Users.SetMove(0, 0, 0, 1, 2);
		Run(0.6f);
		Assert.True(Fighter(0).m_fX > -2.45f);
		Assert.True(BG.Instance.transform.position.z > 0);
		// The CPU keeps its start x shifted by exactly the stage's scroll.
		Assert.Equal(1.732071f + BG.Instance.transform.position.z, Fighter(1).m_fX, 4);
	}

	[Fact]
	public void AHitTakesHpFreezesBothTurnsTheVictimAndShowsSparks()
	{
		Play(0, 1);
		Attack(1, 5);
		// Move 5 takes 0.06 here: 1 becomes 0.94.
		Assert.Equal(0.94f, Game.GetHP(0), 4);
		Assert.Equal(12, Fighter(0).m_iMove);
		Assert.Equal(1, Fighter(0).m_iDir);
		Assert.Equal(0, Fighter(1).m_iATTACK);
		Assert.NotNull(GameObject.Find("Effect2(Clone)"));
		float fX = Fighter(0).m_fX;
		Run(0.1f);
		// An unchanged x after 0.1 s shows the hit freeze.
		Assert.Equal(fX, Fighter(0).m_fX);
	}

	[Fact]
	public void HitsSkipTeammatesAndDownedFightersKnockDownInTheAirAndAreGuarded()
	{
		Play(0, 1);
		// Putting the player on the CPU's team means the hit is skipped.
		Fighter(0).m_iTeam = 1;
		Attack(1, 5);
		Assert.Equal(1, Game.GetHP(1));

		Play(0, 1);
		Users.SetMove(0, 0, 0, 1, 14);
		Attack(1, 5);
		Assert.Equal(1, Game.GetHP(0));

		Play(0, 1);
		// After 0.15 s of move 3 the player is airborne, so the hit gives knock-down move 13.
		Users.SetMove(0, 0, 0, 1, 3);
		Run(0.15f);
		Attack(1, 5);
		Assert.Equal(13, Fighter(0).m_iMove);

		Play(0, 1);
		Users.SetGuard(0);
		Attack(1, 5);
		Assert.Equal(1, Game.GetHP(0));
		Assert.Equal("guard", Engine.m_pPlayed[1]);
		Assert.NotNull(GameObject.Find("Effect3(Clone)"));
		Assert.Equal(0, Fighter(1).m_iATTACK);
	}

	[Fact]
	public void AKnockOutEndsTheRoundAndTheCpusSecondWinEndsTheMatch()
	{
		Play(0, 1);
		KnockOut(0);
		Assert.True(RunUntil(() => Game.m_iGameSun == 5));
		// State 5 slows time to 0.01 while K and O scale in.
		Assert.Equal(0.01f, Time.timeScale);
		Run(0.6f);
		Assert.Equal(1, Game.m_pFightUI[GameManager.UI_K].transform.localScale.x);
		Assert.Equal(1, Game.m_pFightUI[GameManager.UI_O].transform.localScale.x);
		Assert.True(RunUntil(() => Game.m_iGameSun == 6));
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(Game.m_pWinIcon2[0].active);
		Assert.Equal(new[]{"bgm_game", "round1", "fight", "ko", "youlose"}, Engine.m_pPlayed);
		Assert.True(RunUntil(() => Game.m_iRound == 1));
		Assert.Equal(-1.732071f, Fighter(0).m_fX);
		Assert.Equal(1.732071f, Fighter(1).m_fX);
		Assert.Equal(0, Fighter(0).m_iMove);
		Assert.Equal(1, Game.GetHP(0));
		KnockOut(0);
		Assert.True(RunUntil(() => "game" != Application.loadedLevelName));
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(0, "select", 1)]
	[InlineData(4, "title", 5)]
	public void ThePlayersSecondWinRaisesTheStage(int iStage, string sLevel, int iNextStage)
	{
		Play(0, 1);
		Global.Instance.m_iStage = iStage;
		// One earlier win makes this knock-out the player's second.
		Game.m_iWin1Count = 1;
		KnockOut(1);
		Assert.True(Game.m_bWinner);
		Assert.True(RunUntil(() => "game" != Application.loadedLevelName));
		Assert.Equal(sLevel, Application.loadedLevelName);
		Assert.Equal(iNextStage, Global.Instance.m_iStage);
	}

	[Fact]
	public void TheHCameraLooksAtThePlayerDuringTheHMove()
	{
		Play(0, 1);
		RunUntil(() => Game.m_iGameSun == 3);
		// Move 17 sent to the player turns on the H camera, which must face the player and switch
		// off within 1.5 s.
		Users.SetHAMove(17);
		Engine.Frame();
		Assert.True(Game.m_pHCamera.active);
		Vector3 vLook = (Fighter(0).transform.position - Game.m_pHCamera.transform.position).normalized;
		Assert.Equal(vLook.z, Game.m_pHCamera.transform.forward.z, 4);
		Assert.True(RunUntil(() => !Game.m_pHCamera.active, 1.5f));
	}

	[Fact]
	public void BarsFillEmptyAndClampWhatIsAdded()
	{
		Play(0, 1);
		// After the reset KI reads 0, HP stays capped at 1, and KI clamps at 0.
		Game.InitHPKI();
		Game.AddKI(1, 0.3f);
		Assert.Equal(0.3f, Game.GetKI(1), 4);
		Game.AddHP(1, 0.5f);
		Assert.Equal(1, Game.GetHP(1));
		Game.AddKI(1, -2);
		Assert.Equal(0, Game.GetKI(1));
	}

	[Fact]
	public void EscapeLoadsTheTitle()
	{
		Play(0, 1);
		Engine.PressKey(KeyCode.Escape);
		// Escape makes Frame return false, which also ends any RunUntil loop.
		Assert.False(Engine.Frame());
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void CommandsSetMovesGuardPauseDeleteAndHide()
	{
		Play(0, 1);
		Users.SetMove(1, 0, 0, 1, 5);
		Assert.Equal(1, Fighter(1).m_iDir);
		// Code 27 reaches the player while 22 below reaches the CPU.
		Users.SetEtcMove(27);
		Assert.Equal(27, Fighter(0).m_iMove);
		Assert.Equal(5, Fighter(1).m_iMove);
		Users.SetEtcMove(22);
		Assert.Equal(22, Fighter(1).m_iMove);
		Users.SetHAMove(8);
		Users.SetHMove(9);
		Assert.Equal(8, Fighter(0).m_iMove);
		Assert.Equal(9, Fighter(1).m_iMove);
		Users.SetGuard(1);
		Assert.Equal(16, Fighter(1).m_iMove);

		Users.SetMove(0, 0, 0, 1, 2);
		Users.SetPause();
		// While paused the player does not leave its start x for 1.6 s, then walks past -1.8.
		Run(1.6f);
		Assert.Equal(-1.732071f, Fighter(0).m_fX);
		Run(0.2f);
		Assert.True(Fighter(0).m_fX < -1.8f);

		Users.SetHide();
		Assert.False(Users.GetUser(0).active);
		Users.SetShow();
		Assert.True(Users.GetUser(0).active);
		Users.DeleteUser(1);
		Assert.Null(Users.GetOtherUser(0));
	}

	[Fact]
	public void QueriesFindFightersByTeamAndReadTheOtherOne()
	{
		Play(0, 1);
		GameObject pCpu = Users.GetUser(1);
		Assert.Same(pCpu, Users.GetUserForTeam(1));
		Assert.Same(pCpu, Users.GetTeamUser(1));
		Assert.Same(pCpu, Users.GetOtherUser(0));
		Assert.Equal(1, Users.GetTeam(1));
		Assert.Equal(2, Users.GetOtherDir(0));
		Users.AddOtherX(0, -0.5f);
		// The CPU moves from 1.732071 to 1.232071.
		Assert.Equal(1.232071f, Users.GetOtherX(0), 4);

		Assert.False(Users.GetOtherUserAttackFlag(1));
		Users.SetMove(0, 0, 0, 1, 5);
		// Asked from the CPU's side, the flag reads the player's attack.
		Assert.True(Users.GetOtherUserAttackFlag(1));
		Assert.Equal(5, Users.GetMove());
		Assert.True(Users.IsBadak());
		Users.SetMove(0, 0, 0, 1, 3);
		Run(0.1f);
		// After 0.1 s of move 3, IsBadak turns false again.
		Assert.False(Users.IsBadak());
	}
}
