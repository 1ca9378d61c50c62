// The host: does the Unity player's part. It registers the two scenes with the engine stand-in's
// level list, builds their objects with the inspector values that Unity would deserialize, loads
// level 0, runs frames on typed commands and prints the screen as text. Scene files are not
// written: each scene is the least that its scripts look up.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	const string Usage = "commands: click X Y | drag X1 Y1 X2 Y2 [KEY] | wait N | show | quit (X and Y from the top left)";

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Execute(line, Console.Out);
	}

	/// <summary>Registers the scenes in the order of the Scene enum, their build indexes, and loads level 0.</summary>
	public static void Start()
	{
		Engine.Reset();
		Engine.levels.Add(BuildExplore);
		Engine.levels.Add(BuildHeartFacts);
		Engine.LoadLevel((int)Scene.Explore);
	}

	public static void Execute(string line, TextWriter output)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = words.Skip(1).TakeWhile(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
			.Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		string command = words.Length > 0 ? words[0] : "";
		if (command == "click" && words.Length == 3 && numbers.Length == 2)
			Click(numbers[0], numbers[1]);
		else if (command == "drag" && numbers.Length == 4 && words.Length <= 6)
			Drag(numbers[0], numbers[1], numbers[2], numbers[3], words.Length == 6 ? words[5] : null);
		else if (command == "wait" && words.Length == 2 && numbers.Length == 1)
			Wait((int)numbers[0]);
		else if (command == "show" && words.Length == 1)
			Show(output);
		else
			output.WriteLine(Usage);
	}

	/// <summary>Moves the mouse to (x, y) for a frame, presses there, and releases one frame later.</summary>
	public static void Click(float x, float y)
	{
		MoveTo(x, y);
		Input.mouseHeld = true;
		Engine.Frame();
		Input.mouseHeld = false;
		Engine.Frame();
	}

	/// <summary>Presses at the first point, moves to the second over ten frames with the button (and key) held, releases.</summary>
	public static void Drag(float x1, float y1, float x2, float y2, string key)
	{
		MoveTo(x1, y1);
		if (key != null) Input.keysHeld.Add(key);
		Input.mouseHeld = true;
		Engine.Frame();
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 10, Screen.height - (y1 + (y2 - y1) * i / 10), 0);
			Engine.Frame();
		}
		Input.mouseHeld = false;
		Engine.Frame();
		Input.keysHeld.Clear();
	}

	public static void Wait(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	/// <summary>Moves the mouse to (x, y) and runs a frame.</summary>
	public static void MoveTo(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Engine.Frame();
	}

	/// <summary>The last frame's buttons and visible labels, the active objects with a renderer, what plays, and the camera.</summary>
	public static void Show(TextWriter output)
	{
		foreach (GUIRecord drawn in Engine.drawn.Where(d => d.button || (d.alpha > 0 && (d.text != "" || d.texture != null))))
			output.WriteLine((drawn.button ? "button " : "label ") + drawn.rect
				+ (drawn.text != "" ? " \"" + drawn.text.Replace("\r", "\\n").Replace("\n", "\\n") + "\"" : "")
				+ (drawn.style != null && drawn.style != "" ? " style " + drawn.style : "")
				+ (drawn.texture != null ? " texture " + drawn.texture : "")
				+ (drawn.alpha < 1 ? " alpha " + drawn.alpha.ToString("0.00", CultureInfo.InvariantCulture) : "")
				+ (drawn.enabled ? "" : " disabled"));
		Camera camera = Camera.main;
		foreach (GameObject shown in Engine.gameObjects.Where(o => o.active && o.renderer != null))
		{
			Texture texture = shown.renderer.material.mainTexture;
			output.WriteLine("object " + shown.name + (camera == null ? "" : " at " + ScreenPoint(camera, shown.transform.position))
				+ (texture != null ? " texture " + texture.name : ""));
		}
		foreach (GameObject playing in Engine.gameObjects)
		{
			Animation animation = (Animation)playing.GetComponent(typeof(Animation));
			AudioSource audio = (AudioSource)playing.GetComponent(typeof(AudioSource));
			if (animation != null && animation.isPlaying) output.WriteLine("animation playing on " + playing.name);
			if (audio != null && audio.isPlaying) output.WriteLine("sound playing on " + playing.name + (audio.loop ? ", looped" : ""));
		}
		if (camera != null) output.WriteLine("camera at " + camera.transform.position);
	}

	/// <summary>Where a point is seen, in the coordinates that click takes.</summary>
	public static Vector2 ScreenPoint(Camera camera, Vector3 position)
	{
		Vector3 point = camera.WorldToScreenPoint(position);
		return new Vector2(point.x, Screen.height - point.y);
	}

	static void BuildExplore()
	{
		GameObject mainCamera = Make("Main Camera", null, new Vector3(0, 10, -45));
		mainCamera.transform.LookAt(Vector3.zero);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<GUILayer>();
		ExploreScript explore = mainCamera.AddComponent<ExploreScript>();
		CameraScript cameraScript = mainCamera.AddComponent<CameraScript>();
		InfoScript info = mainCamera.AddComponent<InfoScript>();
		SearchScript search = mainCamera.AddComponent<SearchScript>();
		CompanyInfoScript companyInfo = mainCamera.AddComponent<CompanyInfoScript>();
		MCQScript mcq = mainCamera.AddComponent<MCQScript>();
		info.enabled = false;
		companyInfo.enabled = false;
		mcq.enabled = false;

		cameraScript.centerPoint = Make("Center Point", null, Vector3.zero).transform;
		cameraScript.startPoint = Make("Start Point", null, new Vector3(0, 0, -30)).transform;
		cameraScript.startPoint.LookAt(Vector3.zero);

		GameObject heart = Make("Heart", null, Vector3.zero);
		HeartController heartController = heart.AddComponent<HeartController>();
		heartController.audioSource = heart.AddComponent<AudioSource>();
		heartController.exteriorHeart = Model("Exterior Heart", heart.transform);
		heartController.interiorHeart = Model("Interior Heart", heart.transform);
		heartController.exteriorLabelTextFile = (TextAsset)Resources.Load("Text/ExteriorLabels");
		heartController.interiorLabelTextFile = (TextAsset)Resources.Load("Text/InteriorLabels");
		foreach (MonoBehaviour behaviour in new MonoBehaviour[] { explore, info, search, companyInfo, mcq, heartController })
			Fill(behaviour);

		string[] exteriorNames = Names(heartController, "exteriorLabelNames");
		string[] interiorNames = Names(heartController, "interiorLabelNames");
		heartController.exteriorLabelPins = Parts("Exterior Pins", exteriorNames, 6, explore.bluePinTexture);
		heartController.interiorLabelPins = Parts("Interior Pins", interiorNames, 6, explore.bluePinTexture);
		heartController.exteriorCameraPositions = Parts("Exterior Camera Positions", exteriorNames, 15, null);
		heartController.interiorCameraPositions = Parts("Interior Camera Positions", interiorNames, 15, null);
		heartController.bloodFlowController = BloodFlow();

		explore.heartController = heartController;
		explore.cameraScript = cameraScript;
		explore.infoScript = info;
		explore.searchScript = search;
		cameraScript.exploreScript = explore;
		search.heartController = heartController;
		search.exploreScript = explore;
		mcq.easyQuestionsTextFile = (TextAsset)Resources.Load("Text/MCQEasy");
		mcq.mediumQuestionsTextFile = (TextAsset)Resources.Load("Text/MCQMedium");
		mcq.hardQuestionsTextFile = (TextAsset)Resources.Load("Text/MCQDifficult");
		companyInfo.infoText = (TextAsset)Resources.Load("Text/CompanyInfo");
	}

	static void BuildHeartFacts()
	{
		HeartFactsScript heartFacts = Make("Heart Facts", null, Vector3.zero).AddComponent<HeartFactsScript>();
		heartFacts.textFile = (TextAsset)Resources.Load("Text/HeartFacts");
		heartFacts.icons = (Texture[])Blanks(typeof(Texture), "icons", heartFacts.textFile.text.Split('*').Length);
		Fill(heartFacts);
	}

	static GameObject Make(string name, Transform parent, Vector3 position)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.position = position;
		return made;
	}

	/// <summary>A heart model: a child that beats (an Animation) and is seen (a Renderer).</summary>
	static GameObject Model(string name, Transform parent)
	{
		GameObject model = Make(name, parent, Vector3.zero);
		GameObject mesh = Make(name + " Model", model.transform, Vector3.zero);
		mesh.AddComponent<Animation>();
		mesh.AddComponent<Renderer>();
		return model;
	}

	static string[] Names(HeartController heartController, string field)
	{
		return (string[])typeof(HeartController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(heartController);
	}

	/// <summary>One child a part, spread over a sphere round the heart: pins with the pin texture, or
	/// camera positions standing off their pins and looking at them.</summary>
	static GameObject Parts(string name, string[] parts, float distance, Texture pinTexture)
	{
		GameObject parent = Make(name, null, Vector3.zero);
		for (int i = 0; i < parts.Length; i++)
		{
			float height = 1 - 2 * (i + 0.5f) / parts.Length, radius = (float)Math.Sqrt(1 - height * height), angle = i * 2.4f;
			Vector3 direction = new Vector3(radius * (float)Math.Cos(angle), height, radius * (float)Math.Sin(angle));
			GameObject part = Make(parts[i], parent.transform, direction * distance);
			if (pinTexture != null) part.AddComponent<Renderer>().material.mainTexture = pinTexture;
			else part.transform.LookAt(direction * 6);
		}
		return parent;
	}

	/// <summary>The blood: each of the controller's paths is a moving object under the trail objects,
	/// following the nodes of its own path round the heart.</summary>
	static BloodFlowController BloodFlow()
	{
		BloodFlowController bloodFlow = Make("Blood Flow", null, Vector3.zero).AddComponent<BloodFlowController>();
		bloodFlow.trailObjects = Make("Trail Objects", null, Vector3.zero);
		GameObject paths = Make("Blood Paths", null, Vector3.zero);
		int pathIndex = 0;
		foreach (FieldInfo field in typeof(BloodFlowController).GetFields().Where(f => f.FieldType == typeof(SplineController)))
		{
			GameObject path = Make(field.Name + " Path", paths.transform, Vector3.zero);
			int nodes = field.Name == "blueMain" ? 8 : (field.Name == "redMain" ? 7 : 4);
			for (int j = 0; j < nodes; j++)
			{
				float angle = (pathIndex * 30 + j * 25) * Mathf.Deg2Rad;
				Make("Node " + j, path.transform, new Vector3(3 * (float)Math.Cos(angle), 3 - j, 3 * (float)Math.Sin(angle)));
			}
			GameObject blood = Make(field.Name, bloodFlow.trailObjects.transform, path.transform.GetChild(0).position);
			blood.AddComponent<Renderer>();
			SplineController spline = blood.AddComponent<SplineController>();
			spline.splineRoot = path;
			spline.duration = nodes / 4f;
			field.SetValue(bloodFlow, spline);
			pathIndex++;
		}
		return bloodFlow;
	}

	/// <summary>What Unity deserializes for the fields left empty: a blank GUIStyle, GUISkin or
	/// texture named after its field (missing art is blank), three of them for an array.</summary>
	static void Fill(MonoBehaviour behaviour)
	{
		foreach (FieldInfo field in behaviour.GetType().GetFields())
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (field.GetValue(behaviour) != null || (type != typeof(GUIStyle) && type != typeof(GUISkin) && type != typeof(Texture)))
				continue;
			field.SetValue(behaviour, field.FieldType.IsArray ? Blanks(type, field.Name, 3) : Blank(type, field.Name));
		}
	}

	static object Blank(Type type, string name)
	{
		if (type == typeof(GUIStyle)) return new GUIStyle { name = name };
		if (type == typeof(GUISkin)) return new GUISkin { name = name };
		return new Texture2D(0, 0) { name = name };
	}

	static System.Array Blanks(Type type, string name, int count)
	{
		System.Array blanks = System.Array.CreateInstance(type, count);
		for (int i = 0; i < count; i++) blanks.SetValue(Blank(type, name + "[" + i + "]"), i);
		return blanks;
	}
}
