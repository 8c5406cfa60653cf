// Stands in for the Unity engine's own loop (not Unity API, not the engine's code): what a scene
// loader and the player do for the scripts. Fills serialized fields, steps frames, takes input, sends
// trigger messages, and keeps what was drawn, logged and asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly List<(Rect rect, object content)> drawn = new List<(Rect, object)>();
		public static readonly List<string> log = new List<string>();
		public static string levelAsked;
		public static bool quitAsked;
		internal static (float x, float y)? click;

		const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static IEnumerable<FieldInfo> SerializedFields(Type type) {
			return type.GetFields(InstanceFields).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		// sets serialized fields by name, as the scene loader does
		public static T Fill<T>(T component, params (string field, object value)[] fields) where T : Component {
			foreach ((string field, object value) in fields) {
				FieldInfo info = SerializedFields(component.GetType()).FirstOrDefault(f => f.Name == field);
				if (info == null) {
					throw new ArgumentException(component.GetType().Name + " has no serialized field " + field);
				}
				info.SetValue(component, value);
			}
			return component;
		}

		// a new empty scene, as loading a level gives
		public static void NewScene() {
			scene.Clear();
			drawn.Clear();
			log.Clear();
			Input.axes.Clear();
			Input.held.Clear();
			Input.down.Clear();
			levelAsked = null;
			quitAsked = false;
			click = null;
			Time.time = Time.timeSinceLevelLoad = 0;
		}

		public static void SetAxis(string axis, float value) {
			Input.axes[axis] = value;
		}

		// a key (by its KeyCode name) or a button goes down; it is held until Release
		public static void Press(string key) {
			Input.held.Add(key);
			Input.down.Add(key);
		}

		public static void Release(string key) {
			Input.held.Remove(key);
		}

		// a click at a GUI point for the next frame
		public static void Click(float x, float y) {
			click = (x, y);
		}

		// a trigger message (OnTriggerEnter, OnTriggerStay, OnTriggerExit) sent to both sides
		public static void Trigger(string message, GameObject a, GameObject b) {
			a.SendMessage(message, b.GetComponent<Collider>());
			b.SendMessage(message, a.GetComponent<Collider>());
		}

		public static void Step(float deltaTime = 0.02f) {
			Time.deltaTime = Time.fixedDeltaTime = deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awake)) {
				b.awake = true;
				b.Call("Awake");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
			Each("FixedUpdate");
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
				body.Step();
			}
			Each("Update");
			drawn.Clear();
			Each("OnGUI");
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			Input.down.Clear();
			click = null;
		}

		static MonoBehaviour[] Behaviours() {
			return Object.FindObjectsOfType<MonoBehaviour>();
		}

		static void Each(string message) {
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.gameObject.activeSelf && !b.destroyed) {
					b.Call(message);
				}
			}
		}
	}
}
