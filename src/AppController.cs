/*
 * Switches scenes behind a black loading overlay and keeps the previous, current and next scene in
 * static fields. LoadScene finds the object named "AppController" and calls StartTransition, which
 * picks the loading text and starts the fade-out. OnGUI raises alpha on each call until it reaches
 * 1. LoadNextScene then shifts the scene fields, loads the level and starts the fade-in.
 * Separately, a full black screen fades away once at startup. DontDestroyOnLoad keeps this
 * instance and its state across level loads.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AppController : MonoBehaviour{
	public static Scene previousScene;
	public static Scene currentScene;
	public static Scene nextScene;
	
	private bool fadeIn = false;
	private bool fadeOut = false;
	private float alpha = 0.0f;
	
	public string loadingText;
	public GUIStyle loadingBackgroundStyle;
	public GUIStyle loadingDialogStyle;
	public GUIStyle loadingTextStyle;
	
	/// <summary>
	/// The startup fade has its own alpha, dropping 0.05 per OnGUI call, so it clears after 20
	/// calls.
	/// </summary>
	bool fadeFromBlackAtStartup = true;
	float blackScreenAlpha = 1;
	
	public void  Awake (){
		loadingBackgroundStyle = new GUIStyle ();
		loadingDialogStyle = new GUIStyle ();
		loadingTextStyle = new GUIStyle ();
	
		loadingBackgroundStyle.normal.background = (Texture2D)Resources.Load("Images/black");
		loadingDialogStyle.normal.background = (Texture2D)Resources.Load("Images/Dialogs/Loading_background");
		loadingTextStyle.normal.textColor = Color.white;
		loadingTextStyle.alignment = TextAnchor.MiddleCenter;
		loadingTextStyle.font = (Font)Resources.Load("Arial Bold (20)");
		loadingTextStyle.wordWrap = true;
	
		DontDestroyOnLoad(this);
	}
	
	public void  OnGUI (){
		// Lower GUI.depth draws on top, so an AlertScript at depth 0 appears above this overlay.
		GUI.depth = 1;
		
		if (fadeIn){
			alpha -= 0.075f;
			if (alpha <= 0)
				fadeIn = false;
		}
		if (fadeOut){
			alpha += 0.075f;
			// LoadNextScene clears fadeOut, so it runs once per transition.
			if (alpha >= 1)
				LoadNextScene();
		}
		
		if (fadeFromBlackAtStartup){
			Color blackColor = GUI.color;
			blackColor.a = blackScreenAlpha;
			GUI.color = blackColor;
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), "", loadingBackgroundStyle);
		
			Color opaqueColor = GUI.color;
			opaqueColor.a = 1;
			GUI.color = opaqueColor;
		
			blackScreenAlpha -= 0.05f;
			if (blackScreenAlpha <= 0)
				fadeFromBlackAtStartup = false;
		}
	
		Color loadingColor = GUI.color;
		loadingColor.a = alpha;
		GUI.color = loadingColor;
		
		GUI.Label (new Rect (0, 0, Screen.width, Screen.height), "", loadingBackgroundStyle);
		GUI.Label (new Rect (Screen.width/2 - 150, 312, 300, 143), "", loadingDialogStyle);
		GUI.Label (new Rect (Screen.width/2 - 140, 345, 280, 50), loadingText, loadingTextStyle);
	}
	
	public void  StartTransition ( Scene newNextScene){
		nextScene = newNextScene;
		if (nextScene == Scene.Explore){
			loadingText = "Loading Heart...";
		}else if (nextScene == Scene.HeartFacts){
			loadingText = "Loading Heart Info...";
		}else{
			loadingText = "Loading...";
		}
		// Starting from 0 makes the overlay appear gradually; at 0.075 per call it reaches full
		// cover after 14 calls.
		alpha = 0;
		fadeOut = true;
	}
	
	public void  LoadNextScene (){
		previousScene = currentScene;
		currentScene = nextScene;
		fadeOut = false;
		fadeIn = true;
		alpha = 1;
		// The Scene enum value is used directly as the build index, so each Scene member must
		// match its level's position in the build.
		Application.LoadLevel((int)currentScene);
	}
	
	public static void  LoadScene ( Scene newNextScene){
		// There must be a GameObject named exactly "AppController" carrying this component.
		AppController appController = (AppController) (GameObject.Find("AppController").GetComponent(typeof(AppController)));
		appController.StartTransition(newNextScene);
	}
}
