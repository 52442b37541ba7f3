// Stand-in for Unity's Camera (screen = world), AudioSource (the speaker prints what plays) and Animator: plain, only what src/ uses.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>() ?? new GameObject("Main Camera").AddComponent<Camera>(); } }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Speaker(clip);
		}

		public void PlayOneShot(AudioClip clip) { Speaker(clip); }
		public void Stop() { isPlaying = false; }

		void Speaker(AudioClip played)
		{
			if (!(played is null) && isActiveAndEnabled) Console.WriteLine("sound: " + played.name);
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public void Update(float deltaTime) { }
	}
}
