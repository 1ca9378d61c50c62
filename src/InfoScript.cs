using System;
using UnityEngine;

[System.Serializable]
public class InfoScript : MonoBehaviour
{
	public GUISkin guiSkin;
	public GUIStyle closeButtonStyle;
	public GUIStyle backgroundStyle;
	public GUIStyle toolbarStyle;
	public GUIStyle infoTextStyle;
	public int infoViewWidth;
	int scrollViewHeight = 256;
	Vector2 scrollViewVector = Vector2.zero; // To save saving and loading the scrollbar position each frame, just create a Vector2 value to store it in for repeated use.
	bool displayScrollbar = false; // Should the window display a scrollbar or not?
	string title;
	string text;
	Content content;
	public GUIStyle contentStyle; // Pass in your contentStyle.
	public GUIStyle contentTitle2Style; // Pass in a title style. You could use more titles, but any more than 2 in a single window will probably overflow it.
	MenuState menuState;
	int upPosition, downPosition;

	public Vector3 infoScreenPosition;
	Vector3 upDestination, downDestination;

	void Awake()
	{
		content = new Content();
		infoViewWidth = Screen.width - 320;
		infoScreenPosition = new Vector3(320, 768, 0);
	}

	Vector2 previousMousePosition = new Vector2();
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
			previousMousePosition = Input.mousePosition;

		if (Input.GetMouseButton(0))
		{
			if (Input.mousePosition.y > 44)
				if (Input.mousePosition.x > 320)
				{
					// Dragging moves the content with the finger: the change in mouse y since last
					// frame is added to the scroll offset, so dragging up 30 pixels scrolls down
					// 30.
					scrollViewVector.y += (Input.mousePosition.y - previousMousePosition.y);
					// Clamp to the last full page. With totalHeight 1000 and a 256 high view the
					// offset stops at 744; if content is shorter than the view the clamp to 0
					// after it keeps the offset at 0.
					if (scrollViewVector.y > content.totalHeight - scrollViewHeight) scrollViewVector.y = content.totalHeight - scrollViewHeight;
					if (scrollViewVector.y < 0) scrollViewVector.y = 0;
				}
		}

		// Stored every frame, even without a press, so the next drag delta is measured from the
		// latest position rather than from the press point.
		previousMousePosition = Input.mousePosition;

