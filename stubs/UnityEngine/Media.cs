// Stands in for the Unity engine (not the engine's code): sound, animation and drawing with no
// output; each keeps what plays or is drawn, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		public readonly float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		// every clip started, by Play or PlayOneShot (host side)
		public readonly List<AudioClip> played = new List<AudioClip>();
		float playStart;
		bool playing;

		public bool isPlaying {
			get { return playing && clip != null && (loop || Time.time < playStart + clip.length); }
		}

		public void Play() {
			playing = true;
			playStart = Time.time;
			played.Add(clip);
		}

		public void Stop() {
			playing = false;
		}

		public void PlayOneShot(AudioClip oneShot) {
			played.Add(oneShot);
		}
	}

	public class AnimationState {
		public float time;
	}

	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		// the clip last faded to (host side)
		public string playing;

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) {
					states[name] = new AnimationState();
				}
				return states[name];
			}
		}

		public void CrossFade(string animation, float fadeLength) {
			playing = animation;
		}
	}

	public class Animator : Component {
		// the state last played (host side)
		public string playing;

		public void Play(string stateName) {
			playing = stateName;
		}
	}

	public class Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material();
		public Material[] materials = new Material[0];

		// a unit cube at the transform, scaled by it
		public Bounds bounds {
			get { return new Bounds { center = transform.position, size = transform.localScale }; }
		}
	}

	public class LineRenderer : Renderer {
		public bool useWorldSpace;
		internal readonly Vector3[] positions = new Vector3[2];
		internal Color startColor, endColor;
		internal float startWidth, endWidth;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class Texture2D : Object {
		public readonly int width, height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Camera : Component {
		const float FieldOfView = 60;

		public static Camera main {
			get {
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				return tagged ? tagged.GetComponent<Camera>() : null;
			}
		}

		// perspective projection: pixels from the bottom left, z the depth in front of the camera
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = transform.rotation.inverse * (position - transform.position);
			float scale = Screen.height / 2 / (float)Math.Tan(FieldOfView * Mathf.Deg2Rad / 2) / local.z;
			return new Vector3(Screen.width / 2 + local.x * scale, Screen.height / 2 + local.y * scale, local.z);
		}
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other) {
			fontSize = other.fontSize;
			alignment = other.alignment;
		}
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle();
	}

	// what an OnGUI pass draws goes to Host.drawn; a button answers the host's click of that frame
	public static class GUI {
		public static GUISkin skin { get; } = new GUISkin();

		public static bool Button(Rect position, string text) {
			Host.drawn.Add((position, text));
			return Host.click.HasValue && position.Contains(Host.click.Value.x, Host.click.Value.y);
		}

		public static void DrawTexture(Rect position, Texture2D image) {
			Host.drawn.Add((position, image));
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Host.drawn.Add((position, text));
		}
	}
}
