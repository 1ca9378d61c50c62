/*
 * A three-tab information panel drawn with Unity's immediate-mode GUI over a fixed 1024x768 area.
 * OnGUI draws the shared frame, then the content for the tab index held in menuScreen, then the
 * tab bar. The tab buttons call SetSelectedTab, which changes that index and swaps the tab
 * textures. Close disables this component so OnGUI stops running, and returns input to the
 * ExploreScript on the same GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class CompanyInfoScript : MonoBehaviour
{
	/// <summary>
	/// Index of the visible screen: 0, 1 or 2 picks a switch case in OnGUI. It starts at 0. Any
	/// other value draws only the frame and tab bar.
	/// </summary>
	private int menuScreen;

	public GUIStyle transparentBackground;

	public GUIStyle background;

	public Texture toolbarLeft;

	public GUIStyle toolbarStyle;

	public Texture toolbarRight;

	public Texture toolbarBottomLeft;

	public GUIStyle toolbarBottomStyle;

	public Texture toolbarBottomRight;

	public GUIStyle closeButtonStyle;

	public GUIStyle twitterButtonStyle;

	public Texture twitterLogo;

	public Texture facebookLogo;

	public Texture youtubeLogo;

	public Texture tableCellArrowImage;

	public GUIStyle tableCellBackgroundTop;

	public GUIStyle tableCellBackgroundMiddle;

	public GUIStyle tableCellBackgroundBottom;

	public GUIStyle headerStyle;

	public GUIStyle textStyle;

	public Texture menuBottomLeftCorner;

	public Texture menuBottomRightCorner;

	public TextAsset infoText;

	public Texture tabBarLeft;

	public GUIStyle tabBarStyle;

	public Texture tabBarRight;

	/// <summary>
	/// tabStyles, tabUpImages and tabDownImages are indexed 0 to 2, so each needs at least three
	/// entries.
	/// </summary>
	public GUIStyle[] tabStyles;

	public Texture[] tabUpImages;

	public Texture[] tabDownImages;

	/// <summary>
	/// Unity may call this several times per frame, for layout and repaint events. Each GUI.Button
	/// returns true only on the event that completes a click, so its action runs once per click.
	/// </summary>
	public void OnGUI()
	{
		// This changes the shared GUI.skin, so labels drawn later by other scripts also lose their
		// top and bottom padding.
		GUI.skin.label.padding.top = 0;
		GUI.skin.label.padding.bottom = 0;
		GUI.Label(new Rect(0f, 0f, 1024f, 768f), string.Empty, transparentBackground);
		// The panel is centred: (1024-320)/2 = 352 and (768-480)/2 = 144. All rects below are
		// relative to this group's origin.
		GUI.BeginGroup(new Rect(352f, 144f, 320f, 480f));
		GUI.Label(new Rect(0f, 44f, 320f, 392f), string.Empty, background);
		// Two 8px corner textures plus a 304px strip make up the 320px bottom edge at y 472.
		GUI.Label(new Rect(0f, 472f, 8f, 8f), menuBottomLeftCorner);
		GUI.Label(new Rect(8f, 472f, 304f, 8f), string.Empty, background);
		GUI.Label(new Rect(312f, 472f, 8f, 8f), menuBottomRightCorner);
		switch (menuScreen)
		{
		case 0:
			// Each case redraws the 64px title bar with its own title and a close button at the
			// left.
			GUI.Label(new Rect(0f, 0f, 8f, 64f), toolbarLeft);
			GUI.Label(new Rect(8f, 0f, 304f, 64f), "Information", toolbarStyle);
			GUI.Label(new Rect(312f, 0f, 8f, 64f), toolbarRight);
			if (GUI.Button(new Rect(2f, 6f, 64f, 32f), string.Empty, closeButtonStyle))
			{
				Close();
			}
			GUI.Label(new Rect(15f, 55f, 256f, 200f), "Fernwell Media presents:", headerStyle);
			// The cell background is stacked with no gaps: the 16px top ends at 91 and the 70px
			// middle ends at 161, where the bottom piece starts.
			GUI.Label(new Rect(9f, 75f, 302f, 16f), string.Empty, tableCellBackgroundTop);
			GUI.Label(new Rect(9f, 91f, 302f, 70f), string.Empty, tableCellBackgroundMiddle);
			GUI.Label(new Rect(9f, 161f, 302f, 16f), string.Empty, tableCellBackgroundBottom);
			// infoText must be assigned; its text is read on every GUI call.
			GUI.Label(new Rect(20f, 85f, 200f, 100f), infoText.text, textStyle);
			if (GUI.Button(new Rect(9f, 190f, 302f, 45f), "www.FernwellMedia.example", twitterButtonStyle))
			{
				Application.OpenURL("http://www.fernwellmedia.example");
			}
			if (GUI.Button(new Rect(9f, 250f, 302f, 45f), "Fernwell Media on", twitterButtonStyle))
			{
				Application.OpenURL("http://m.youtube.com/FernwellMedia");
			}
			if (GUI.Button(new Rect(9f, 310f, 302f, 45f), "Fernwell Media on", twitterButtonStyle))
			{
				Application.OpenURL("http://www.twitter.com/FernwellMedia");
			}
			if (GUI.Button(new Rect(9f, 370f, 302f, 45f), "Fernwell Media on", twitterButtonStyle))
			{
				Application.OpenURL("http://www.facebook.com/fernwellmedia");
			}
			// Arrows are drawn after the buttons so they sit on top, each 7px below its button's
			// top edge (197 = 190 + 7).
			GUI.Label(new Rect(275f, 197f, 32f, 32f), tableCellArrowImage);
			GUI.Label(new Rect(275f, 257f, 32f, 32f), tableCellArrowImage);
			GUI.Label(new Rect(275f, 317f, 32f, 32f), tableCellArrowImage);
			GUI.Label(new Rect(275f, 377f, 32f, 32f), tableCellArrowImage);
			// The logos sit to the right of the shared "on" label text, completing each button
			// caption.
			GUI.Label(new Rect(178f, 255f, 64f, 32f), youtubeLogo);
			GUI.Label(new Rect(178f, 324f, 64f, 16f), twitterLogo);
			GUI.Label(new Rect(178f, 375f, 64f, 32f), facebookLogo);
			break;
		case 1:
			GUI.Label(new Rect(0f, 0f, 8f, 64f), toolbarLeft);
			GUI.Label(new Rect(8f, 0f, 304f, 64f), "Feedback", toolbarStyle);
			GUI.Label(new Rect(312f, 0f, 8f, 64f), toolbarRight);
			if (GUI.Button(new Rect(2f, 6f, 64f, 32f), string.Empty, closeButtonStyle))
			{
				Close();
			}
			GUI.Label(new Rect(15f, 55f, 300f, 16f), "Thank you for choosing Pocket Heart!", headerStyle);
			GUI.Label(new Rect(9f, 75f, 302f, 16f), string.Empty, tableCellBackgroundTop);
			// The middle is 140px tall here, so the bottom piece moves to 91 + 140 = 231.
			GUI.Label(new Rect(9f, 91f, 302f, 140f), string.Empty, tableCellBackgroundMiddle);
			GUI.Label(new Rect(9f, 231f, 302f, 16f), string.Empty, tableCellBackgroundBottom);
			GUI.Label(
				new Rect(20f, 85f, 256f, 200f),
				"We are an independent Irish medical media publishing studio, and we welcome all feedback that can help us make this app even better.\n\n"
				+ "If you like what we do, please tell others. If you can think of anything that you'd like to see in our range of Fernwell Media apps, please tell us.",
				textStyle
			);
			if (GUI.Button(new Rect(9f, 265f, 302f, 45f), "Email us a feature request", twitterButtonStyle))
			{
				Application.OpenURL("mailto:feedback@fernwellmedia.example?subject=Pocket%20Heart%20iPad%20Feedback");
			}
			if (GUI.Button(new Rect(9f, 328f, 302f, 45f), "Write a review on the App Store", twitterButtonStyle))
			{
				Application.OpenURL("http://itunes.apple.com/us/app/pocket-heart/id000000000?mt=8");
			}
			GUI.Label(new Rect(275f, 272f, 32f, 32f), tableCellArrowImage);
			GUI.Label(new Rect(275f, 335f, 32f, 32f), tableCellArrowImage);
			break;
		case 2:
			GUI.Label(new Rect(0f, 0f, 8f, 64f), toolbarLeft);
			GUI.Label(new Rect(8f, 0f, 304f, 64f), "Disclaimer", toolbarStyle);
			GUI.Label(new Rect(312f, 0f, 8f, 64f), toolbarRight);
			if (GUI.Button(new Rect(2f, 6f, 64f, 32f), string.Empty, closeButtonStyle))
			{
				Close();
			}
			GUI.Label(new Rect(15f, 55f, 300f, 16f), "Medical Disclaimer:", headerStyle);
			GUI.Label(new Rect(9f, 75f, 302f, 16f), string.Empty, tableCellBackgroundTop);
			// A 220px middle places the bottom piece at 91 + 220 = 311, fitting the longer text.
			GUI.Label(new Rect(9f, 91f, 302f, 220f), string.Empty, tableCellBackgroundMiddle);
			GUI.Label(new Rect(9f, 311f, 302f, 16f), string.Empty, tableCellBackgroundBottom);
			GUI.Label(
				new Rect(20f, 85f, 256f, 300f),
				"The information in this application is designed for educational purposes only. It is not intended to be a substitute for informed medical advice or care.\n\n"
				+ "You should not use this information to diagnose or treat any health problems or illnesses without consulting your family doctor.\n\n"
				+ "Please consult a doctor with any questions or concerns you might have regarding your health.",
				textStyle
			);
			break;
		}
		// The tab bar is drawn after the switch, so it appears on every screen and overlays the
		// lower panel.
		GUI.Label(new Rect(0f, 436f, 8f, 64f), tabBarLeft);
		GUI.Label(new Rect(8f, 436f, 304f, 64f), string.Empty, tabBarStyle);
		GUI.Label(new Rect(312f, 436f, 8f, 64f), tabBarRight);
		// The styles' backgrounds are only swapped by SetSelectedTab, so the inspector's textures
		// decide the first look.
		if (GUI.Button(new Rect(46f, 436f, 64f, 64f), string.Empty, tabStyles[0]))
		{
			SetSelectedTab(MenuScreen.Information);
		}
		if (GUI.Button(new Rect(128f, 436f, 64f, 64f), string.Empty, tabStyles[1]))
		{
			SetSelectedTab(MenuScreen.Feedback);
		}
		if (GUI.Button(new Rect(210f, 436f, 64f, 64f), string.Empty, tabStyles[2]))
		{
			SetSelectedTab(MenuScreen.Disclaimer);
		}
		GUI.EndGroup();
	}

	public void SetSelectedTab(MenuScreen tab)
	{
		// The enum value is stored as an int and used both for the switch in OnGUI and for the
		// texture choice below.
		menuScreen = (int)tab;
		// Tab i shows its down image only when menuScreen equals i, and every other tab shows its
		// up image. An index outside 0 to 2 leaves all three tabs up.
		tabStyles[0].normal.background = (Texture2D)((menuScreen != 0) ? tabUpImages[0] : tabDownImages[0]);
		tabStyles[1].normal.background = (Texture2D)((menuScreen != 1) ? tabUpImages[1] : tabDownImages[1]);
		tabStyles[2].normal.background = (Texture2D)((menuScreen != 2) ? tabUpImages[2] : tabDownImages[2]);
	}

	public void Close()
	{
		// Disabling the component stops OnGUI, which hides the panel.
		enabled = false;
		// Needs an ExploreScript on the same GameObject. If there is none, the result is null and
		// the next line throws.
		ExploreScript exploreScript = (ExploreScript)GetComponent("ExploreScript");
		exploreScript.SetGUIEnabled(true);
		exploreScript.cameraScript.userControlEnabled = true;
		exploreScript.cameraScript.userCanInterruptMovement = true;
	}
}
