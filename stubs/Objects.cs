// Stand-in for the Unity engine (UnityEngine): objects, components and the scene they live in.
// Only what the scripts in src/ call, plus what a host needs to build a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			if (b is null) return a is null || a.destroyed;
			if (a is null) return b.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.pending_destroys.Add(obj);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.scene.SelectMany(go => new Object[] { go }.Concat(go.components))
				.Where(o => type.IsInstanceOfType(o)).ToArray();
		}

		// Clones a GameObject with its children and components into the scene. Public fields that point
		// into the original point at the clone's part; other fields keep the script's own defaults.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// The original must be a GameObject here. A component passed in fails the cast and
			// throws, while Unity clones the component's whole object and returns the matching
			// component.
			GameObject clone = CloneTree((GameObject)original, null, map);
			foreach (var pair in map) {
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				map[c] = copy.AddComponent((Component)Activator.CreateInstance(c.GetType()));
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(source);
					object mapped;
					if (value != null && map.TryGetValue(value, out mapped)) value = mapped;
					// Arrays and lists are assigned by reference, so a clone shares them with its
					// original; Unity gives the clone its own copy of a serialized array.
					f.SetValue(target, value);
				}
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() { return AddComponent(new T()); }

		internal T AddComponent<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Renderer renderer { get { return components.OfType<Renderer>().FirstOrDefault(); } }
		public Camera camera { get { return components.OfType<Camera>().FirstOrDefault(); } }
		public AudioSource audio { get { return components.OfType<AudioSource>().FirstOrDefault(); } }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = components.Where(c => type.IsInstanceOfType(c)).ToList();
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(go => go.name == name); }

		/// <summary>
		/// An unknown tag gives an empty array in this stub, unlike Unity, which throws when the
		/// tag is not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.Where(go => go.tag == tag).ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// Calls the method on every script of the object, disabled ones too.
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo method = Engine.Method(script.GetType(), methodName);
				if (method == null) continue;
				received = true;
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Engine.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so setting it calls no OnEnable or OnDisable; Unity calls
		/// those when a script is enabled or disabled.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// A null message throws here on ToString, where Unity logs "Null".
		/// </summary>
		public static void print(object message) { Engine.Log(message.ToString()); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();

		Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Transform parent
		{
			get { return parent_transform; }
			set {
				Vector3 world_position = position, world_scale = lossyScale;
				Quaternion world_rotation = rotation;
				if (parent_transform != null) parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null) value.children.Add(this);
				position = world_position;
				rotation = world_rotation;
				localScale = value == null ? world_scale : Vector3.Unscale(world_scale, value.lossyScale);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(string name) { this.name = name; }

		public Material(Material source) : this(source.name)
		{
			mainTextureOffset = source.mainTextureOffset;
			foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
		}

		public void SetColor(string property, Color color) { colors[property] = color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool own_material;

		// As in the engine, the first read gives the renderer its own copy of a shared material.
		public Material material
		{
			get {
				if (!own_material && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
				own_material = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; own_material = true; }
		}
	}

	public class Texture2D : Object
	{
		public byte[] bytes;

		public Texture2D(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1);

		// Perspective projection: x and y are 0..1 across the view, z is the depth in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half_height = (float)Math.Tan(fieldOfView * Math.PI / 360) * p.z;
			float half_width = half_height * Screen.width / Screen.height;
			return new Vector3(0.5f + p.x / half_width / 2, 0.5f + p.y / half_height / 2, p.z);
		}
	}
}
