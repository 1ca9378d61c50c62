// Stand-in for the Unity engine (UnityEngine): game objects, their components and the assets
// that the scripts hold. Active is each object's own flag, as in Unity 3, so SetActiveRecursively
// is what reaches the children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Takes the object or component away at the end of the frame.</summary>
		public static void Destroy(Object target) { Engine.destroyed.Add(target); }

		/// <summary>Keeps the target's whole object through level loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool isActive = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		/// <summary>Setting it true wakes the components that were added while it was inactive.</summary>
		public bool active
		{
			get { return isActive; }
			set
			{
				isActive = value;
				if (value && !Engine.loading)
					foreach (Component component in components.ToList()) Engine.Awaken(component);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(string className)
		{
			return AddComponent(typeof(Engine).Assembly.GetTypes().First(t => t.Name == className));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (isActive && !Engine.loading) Engine.Awaken(component);
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(string className) { return components.FirstOrDefault(c => c.GetType().Name == className); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		/// <summary>The first active object with the name, or with the "parent/child" path of names.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject candidate in Engine.objects)
			{
				if (!candidate.isActive || candidate.name != names[names.Length - 1]) continue;
				Transform ancestor = candidate.transform;
				int i = names.Length - 2;
				for (; i >= 0; i--)
				{
					ancestor = ancestor.parent;
					if (ancestor == null || ancestor.gameObject.name != names[i]) break;
				}
				if (i < 0) return candidate;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public Component GetComponent(string className) { return gameObject.GetComponent(className); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	/// <summary>Position and rotation are kept in world space; the parent only makes the hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

		public void LookAt(Vector3 worldPosition)
		{
			if ((worldPosition - position).magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int guiDepth;

		/// <summary>
		/// Writes to the console; Unity's print logs through Debug.Log.
		/// </summary>
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain shared field here, whereas Unity's renderer.material gives the renderer its own
		/// copy of the material on first access.
		/// </summary>
		public Material material = new Material();
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// Play and Stop only flip isPlaying; Unity plays the clip and sets isPlaying itself, as a
		/// read-only property.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);

		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main
		{
			// No tag check here: any enabled camera on an active object qualifies, whereas Unity's
			// Camera.main needs the MainCamera tag.
			get { return Engine.objects.Where(o => o.active).SelectMany(o => o.components).OfType<Camera>().FirstOrDefault(c => c.enabled); }
		}

		/// <summary>Perspective projection with a 60 degree vertical field of view into pixelRect; z is the depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			// The field of view is fixed here; Unity reads Camera.fieldOfView, whose default is
			// 60.
			float focal = pixelRect.height / 2 / (float)Math.Tan(30 * Mathf.Deg2Rad);
			return new Vector3(pixelRect.x + pixelRect.width / 2 + local.x / local.z * focal,
				pixelRect.y + pixelRect.height / 2 + local.y / local.z * focal, local.z);
		}
	}

	public class GUILayer : Behaviour { }

	public class GUIText : Behaviour { }

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text;
	}
}
