// Stands in for Unity's Object, GameObject, Component, MonoBehaviour and Transform: the scene's objects, prefab copies, destruction and Unity's null check.
#pragma warning disable 660, 661
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_bDestroyed;

		/// <summary>
		/// Copies every instance field, private ones too, and points references to the original or
		/// its components at the copy; Unity copies only serialized fields. The copy keeps no
		/// rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject pOriginal = (GameObject)original;
			GameObject pCopy = new GameObject(pOriginal.name + "(Clone)");
			pCopy.tag = pOriginal.tag;
			Dictionary<object, object> pMap = new Dictionary<object, object>();
			pMap[pOriginal] = pCopy;
			foreach (Component c in pOriginal.m_pComponents)
			{
				pMap[c] = c is Transform ? pCopy.transform : pCopy.AddComponent(c.GetType());
			}
			foreach (Component c in pOriginal.m_pComponents)
			{
				for (Type t = c.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						f.SetValue(pMap[c], v != null && pMap.ContainsKey(v) ? pMap[v] : v);
					}
				}
			}
			pCopy.transform.position = position;
			return pCopy;
		}

		/// <summary>
		/// Marks the object destroyed at once, so == null is true right away; in Unity it compares
		/// equal to null only after the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.m_bDestroyed = true;
			if (obj is GameObject p)
			{
				foreach (Component c in p.m_pComponents)
				{
					c.m_bDestroyed = true;
				}
			}
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.s_pTimed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Only a GameObject is accepted here, and a component makes the cast throw; Unity keeps a
		/// component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).m_bKeep = true;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool bNoA = (object)a == null || a.m_bDestroyed;
			bool bNoB = (object)b == null || b.m_bDestroyed;
			return bNoA || bNoB ? bNoA == bNoB : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_pScene = new List<GameObject>();
		internal List<Component> m_pComponents = new List<Component>();
		internal bool m_bKeep;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool active { get; private set; } = true;
		internal bool live { get { return active && !m_bDestroyed; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			s_pScene.Add(this);
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			m_pComponents.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_pComponents)
			{
				if (c is T t)
					return t;
			}
			return default(T);
		}

		// the stand-in keeps no child objects: these are the object's own components
		public T[] GetComponentsInChildren<T>()
		{
			List<T> pFound = new List<T>();
			foreach (Component c in m_pComponents)
			{
				if (c is T t)
					pFound.Add(t);
			}
			return pFound.ToArray();
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject p in s_pScene)
			{
				if (p.live && p.name == name)
					return p;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_bAwake;
		internal bool m_bStarted;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		public Vector3 forward = new Vector3(0, 0, 1);

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}

		public void LookAt(Vector3 worldPosition)
		{
			forward = (worldPosition - position).normalized;
		}
	}
}
