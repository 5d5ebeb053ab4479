// Stands in for Unity's Collider, SphereCollider, Cloth, AudioClip and AudioSource: no physics but trigger overlaps, no cloth simulation, no sound files; a started clip prints its name.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Cloth : Component
	{
		public void ClearTransformMotion()
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			PlayOneShot(clip);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound " + clip.name);
			Engine.m_pPlayed.Add(clip.name);
		}
	}
}
