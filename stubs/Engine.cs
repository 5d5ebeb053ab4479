// Stands in for the Unity player that hosts the game: it builds the scenes that the host registers and runs frames, fixed steps and trigger overlaps.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME = 1.0f / 60.0f;

		public static List<string> m_pPlayed = new List<string>();
		internal static List<KeyValuePair<Object, float>> s_pTimed = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> s_pScenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> s_pMethods = new Dictionary<(Type, string), MethodInfo>();
		static float s_fFixedTime;

		public static void Reset()
		{
			foreach (GameObject p in GameObject.s_pScene)
			{
				Object.Destroy(p);
			}
			GameObject.s_pScene.Clear();
			s_pScenes.Clear();
			s_pTimed.Clear();
			m_pPlayed.Clear();
			Input.s_pDown.Clear();
			Application.s_sLoad = null;
			Application.loadedLevelName = null;
			Time.time = 0;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1.0f;
			s_fFixedTime = 0;
		}

		public static void AddScene(string sName, Action pBuild)
		{
			s_pScenes[sName] = pBuild;
		}

		// a prefab is kept out of the scene: only its copies are updated and found
		public static GameObject Prefab(GameObject p)
		{
			GameObject.s_pScene.Remove(p);
			return p;
		}

		public static void PressKey(KeyCode key)
		{
			Input.s_pDown.Add(key);
		}

		// one frame; false once a level with no scene has been loaded
		public static bool Frame()
		{
			Time.realtimeSinceStartup += FRAME;
			Time.time += FRAME * Time.timeScale;
			Send("Awake");
			Send("Start");
			Send("Update");
			// Fixed steps and their triggers run after Update here; Unity runs them before Update
			// in a frame.
			while (s_fFixedTime + Time.fixedDeltaTime <= Time.time)
			{
				s_fFixedTime += Time.fixedDeltaTime;
				Send("FixedUpdate");
				Triggers();
			}
			Input.s_pDown.Clear();
			for (int i = s_pTimed.Count - 1; i >= 0; i--)
			{
				if (s_pTimed[i].Value <= Time.time)
				{
					Object.Destroy(s_pTimed[i].Key);
					s_pTimed.RemoveAt(i);
				}
			}
			GameObject.s_pScene.RemoveAll(p => p.m_bDestroyed);
			return Load();
		}

		static bool Load()
		{
			string sName = Application.s_sLoad;
			if (null == sName)
				return true;
			Application.s_sLoad = null;
			foreach (GameObject p in GameObject.s_pScene)
			{
				if (!p.m_bKeep)
					Object.Destroy(p);
			}
			Application.loadedLevelName = sName;
			if (!s_pScenes.ContainsKey(sName))
				return false;
			s_pScenes[sName]();
			return true;
		}

		static void Send(string sMessage)
		{
			for (int i = 0; i < GameObject.s_pScene.Count; i++)
			{
				GameObject p = GameObject.s_pScene[i];
				if (!p.live)
					continue;
				foreach (Component c in p.m_pComponents.ToArray())
				{
					if (c is MonoBehaviour b)
						Send(b, sMessage);
				}
			}
		}

		static void Send(MonoBehaviour b, string sMessage)
		{
			if (!b.m_bAwake)
			{
				b.m_bAwake = true;
				Call(b, "Awake");
			}
			if ("Awake" == sMessage)
				return;
			if (!b.m_bStarted)
			{
				b.m_bStarted = true;
				Call(b, "Start");
			}
			if ("Start" != sMessage)
				Call(b, sMessage);
		}

		static void Call(Component c, string sMessage, params object[] pArgs)
		{
			MethodInfo pMethod;
			if (!s_pMethods.TryGetValue((c.GetType(), sMessage), out pMethod))
				s_pMethods[(c.GetType(), sMessage)] = pMethod = c.GetType().GetMethod(sMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (null != pMethod)
				pMethod.Invoke(c, BindingFlags.DoNotWrapExceptions, null, pArgs, null);
		}

		static void Triggers()
		{
			List<SphereCollider> pAll = new List<SphereCollider>();
			foreach (GameObject p in GameObject.s_pScene)
			{
				SphereCollider pCollider = p.GetComponent<SphereCollider>();
				if (p.live && null != pCollider)
					pAll.Add(pCollider);
			}
			for (int i = 0; i < pAll.Count; i++)
			{
				for (int j = i + 1; j < pAll.Count; j++)
				{
					// Any two live sphere colliders that overlap get OnTriggerStay each fixed
					// step, judged from radius and position alone; Unity needs a trigger collider
					// and a rigidbody.
					if ((pAll[i].transform.position - pAll[j].transform.position).magnitude < pAll[i].radius + pAll[j].radius)
					{
						Stay(pAll[i], pAll[j]);
						Stay(pAll[j], pAll[i]);
					}
				}
			}
		}

		static void Stay(Collider pTo, Collider pOther)
		{
			foreach (Component c in pTo.gameObject.m_pComponents)
			{
				if (c is MonoBehaviour)
					Call(c, "OnTriggerStay", pOther);
			}
		}
	}
}
