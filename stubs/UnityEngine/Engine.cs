// Stand-in for the Unity engine (UnityEngine): the player loop, levels, time, input, screen,
// physics and resources. Engine is what the host drives: it registers the level builders, loads
// levels and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The build settings' scene list: level n is built by levels[n].</summary>
		public static readonly List<Action> levels = new List<Action>();
		/// <summary>What OnGUI drew in the last frame, in drawing order.</summary>
		public static readonly List<GUIRecord> drawn = new List<GUIRecord>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static bool loading;
		internal static bool clickTaken;
		internal static int levelToLoad = -1;

		public static IEnumerable<GameObject> gameObjects { get { return objects.ToList(); } }

		/// <summary>Forgets every object, the levels, time and input.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroyed.Clear();
			levels.Clear();
			drawn.Clear();
			levelToLoad = -1;
			Time.time = 0;
			Input.mousePosition = Vector3.zero;
			Input.mouseHeld = false;
			Input.keysHeld.Clear();
			Input.EndFrame();
		}

		/// <summary>Takes every object not kept away, builds level n, then wakes what it built.</summary>
		public static void LoadLevel(int level)
		{
			objects.RemoveAll(o => !o.kept);
			loading = true;
			try { levels[level](); }
			finally { loading = false; }
			foreach (GameObject gameObject in objects.ToList())
				if (gameObject.active)
					foreach (Component component in gameObject.components.ToList()) Awaken(component);
		}

		internal static void Awaken(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.awoken) return;
			behaviour.awoken = true;
			Send(behaviour, "Awake");
		}

		static bool Live(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.active && behaviour.gameObject.components.Contains(behaviour)
				&& objects.Contains(behaviour.gameObject);
		}

		/// <summary>One frame: Start where due; on a mouse release, an OnGUI pass that handles it before
		/// Update reads Input, the order that the scripts rely on (a tapped label or Yes button acts
		/// before ExploreScript.Update takes the tap for empty space); Update; then the OnGUI pass that
		/// draws. Destroys and level loads take effect at its end.</summary>
		public static void Frame()
		{
			Time.deltaTime = 1 / 30f;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = objects.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && Live(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			if (Input.GetMouseButtonUp(0)) GUIPass(behaviours, true);
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && Live(behaviour)) Send(behaviour, "Update");
			GUIPass(behaviours, false);
			foreach (Object target in destroyed)
			{
				Component component = target as Component;
				if (component != null) component.gameObject.components.Remove(component);
				else objects.Remove((GameObject)target);
			}
			destroyed.Clear();
			Input.EndFrame();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				LoadLevel(level);
			}
		}

		/// <summary>OnGUI by GUI.depth, lowest first; only a pass for the mouse event lets a button answer it.</summary>
		static void GUIPass(List<MonoBehaviour> behaviours, bool mouseEvent)
		{
			drawn.Clear();
			clickTaken = !mouseEvent;
			foreach (MonoBehaviour behaviour in behaviours.OrderBy(b => b.guiDepth).ToList())
				if (behaviour.started && Live(behaviour))
				{
					GUI.Begin(behaviour.guiDepth);
					Send(behaviour, "OnGUI");
					behaviour.guiDepth = GUI.depth;
				}
		}

		/// <summary>Calls the behaviour's message, public or not, if it has one; an exception is logged and the frame goes on.</summary>
		static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) return;
			try { method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null); }
			catch (Exception e) { Console.Error.WriteLine(e); }
		}
	}

	public static class Application
	{
		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }

		/// <summary>The device's browser: prints the address.</summary>
		public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1 / 30f;
	}

	/// <summary>Set by the host: the mouse (y counted up from the bottom), its left button and the keys held.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static readonly HashSet<string> keysHeld = new HashSet<string>();
		/// <summary>Where the mouse went down last.</summary>
		internal static Vector3 pressPosition;
		static Vector3 previousPosition;
		static bool previousHeld;

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !previousHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && previousHeld; }
		public static bool GetKey(string name) { return keysHeld.Contains(name); }

		/// <summary>Horizontal and Vertical are the mouse movement in this frame.</summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return mousePosition.x - previousPosition.x;
			return axisName == "Vertical" ? mousePosition.y - previousPosition.y : 0;
		}

		internal static void EndFrame()
		{
			if (GetMouseButtonDown(0)) pressPosition = mousePosition;
			previousPosition = mousePosition;
			previousHeld = mouseHeld;
		}
	}

	/// <summary>The stand-in has no colliders, so nothing is ever hit.</summary>
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
	}

	public static class Resources
	{
		/// <summary>From the Resources folder beside the build: path.txt gives a TextAsset, path.png a Texture2D, anything else null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".txt"))
				return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			if (!File.Exists(file + ".png")) return null;
			byte[] png = File.ReadAllBytes(file + ".png");
			return new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
		}

		static int BigEndian(byte[] bytes, int at)
		{
			return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
		}
	}
}
