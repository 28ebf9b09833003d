// Stand-in for Unity's plain components and assets (renderers, animation, sound, particles, lights, GUI): they keep what they are told.
using System.Collections.Generic;

namespace UnityEngine {

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}
	}

	public class Animation : Behaviour {
		public bool isPlaying { get; private set; }

		// Plays the default clip; nothing here ends it.
		public bool Play() {
			return isPlaying = true;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		// The clip of the last PlayOneShot.
		public AudioClip lastOneShot { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			lastOneShot = clip;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}

	public class Light : Behaviour {
	}

	public class Texture : Object {
	}

	public class GUITexture : Behaviour {
		public Texture texture;
	}

	public class GUIText : Behaviour {
		public string text;
	}
}
