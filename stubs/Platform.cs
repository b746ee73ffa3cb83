// Stand-in for the Unity engine (UnityEngine): the device side (screen, input, application, prefs,
// files, immediate-mode GUI) and the engine's frame loop. There is no window and no renderer: the host
// sets the input and reads back the GUI draws of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, WindowsPlayer, WindowsEditor }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	// Set by the host for each frame, as a device would.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static readonly bool[] mouse_buttons = new bool[3];
		public static readonly HashSet<KeyCode> keys_down = new HashSet<KeyCode>();
		internal static readonly bool[] last_mouse_buttons = new bool[3];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetMouseButton(int button) { return mouse_buttons[button]; }

		public static bool GetMouseButtonDown(int button) { return mouse_buttons[button] && !last_mouse_buttons[button]; }

		public static bool GetKeyDown(KeyCode key) { return keys_down.Contains(key); }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string dataPath = "";
		public static string loadedLevelName = "";
		public static readonly List<string> opened_urls = new List<string>();
		internal static string level_to_load;

		public static void LoadLevel(string name) { level_to_load = name; }

		// Opens nothing: prints and keeps the address.
		public static void OpenURL(string url)
		{
			opened_urls.Add(url);
			Engine.Log("OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) { values[key] = value; }

		public static void DeleteAll() { values.Clear(); }
	}

	// A load runs in the background and is done from the next frame on; until then texture gives
	// an empty image, as the engine does. A coroutine that yields it goes on once it is done.
	public class WWW
	{
		readonly string url;
		readonly int started_frame = Engine.frame_count;

		public WWW(string url) { this.url = url; }

		internal bool isDone { get { return Engine.frame_count > started_frame; } }

		public Texture2D texture
		{
			get {
				if (!isDone) return new Texture2D("");
				string path = url.Substring("file://".Length);
				return new Texture2D(Path.GetFileName(path)) { bytes = File.ReadAllBytes(path) };
			}
		}
	}

	public struct Draw
	{
		public Texture2D texture;
		public Rect rect;
		public Color color;
		public Vector2 scale;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		internal static Vector2 scale = new Vector2(1, 1);

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Engine.draws.Add(new Draw { texture = image, rect = position, color = color, scale = scale });
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { GUI.scale = scale; }
	}

	// The engine's loop, called by the host: one Frame() runs one frame.
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> pending_destroys = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		public static readonly List<string> log = new List<string>();
		public static readonly List<Draw> draws = new List<Draw>();
		static readonly List<(MonoBehaviour, IEnumerator)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static int frame_count;

		public static void Log(string message)
		{
			log.Add(message);
			Console.WriteLine(message);
		}

		// Empties the scene and the device state, as a fresh start of the player.
		public static void Reset()
		{
			scene.Clear();
			pending_destroys.Clear();
			log.Clear();
			draws.Clear();
			coroutines.Clear();
			PlayerPrefs.DeleteAll();
			Input.touches = new Touch[0];
			Input.keys_down.Clear();
			Array.Clear(Input.mouse_buttons);
			Array.Clear(Input.last_mouse_buttons);
			Input.mousePosition = Vector3.zero;
			Application.platform = RuntimePlatform.Android;
			Application.loadedLevelName = "";
			Application.level_to_load = null;
			Application.opened_urls.Clear();
		}

		// A prefab is kept outside the scene: not found, not run, only cloned into it.
		public static GameObject MakePrefab(GameObject obj)
		{
			scene.Remove(obj);
			foreach (Transform child in obj.transform.children) MakePrefab(child.gameObject);
			return obj;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo method;
			if (!methods.TryGetValue((type, name), out method)) {
				method = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				methods[(type, name)] = method;
			}
			return method;
		}

		static object Call(MonoBehaviour script, string name)
		{
			MethodInfo method = Method(script.GetType(), name);
			if (method == null) return null;
			try {
				return method.Invoke(script, null);
			} catch (TargetInvocationException e) {
				Exception inner = e;
				while (inner is TargetInvocationException) inner = inner.InnerException;
				Log(inner.GetType().Name + " in " + script.GetType().Name + "." + name + ": " + inner.Message);
				return null;
			}
		}

		// Runs a coroutine on to its next yield; it stays while it has more to run.
		static void Resume(MonoBehaviour script, IEnumerator routine)
		{
			try {
				if (routine.MoveNext()) coroutines.Add((script, routine));
			} catch (Exception e) {
				Log(e.GetType().Name + " in " + script.GetType().Name + " coroutine: " + e.Message);
			}
		}

		// Start for scripts not yet started (objects made during a frame start in the next), then
		// FixedUpdate and Update on enabled scripts, the coroutines whose WWW is done, OnGUI, then
		// the frame's destroys and level load.
		public static void Frame()
		{
			frame_count++;
			List<MonoBehaviour> scripts = scene.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts) {
				if (!script.started && script.enabled) {
					script.started = true;
					if (Call(script, "Start") is IEnumerator routine) Resume(script, routine);
				}
			}
			foreach (string phase in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour script in scripts) {
					if (script.started && script.enabled) Call(script, phase);
				}
			}
			foreach ((MonoBehaviour script, IEnumerator routine) in coroutines.ToList()) {
				if (!script.destroyed && routine.Current is WWW www && !www.isDone) continue;
				coroutines.Remove((script, routine));
				if (!script.destroyed) Resume(script, routine);
			}
			draws.Clear();
			foreach (MonoBehaviour script in scripts) {
				if (!script.started || !script.enabled) continue;
				GUI.color = Color.white;
				GUI.scale = new Vector2(1, 1);
				Call(script, "OnGUI");
			}
			foreach (Object obj in pending_destroys.ToList()) Remove(obj);
			pending_destroys.Clear();
			if (Application.level_to_load != null) {
				foreach (GameObject obj in scene.ToList()) Remove(obj);
				Application.loadedLevelName = Application.level_to_load;
				Application.level_to_load = null;
				Log("LoadLevel " + Application.loadedLevelName);
			}
			Array.Copy(Input.mouse_buttons, Input.last_mouse_buttons, 3);
			Input.keys_down.Clear();
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component) component.gameObject.components.Remove(component);
			if (!(obj is GameObject go)) return;
			scene.Remove(go);
			go.transform.parent?.children.Remove(go.transform);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
		}
	}
}
