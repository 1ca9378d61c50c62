/*
 * Each fact drives the player the way a user would: it starts it with Player.Start or App.Start,
 * then clicks, drags and waits, and checks three things: what Engine recorded as drawn, the
 * scripts' fields, and which named objects GameObject.Find can still reach. All of that is static
 * Engine state shared across facts, which is why App.cs turns off test parallelization.
 * GameObject.Find skips inactive objects, so a null result means the object was hidden.
 * Engine.drawn holds what the last frame drew.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, through the player's scenes and input.</summary>
public class JobTests
{
	/// <summary>
	/// The position is looked up again on every read, so it comes from the scene loaded at that
	/// moment. If the object is missing or inactive, the read throws a NullReferenceException.
	/// </summary>
	static Vector3 StartPoint { get { return GameObject.Find("Start Point").transform.position; } }

	[Fact]
	public void StartFadesFromBlackAndFliesTheCameraToTheStartPoint()
	{
		Player.Start();
		Player.Wait(5);
		// Five waits in, the black overlay must be partway through its fade, neither still opaque
		// nor already clear, while the camera is still more than 10 units from the start point.
		Assert.InRange(App.Drawn("black").alpha, 0.01f, 0.99f);
		Assert.True(Vector3.Distance(Camera.main.transform.position, StartPoint) > 10);
		Player.Wait(200);
		// Exactly one AppController must exist after startup, so starting must not leave a
		// duplicate.
		Assert.Single(Engine.gameObjects, o => o.name == "AppController");
		Assert.DoesNotContain(Engine.drawn, d => d.texture == "black" && d.alpha > 0);
		Assert.True(Vector3.Distance(Camera.main.transform.position, StartPoint) < 0.2f);
	}

	[Fact]
	public void DragOrbitsDragWithZZoomsAndThreeClicksFlyBack()
	{
		App.Start();
		Transform camera = Camera.main.transform;
		Vector3 before = camera.position;
		Player.Drag(700, 600, 150, 600, null);
		// The drag must not count as a tap that opens the info screen.
		Assert.False(App.Script<InfoScript>().enabled);
		Assert.True(Vector3.Distance(before, camera.position) > 3);
		// Orbiting keeps the distance from the origin, compared to two decimal places.
		Assert.Equal(before.magnitude, camera.position.magnitude, 2);
		// Dragging 200 pixels to the right with z held zooms in, ending between 20 and 28 units
		// from the origin.
		Player.Drag(700, 600, 900, 600, "z");
		Assert.InRange(camera.position.magnitude, 20, 28);
		Player.Wait(30);
		// The zero-length drag at the same point acts as the third click, after the two plain
		// clicks.
		for (int i = 0; i < 2; i++) Player.Click(1000, 650);
		Player.Drag(1000, 650, 1000, 650, null);
		Player.Wait(200);
		Assert.True(Vector3.Distance(camera.position, StartPoint) < 0.2f);
	}

	[Fact]
	public void TappingAPinShowsItsLabelAndTappingAgainHidesIt()
	{
		App.Start();
		GameObject pin = App.Label("Left Atrium").pin;
		App.Tap(pin);
		Assert.Equal("Left Atrium", App.Drawn("labelStyle").text);
		// The pin's texture name tracks its selection: green while its label shows, blue again
		// once it is hidden.
		Assert.Equal("greenPinTexture", pin.renderer.material.mainTexture.name);
		App.Tap(pin);
		Assert.Null(App.Drawn("labelStyle"));
		Assert.Equal("bluePinTexture", pin.renderer.material.mainTexture.name);
	}

	[Fact]
	public void TheLabelOpensTheInfoScreenAndClosingGivesTheControlsBack()
	{
		App.Start();
		HeartLabel label = App.Label("Left Atrium");
		App.Tap(label.pin);
		App.Press("labelStyle");
		Player.Wait(150);
		// The record whose text is the label's text must be drawn in contentStyle, which means the
		// info screen shows that part.
		Assert.Equal("contentStyle", App.Drawn(label.text).style);
		Assert.True(Vector3.Distance(Camera.main.transform.position, label.cameraPosition.position) < 0.5f);
		App.Press("closeButtonStyle");
		Player.Wait(150);
		Assert.False(App.Script<InfoScript>().enabled);
		// After closing, the camera ends about 25 units from the origin.
		Assert.InRange(Camera.main.transform.position.magnitude, 24.5f, 25.5f);
		App.Press("showPinsButtonStyle");
		// The pins toggle had been on, so this press hides them and Find no longer reaches the
		// pin.
		Assert.Null(GameObject.Find("Exterior Pins/Left Atrium"));
	}

	[Fact]
	public void TheSearchListOpensAPartAndSlidesWithTheMenuButton()
	{
		App.Start();
		App.Press("hideMenuButtonStyle");
		Player.Wait(30);
		// With the menu hidden, the camera gets the full 1024 pixel width; showing the menu moves
		// its left edge to x 320.
		Assert.Equal(0, Camera.main.pixelRect.x);
		Assert.Equal(1024, Camera.main.pixelRect.width);
		Assert.Null(App.Drawn("Right Atrium"));
		App.Press("showMenuButtonStyle");
		Player.Wait(30);
		Assert.Equal(320, Camera.main.pixelRect.x);
		// The search list rows draw their label names, so pressing one by its text opens that
		// part's info.
		App.Press("Right Atrium");
		Player.Wait(30);
		Assert.NotNull(App.Drawn(App.Label("Right Atrium").text));
	}

	[Fact]
	public void TheInteriorButtonSwapsModelsPinsAndTheSearchList()
	{
		App.Start();
		App.Press("interiorButtonStyle");
		Assert.True(GameObject.Find("Interior Heart Model") != null && GameObject.Find("Exterior Heart Model") == null);
		Assert.NotNull(GameObject.Find("Interior Pins/Septum"));
		Assert.Null(GameObject.Find("Exterior Pins/Left Atrium"));
		// Interior view lists 10 search cells, the same count as the labels in InteriorLabels.
		Assert.Equal(10, Engine.drawn.Count(d => d.button && d.style.StartsWith("searchCell")));
	}

	[Fact]
	public void PinsBloodFlowAndHeartbeatButtonsSwitchOffAndOn()
	{
		App.Start();
		AudioSource sound = App.Script<AudioSource>();
		Animation beat = App.Script<Animation>();
		// Every toggle starts on, so the first pass of presses turns all three off and the second
		// pass turns them back on.
		foreach (bool on in new[] { false, true })
		{
			App.Press("showPinsButtonStyle");
			App.Press("bloodFlowButtonStyle");
			App.Press("heartbeatButtonStyle");
			Assert.Equal(on, GameObject.Find("Exterior Pins/Left Atrium") != null);
			Assert.Equal(on, GameObject.Find("Trail Objects/redMain") != null);
			Assert.Equal(on, sound.isPlaying);
			Assert.Equal(on, beat.isPlaying);
		}
	}

	[Fact]
	public void BloodFlowRunsItsCycleAndMovesItsObjects()
	{
		Player.Start();
		BloodFlowController flow = App.Script<BloodFlowController>();
		var states = new System.Collections.Generic.List<BloodFlowState> { flow.currentState };
		bool moved = false;
		for (int i = 0; i < 400; i++)
		{
			Vector3 before = flow.redMain.transform.position;
			Player.Wait(1);
			// Only changes of state are recorded, so the list holds the sequence of states and not
			// one entry per wait.
			if (states.Last() != flow.currentState) states.Add(flow.currentState);
			// Movement counts only while the state is RedMain and the object moved more than 0.01
			// in one wait.
			moved |= flow.currentState == BloodFlowState.RedMain && Vector3.Distance(before, flow.redMain.transform.position) > 0.01f;
		}
		Assert.Equal(new[] { BloodFlowState.Blue, BloodFlowState.DelayAfterBlue, BloodFlowState.RedStart, BloodFlowState.RedMain,
			BloodFlowState.DelayAfterRed, BloodFlowState.Blue, BloodFlowState.DelayAfterBlue }, states.Take(7));
		Assert.True(moved);
	}

	/// <summary>
	/// Throws if no question is drawn.
	/// </summary>
	static string Question() { return Engine.drawn.First(d => d.style == "quizQuestionStyle").text; }

	static void Answer(HeartLabel label)
	{
		HeartController heart = App.Script<HeartController>();
		// If the label is not among heart.labels, its pin belongs to the other view, so the view
		// is switched before the tap.
		if (!heart.labels.Contains(label)) App.Press(heart.heartView == ViewType.Exterior ? "interiorButtonStyle" : "exteriorButtonStyle");
		App.Tap(label.pin);
		App.Press("yesButtonStyle");
	}

	[Fact]
	public void LocateQuizScoresARightAndAWrongAnswer()
	{
		App.Start();
		App.Press("quizButtonStyle");
		App.Press("Locate Labels Quiz");
		// Stripping the "Q1: Locate the " prefix leaves the label name, so this answer is right.
		// The next one deliberately picks a different label, giving 1 out of 2 and 50.00%.
		Answer(App.Label(Question().Substring("Q1: Locate the ".Length)));
		App.Press("nextQuestionButtonStyle");
		string asked = Question().Substring("Q2: Locate the ".Length);
		Answer(App.Script<HeartController>().labels.First(l => l.name != asked));
		App.Press("endQuizButtonStyle");
		Player.Wait(20);
		Assert.Contains(Engine.drawn, d => d.text == "Questions Answered: 2\nScore: 1\n Percentage: 50.00%");
		// The OK button is found by its texture name.
		App.Press("ok_up");
		Player.Wait(20);
		Assert.Equal(Mode.Explore, App.Script<ExploreScript>().currentMode);
		Assert.Null(App.Script<AlertScript>());
	}

	[Fact]
	public void MultipleChoiceQuizEndsWithItsScoreDialog()
	{
		App.Start();
		App.Press("quizButtonStyle");
		App.Press("Multiple Choice Quiz (Medium)");
		Assert.NotNull(App.Drawn("MCQ (Medium)"));
		App.Press("topListButtonStyle");
		App.Press("yesButtonStyle");
		Assert.NotNull(App.Drawn("checkmark"));
		App.Press("endQuizButtonStyle");
		Player.Wait(20);
		// Only the count is checked, because the top answer is not known to be the right one.
		Assert.Contains(Engine.drawn, d => d.text.StartsWith("Questions Answered: 1\nScore: "));
		App.Press("ok_up");
		Assert.False(App.Script<MCQScript>().enabled);
		Assert.Equal(Mode.Explore, App.Script<ExploreScript>().currentMode);
	}

	[Fact]
	public void CompanyInfoTabsLinksAndClose()
	{
		App.Start();
		App.Press("companyInfoButtonStyle");
		Assert.NotNull(App.Drawn("Information"));
		App.Press("tabStyles[1]");
		Assert.NotNull(App.Drawn("Feedback"));
		Assert.Equal("tabDownImages[1]", App.Drawn("tabStyles[1]").texture);
		// Console.Out is swapped so the printed link can be read. The finally block restores it
		// even if Press throws; otherwise later output would keep going to the StringWriter.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { App.Press("Email us a feature request"); }
		finally { Console.SetOut(console); }
		Assert.StartsWith("open URL mailto:", output.ToString());
		App.Press("closeButtonStyle");
		Assert.False(App.Script<CompanyInfoScript>().enabled);
		// Closing must hand the camera back to the user and enable the toolbar buttons again.
		Assert.True(App.Script<CameraScript>().userControlEnabled);
		Assert.True(App.Drawn("heartbeatButtonStyle").enabled);
	}

	[Fact]
	public void HeartInfoLoadsItsSceneShowsASectionAndGoesBack()
	{
		App.Start();
		App.Press("heartInfoStyle");
		Player.Wait(5);
		// Five waits in, the loading text is drawn; fifteen more let the Heart Info scene load, so
		// ExploreScript is gone.
		Assert.NotNull(App.Drawn("Loading Heart Info..."));
		Player.Wait(15);
		Assert.Null(App.Script<ExploreScript>());
		Assert.NotNull(App.Drawn("Heartbeat"));
		App.Press("Blood Flow");
		Assert.NotNull(App.Drawn("1. The right atrium receives blood from the body."));
		App.Press("backButtonStyle");
		Player.Wait(5);
		Assert.NotNull(App.Drawn("Loading Heart..."));
		Player.Wait(15);
		Assert.NotNull(App.Script<ExploreScript>());
		Player.Wait(2);
		// Returning to the heart scene must still leave a single AppController.
		Assert.Single(Engine.gameObjects, o => o.name == "AppController");
	}

	[Fact]
	public void StringUtilWrapsCountsAndSplits()
	{
		// Worked example: "one two " fills the width of 8, so a line break comes before "three".
		// Each word keeps its trailing space.
		Assert.Equal("one two \nthree ", StringUtil.LineWrap("one two three", 8));
		// The carriage return and the outer spaces are dropped, and with a width of 3 each word
		// ends up on a line of its own.
		Assert.Equal("ab \ncd \nef ", StringUtil.Wrap(" ab cd\r ef ", 3));
		// Two newlines give 3 lines, since the empty text after the last one counts as a line.
		Assert.Equal(3, StringUtil.CountLines("a\nb\n"));
		// The empty piece after the trailing separator is kept.
		Assert.Equal(new[] { "a", "b c", "" }, StringUtil.Split("a\r\rb c\r\r", "\r\r"));
		Assert.Equal(new[] { "a", "b" }, StringUtil.Split("a,b", ","));
	}

	[Fact]
	public void GUIButtonChangesItsTextureAndObject()
	{
		GUITexture face = new GameObject("Button").AddComponent<GUITexture>();
		GUIButton button = new GUIButton { button = face, upImage = new Texture2D(1, 1), downImage = new Texture2D(1, 1) };
		button.SetButtonDown();
		Assert.True(button.pressed && face.texture == button.downImage);
		button.SetButtonUp();
		Assert.True(!button.pressed && face.texture == button.upImage);
		button.SetButtonState(ButtonState.Down);
		// SetButtonState changes only the texture and leaves pressed as it was.
		Assert.True(!button.pressed && face.texture == button.downImage);
		button.SetActive(false);
		Assert.False(face.gameObject.active);
	}

	[Fact]
	public void HideHeartHidesTheHeartAndPinsAndStopsAnimationAndBloodFlow()
	{
		App.Start();
		App.Script<HeartController>().HideHeart();
		Assert.Null(GameObject.Find("Exterior Heart Model"));
		Assert.Null(GameObject.Find("Exterior Pins/Left Atrium"));
		Assert.False(App.Script<Animation>().isPlaying || App.Script<AudioSource>().isPlaying);
		Assert.Null(GameObject.Find("Trail Objects/redMain"));
	}
}
