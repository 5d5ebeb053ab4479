/*
 * Keeps a fighter's state: a move number with its timer, a direction, an attack strength and a
 * chance to guard. Process runs one fixed step: it waits out a hit pause, ends timed moves, walks,
 * and traces the jump arc on y. AI picks the next move only while the fighter is in one of moves 0
 * to 4, using the opponent's attack flag and position from UserManager. The fighter's x is its
 * transform's z.
 */
using UnityEngine;

public class User : MonoBehaviour {

	// moves: 0 stand, 1 walk forward, 2 walk back, 3 jump, 4 crouch, 5 light attack, 6 strong attack,
	// 12 hit, 13 knocked away, 14 down, 15 getting up, 16 guard, 17 H attack, others a pose
	// seconds each move lasts, 0 until another move is set; a move past the table lasts 1 s
	static float[] m_fMoveLength = {0, 0, 0, 0.6f, 0, 0.3f, 0.5f, 1, 1, 1, 1, 1, 0.4f, 0.6f, 0.8f, 0.5f, 0.5f, 1};

	const float JUMP_HEIGHT = 0.8f;
	const float REACH = 0.6f;

	public	int		m_iTeam;
	public	int		m_iCharacter;
	public	int		m_iMove;
	public	int		m_iDir = 1;
	/// <summary>
	/// Attack strength: 0 none, 1 light, 2 strong. Only SetMove sets it, so it lasts only while the
	/// move is an attack.
	/// </summary>
	public	int		m_iATTACK;
	public	float	m_fSpeed = 2.0f;

		/// <summary>
		/// Chance from 0 to 1 that AI guards when the other team attacks.
		/// </summary>
		float	m_fGuardPro;
		float	m_fMoveTime;
		float	m_fHitTime;

	public float m_fX
	{
		get { return transform.position.z; }
		set { transform.position = new Vector3(transform.position.x, transform.position.y, value); }
	}

	public float m_fY
	{
		get { return transform.position.y; }
		set { transform.position = new Vector3(transform.position.x, value, transform.position.z); }
	}

	public void SetGuardPro(float fPro)
	{
		m_fGuardPro = fPro;
	}

	public void SetDir(int idir)
	{
		m_iDir = idir;
	}

	/// <summary>
	/// Restarts the move timer and clears the attack strength, so a move set here always starts
	/// from zero time.
	/// </summary>
	public void SetMove(int imove)
	{
		m_iMove = imove;
		m_fMoveTime = 0;
		m_iATTACK = 0;

		if(imove == 5)
			m_iATTACK = 1;
		if(imove == 6 || imove == 17)
			m_iATTACK = 2;
	}

	public bool IsMove()
	{
		return m_iMove >= 1 && m_iMove <= 3;
	}

	public bool IsAttack()
	{
		return m_iMove == 5 || m_iMove == 6 || m_iMove == 17;
	}

	public void SetHitTime(float fms)
	{
		// The argument is in milliseconds, so 200 stops Process for 0.2 s of game time.
		m_fHitTime = Time.time + fms / 1000.0f;
	}

	public void SetDamage(int iattack, int idir)
	{
		SetDir(idir);

		// Strength 1 gives a stagger (12). Any other value knocks the fighter away (13), which
		// chains into down and getting up.
		if(iattack == 1)
			SetMove(12);
		else
			SetMove(13);
	}

	float GetMoveLength(int imove)
	{
		if(imove < m_fMoveLength.Length)
			return m_fMoveLength[imove];

		return 1;
	}

	public void Process()
	{
		if(Time.time < m_fHitTime)
			return;

		m_fMoveTime += Time.fixedDeltaTime;

		float fLength = GetMoveLength(m_iMove);
		// Length 0 lasts until another move is set. Move 13 goes to 14 after 0.6 s, 14 goes to 15
		// after 0.8 s, and 15 returns to standing after 0.5 s.
		if(fLength > 0 && m_fMoveTime >= fLength)
		{
			if(m_iMove == 13 || m_iMove == 14)
				SetMove(m_iMove + 1);
			else
				SetMove(0);
		}

		float fStep = Global.Instance.GetAddX(m_fSpeed);
		// Direction 2 faces negative x; any other value counts as positive.
		if(m_iDir == 2)
			fStep = -fStep;

		if(m_iMove == 1)
			AddX(fStep);
		// Walking back, stagger and knock-away all push against the facing direction.
		if(m_iMove == 2 || m_iMove == 12 || m_iMove == 13)
			AddX(-fStep);

		m_fY = 0;
		if(m_iMove == 3)
		{
			float t = m_fMoveTime / GetMoveLength(3);
			// A parabola 4h·t(1−t): 0.3 s into the 0.6 s jump, t is 0.5 and y peaks at 0.8. Every
			// other move is held at y 0.
			m_fY = 4 * JUMP_HEIGHT * t * (1 - t);
		}
	}

	public void AI()
	{
		// Attacks, hits, guard and the other higher moves are left to finish on their own.
		if(m_iMove > 4)
			return;

		if(UserManager.g_UserMgr.GetOtherUserAttackFlag(m_iTeam) && Global.Instance.randomf(1.0f) < m_fGuardPro)
		{
			SetMove(16);
			return;
		}

		float fOtherX = UserManager.g_UserMgr.GetOtherX(m_iTeam);
		if(System.Math.Abs(fOtherX - m_fX) > REACH)
		{
			SetDir(fOtherX > m_fX ? 1 : 2);
			SetMove(1);
		}
		else if(Global.Instance.randomf(1.0f) < 0.1f)
		{
			// While in reach, each call has a 10 % chance to attack, split 70 % light and 30 %
			// strong.
			SetMove(Global.Instance.randomf(1.0f) < 0.7f ? 5 : 6);
		}
		else
		{
			SetMove(0);
		}
	}

	public void AddX(float fx)
	{
		m_fX += fx;
	}

	public void SetPosX(float fx)
	{
		m_fX = fx;
	}

	public void ClearFlag()
	{
		SetMove(0);
		m_fHitTime = 0;
		m_fY = 0;
	}

	public void ResetCloth()
	{
		foreach(Cloth pCloth in GetComponentsInChildren<Cloth>())
		{
			pCloth.ClearTransformMotion();
		}
	}
}