		if(menuState == MenuState.MovingUp)
		{
			// Lerp with a fraction of the remaining distance eases in and never quite arrives, so
			// the state switches once y passes upPosition, which is 20 pixels short of
			// upDestination.
			infoScreenPosition = Vector3.Lerp(infoScreenPosition, upDestination, Time.deltaTime * 4);

			if(infoScreenPosition.y <= upPosition)
				SetMenuState(MenuState.Up);
		}
		else if(menuState == MenuState.MovingDown)
		{
			infoScreenPosition = Vector3.Lerp(infoScreenPosition, downDestination, Time.deltaTime * 4);

			// Disabling the component also stops OnGUI, which hides the panel once it is off
			// screen.
			if(infoScreenPosition.y >= downPosition)
				enabled = false;
		}
	}

	void OnGUI()
	{
		// Set depth and skin.
		GUI.depth = 1;
		GUI.skin = guiSkin;

		// Create the group which will house all the content. All of this content should appear in a box,
		// so any content we don't want to scroll should also be in here. Make sure you've got your maths right!
		GUI.BeginGroup(new Rect(infoScreenPosition.x, infoScreenPosition.y, infoViewWidth, (350)));

		// Draw the toolbar with the title.
		GUI.Label(new Rect(0, 0, infoViewWidth, 64), title, toolbarStyle);
		// Draw the background box.
		GUI.Label(new Rect(0, 44, infoViewWidth, 256), string.Empty, backgroundStyle);

		// Now we can create the close button which will stick with the window and not scroll away.
		if (GUI.Button (new Rect(6, 6, 64, 32), string.Empty, closeButtonStyle) && menuState == MenuState.Up)
		{
			SetMenuState(MenuState.MovingDown);
			ExploreScript exploreScript = (ExploreScript)GetComponent(typeof(ExploreScript));
			exploreScript.InfoScreenClosed();
		}

		int scrollWidth = infoViewWidth + 10;
		if (displayScrollbar) scrollWidth = infoViewWidth - 3;

		// Now we can scroll the stuff that's coming next.

		GUI.BeginScrollView(new Rect(0, 44, scrollWidth, scrollViewHeight),
		                    scrollViewVector,
		                    new Rect(0, 0, infoViewWidth - 20, content.totalHeight),
		                    false, false); // The last 2 arguments are whether the horisontal and vertical scrollbars should always be shown.
		
		for (int i = 0; i < content.items.length; i++)
		{
			ContentItem item = (ContentItem)content.items[i];

			if (item.type == ContentType.Text)
				GUI.Label (new Rect(10, item.position.y, infoViewWidth - 30, item.height), item.@object as string, contentStyle);
			else if (item.type == ContentType.Image)
				GUI.Label ( new Rect(10, item.position.y, infoViewWidth - 30, item.height), item.@object as Texture, contentStyle);
			else if (item.type == ContentType.Title2)
				GUI.Label (new Rect(10, item.position.y, infoViewWidth - 30, item.height), item.@object as string, contentTitle2Style);
		}


		
		// And finally, stop the drawing and the group.
		GUI.EndScrollView();
		GUI.EndGroup();
	}

	public void DisplayInfoScreen(string newTitle, string newText)
	{
		if(menuState != MenuState.Up)
		{
			upPosition = Screen.height-300;
			downPosition = Screen.height;
			
			upDestination = new Vector3(infoScreenPosition.x, Screen.height-320, 0);
			
			SetMenuState(MenuState.MovingUp);
		}

		title = newTitle;

		content = new Content();
		content.AddDivider(10);

		// Paragraphs are separated by a doubled carriage return; a single one stays inside a
		// paragraph.
		string[] lines = StringUtil.Split(newText, "\r\r");
		// Matches the label width used in OnGUI, infoViewWidth - 30, so the measured heights agree
		// with the drawn ones.
		int width = (Screen.width - 320) - 30; // true container width
		
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].StartsWith("<title2>"))
			{
				// Strips the eight-character "<title2>" prefix.
				string newString = lines[i].Substring(8, lines[i].Length-8);
				
				// Subheaders
				float calcHeight = contentTitle2Style.CalcHeight(new GUIContent(newString), width);
				
				content.name = newString;
				content.AddContent(newString, (int)calcHeight, ContentType.Title2);
				content.AddDivider(5);
			}
			else if(lines[i].StartsWith("1."))
			{
				// Numbered lists keep each single-return line as its own item, with no divider
				// between items.
				string[] chunks = lines[i].Split('\r');
				
				foreach(string chunk in chunks)
				{
					string s = chunk.Trim();
					float calcHeight = contentStyle.CalcHeight(new GUIContent(s), width);
					
					content.AddContent(s, (int)calcHeight, ContentType.Text);
				}
				content.AddDivider(20);
			}
			else
			{
				// Paragraphs
				float calcHeight = contentStyle.CalcHeight(new GUIContent(lines[i]), width);
				
				content.AddContent(lines[i], (int)calcHeight, ContentType.Text);
				content.AddDivider(20);
			}
		}

		// New content always opens scrolled to the top.
		scrollViewVector.y = 0;
		enabled = true;
	}

	public void SetMenuState(MenuState state)
	{
		menuState = state;
		// Entering MovingUp snaps y to the bottom edge so each slide starts off screen, and
		// entering Up snaps to the resting position that Lerp would never reach on its own.
		if(menuState == MenuState.Up)
			infoScreenPosition.y = upPosition;
		else if(menuState == MenuState.MovingUp)
			infoScreenPosition.y = downPosition;
		else if(menuState == MenuState.MovingDown)
			downDestination = new Vector3(infoScreenPosition.x, Screen.height+50, 0);
	}
}
