using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the player as a user does: starts it, finds what the last frame drew, and clicks it.</summary>
static class App
{
	/// <summary>A new player, run until the camera has flown to the start point.</summary>
	public static void Start()
	{
		Player.Start();
		Player.Wait(200);
	}

	public static T Script<T>() where T : Component
	{
		return Engine.gameObjects.Select(o => (T)o.GetComponent(typeof(T))).FirstOrDefault(c => c != null);
	}

	public static GUIRecord Drawn(string styleOrText)
	{
		return Engine.drawn.FirstOrDefault(d => Shows(d, styleOrText));
	}

	static bool Shows(GUIRecord drawn, string styleOrText)
	{
		return drawn.style == styleOrText || drawn.text == styleOrText || drawn.texture == styleOrText;
	}

	/// <summary>Clicks the middle of the button drawn with this style, text or texture.</summary>
	public static void Press(string styleOrText)
	{
		GUIRecord button = Engine.drawn.First(d => d.button && Shows(d, styleOrText));
		Player.Click(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
		Player.Wait(1);
	}

	public static void Tap(GameObject pin)
	{
		Vector2 point = Player.ScreenPoint(Camera.main, pin.transform.position);
		Player.Click(point.x, point.y);
		Player.Wait(1);
	}

	public static HeartLabel Label(string name)
	{
		HeartController heart = Script<HeartController>();
		return heart.exteriorLabels.Concat(heart.interiorLabels).First(l => l.name == name);
	}
}
