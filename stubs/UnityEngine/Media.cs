// Stand-in for Unity's assets and renderers: Sprite, AudioClip, AudioSource, SpriteRenderer, TrailRenderer, Material.
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;

		/// <summary>
		/// Only writes a log line in this stub; Unity plays the clip.
		/// </summary>
		public void Play() {
			if (clip) Debug.Log("Play " + clip.name + " at volume " + volume);
		}
	}

	public class Material : Object {
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color) { colors[name] = color; }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class TrailRenderer : Component {
		public Material material;
	}
}
