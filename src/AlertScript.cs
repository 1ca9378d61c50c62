/*
 * Shows a full-screen "Quiz Finished" alert with a given message, fading it in and out. ShowDialog
 * adds a new instance to the main camera's object and sets its text. Awake loads the textures and
 * fonts from Resources and starts the fade-in. OnGUI steps the fade, tints everything it draws
 * with that alpha, and handles the OK button. A press starts the fade-out and calls AlertClosed on
 * the ExploreScript on the same object. Once alpha reaches 0, the component destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class AlertScript : MonoBehaviour {
	private GUIStyle transparentBackground;
	private GUIStyle alertBackgroundTop;
	private GUIStyle alertBackgroundMiddle;
	private GUIStyle alertBackgroundBottom;
	private GUIStyle okButtonStyle;
	private GUIStyle titleStyle;
	private GUIStyle textStyle;

	private string text;
	
	/// <summary>
	/// The one alpha serves both fades and is written into GUI.color, so the backdrop, dialog
	/// pieces, text and button all fade together.
	/// </summary>
	private float alpha = 0f;
	private bool fadeIn = false;
	private bool fadeOut = false;
	
	public void  Awake (){
		transparentBackground = new GUIStyle ();
		alertBackgroundTop = new GUIStyle ();
		alertBackgroundMiddle = new GUIStyle ();
		alertBackgroundBottom = new GUIStyle ();
		okButtonStyle = new GUIStyle ();
		titleStyle = new GUIStyle ();
		textStyle = new GUIStyle ();
		
		transparentBackground.normal.background = (Texture2D)Resources.Load("Images/transparent");
		alertBackgroundTop.normal.background = (Texture2D)Resources.Load("Images/Dialogs/alert_top");
		alertBackgroundMiddle.normal.background = (Texture2D)Resources.Load("Images/Dialogs/alert_middle");
		alertBackgroundBottom.normal.background = (Texture2D)Resources.Load("Images/Dialogs/alert_bottom");
		okButtonStyle.normal.background = (Texture2D)Resources.Load("Images/Dialogs/ok_up");
		okButtonStyle.active.background = (Texture2D)Resources.Load("Images/Dialogs/ok_down");
		titleStyle.normal.textColor = Color.white;
		titleStyle.alignment = TextAnchor.MiddleCenter;
		titleStyle.font = (Font)Resources.Load("Arial Bold (20)");
		titleStyle.wordWrap = true;
		textStyle.normal.textColor = Color.white;
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.font = (Font)Resources.Load("Arial (16)");
		textStyle.wordWrap = true;
		
		alpha = 0f;
		fadeIn = true;
	}	
	public static void  ShowDialog ( string text){
		// The component is added by string name and the added one gets the text; calling this
		// twice stacks two dialogs.
		AlertScript alertScript = (AlertScript)Camera.main.gameObject.AddComponent("AlertScript");
		alertScript.text = text;
	}
	public void  OnGUI (){
		if (fadeIn){
			// The step is per OnGUI call, not per second, and OnGUI can run several times a frame.
			// From 0 it takes 14 calls to reach 1 (13 × 0.075 = 0.975, then 1.05 is clamped).
			alpha += 0.075f;
			if (alpha >= 1){
				alpha = 1;
				fadeIn = false;
			}
		}
		if (fadeOut){
			alpha -= 0.075f;
			if (alpha <= 0){
				alpha = 0;
				fadeOut = false;
				// Destroy(this) removes only this component, leaving the camera object and its
				// other components in place.
				Destroy(this);
			}
		}
		GUI.depth = 0;
		Color guiColor = GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		// A full-screen label with the transparent texture is drawn under the dialog.
		GUI.Label (new Rect (0, 0, Screen.width, Screen.height), "", transparentBackground);
		// The dialog sits at a fixed 382,256 regardless of screen size, and the rects inside the
		// group are relative to that corner.
		GUI.BeginGroup (new Rect (382, 256, 260, 256));
		GUI.Label (new Rect (2, 0, 256, 32), "", alertBackgroundTop);
		GUI.Label (new Rect (2, 32, 256, 152), "", alertBackgroundMiddle);
		GUI.Label (new Rect (2, 184, 256, 16), "", alertBackgroundBottom);
		GUI.Label (new Rect (0, 10, 260, 20), "Quiz Finished", titleStyle);
		GUI.Label (new Rect (0, 40, 260, 100), text, textStyle);
		// The button rect (y 132 to 196) overlaps the lower part of the middle piece and the
		// bottom piece.
		if (GUI.Button (new Rect (0, 132, 256, 64), "", okButtonStyle)){
			fadeOut = true;
			ExploreScript exploreScript = (ExploreScript)GetComponent("ExploreScript");
			exploreScript.AlertClosed();
		}
		GUI.EndGroup ();
	}
}
