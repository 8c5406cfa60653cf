// Stands in for the Unity engine (not the engine's code): the object model that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Destroy takes effect at once in this stub, removing the object from the scene or the
		/// component from its owner within the call. Unity defers it until after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject g) {
				Host.scene.Remove(g);
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Host.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public static implicit operator bool(Object obj) {
			return !IsNull(obj);
		}

		public static bool operator ==(Object a, Object b) {
			return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		static bool IsNull(Object obj) {
			return ReferenceEquals(obj, null) || obj.destroyed;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>
		/// In this stub only this object's own flag changes. In Unity, its children also become
		/// inactive in the hierarchy.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(required.type.IsInstanceOfType)) {
					AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			// as the engine's serializer: serialized strings, arrays and lists are never null
			foreach (FieldInfo field in Host.SerializedFields(type)) {
				if (field.GetValue(component) != null) {
					continue;
				}
				if (field.FieldType == typeof(string)) {
					field.SetValue(component, string.Empty);
				} else if (field.FieldType.IsArray) {
					field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				} else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
				}
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		/// <summary>
		/// Any tag string is accepted in this stub, and an undefined one just matches nothing.
		/// Unity throws for a tag not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
		}

		/// <summary>
		/// In this stub a message that no behaviour defines is dropped silently. Unity's
		/// SendMessage, with its default options, logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				behaviour.Call(methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>() where T : Component {
			return GetComponent<T>() ?? (transform.parent ? transform.parent.GetComponentInParent<T>() : null);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		public static void print(object message) {
			Debug.Log(message);
		}

		// calls the engine's message of that name, private or not, when the script has it
		internal void Call(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Transform : Component {
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		// a parent is only a link here: positions stay in the world, and local is world
		public Transform parent { get; set; }
		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(target.position - position, worldUp);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
