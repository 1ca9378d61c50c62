/*
 * Parses a text asset into pages of laid-out content and draws them with immediate-mode GUI: a
 * left menu with one cell per page, and a right scroll area showing the selected page. Awake
 * splits the text into pages on '*' and into blocks on double carriage returns. It feeds each
 * block to a Content object as measured items, column-mode switches or dividers. Update turns
 * mouse drags over the right pane into a vertical scroll offset, clamped against the page height
 * recorded by DisplayContent. OnGUI draws the toolbar, the menu and the current page at that
 * offset, and clicking a menu cell calls DisplayContent, which resets the scroll.
 */
using UnityEngine;

[System.Serializable]
public class HeartFactsScript : MonoBehaviour {
	
	public GUISkin guiSkin;
	public GUIStyle backButtonStyle;
	public GUIStyle titleStyle;
	public Texture toolbarLeft;
	public GUIStyle toolbarStyle;
	public Texture toolbarRight;
	public GUIStyle menuBackgroundStyle;
	public GUIStyle whiteBackgroundStyle;
	
	
	/// <summary>
	/// Recomputed in Awake and Update as the screen height minus the 44-pixel toolbar.
	/// </summary>
	private int scrollViewHeight = 436;
	Vector2 scrollViewVector = Vector2.zero;
	private bool displayScrollbar = false;
	
	private Content[] content;
	private Content currentContent;
	private int contentIndex;
	
	public GUIStyle contentStyle;
	public GUIStyle contentTitle1Style;
	public GUIStyle contentTitle2Style;
	public GUIStyle contentFigureStyle;
	
	public TextAsset textFile;
	public GUIStyle topCellStyle;
	public GUIStyle middleCellStyle;
	public GUIStyle bottomCellStyle;
	public GUIStyle topSelectedCellStyle;
	public GUIStyle middleSelectedCellStyle;
	public GUIStyle bottomSelectedCellStyle;
	
	/// <summary>
	/// Set by DisplayContent to the page's totalHeight plus 50; Update limits the scroll offset to
	/// this value minus scrollViewHeight.
	/// </summary>
	private int scrollContentHeight;
	
	public Texture arrowImage;
	public Texture[] icons;
	
	/// <summary>
	/// Text heights are measured against this width, so it must be set before parsing; on a
	/// 1024-pixel-wide screen it is 1024 - 340 = 684.
	/// </summary>
	private int contentWidth = 295;
	
	private Vector2 previousMousePosition = Vector2.zero;

	
	public void Awake() {
		
		scrollViewHeight = Screen.height - 44;
		contentWidth = Screen.width - 340;
		
		// Each '*'-separated segment becomes one menu page in order, and icons needs one entry per
		// page because OnGUI indexes it by page.
		var contentText = textFile.text.Split('*');
		var height = 0;
		content = new Content[contentText.Length];
		for (var i = 0; i < contentText.Length; i++) {
			content[i] = new Content();
			content[i].SetColumnType(ColumnType.Full, contentWidth);
			content[i].AddDivider(10);
			var blocks = StringUtil.Split(contentText[i].Trim(), "\r\r");
			for (var j = 0; j < blocks.Length; j++) {
				if (blocks[j].StartsWith("<left>")) {
					// "<left>300" switches to a left column 300 pixels wide; everything after the
					// 6-character tag must parse as an int.
					var width = blocks[j].Substring(6, blocks[j].Length-6);
					content[i].SetColumnType(ColumnType.Left, int.Parse(width));
				}
				else if (blocks[j].StartsWith("<right>")) {
					// The right column takes the width left over from the preceding left column:
					// with contentWidth 684 and a left width of 300, it gets 384.
					content[i].SetColumnType(ColumnType.Right, contentWidth - content[i].columnWidth);
				}
				else if (blocks[j].StartsWith("<full>")) {
					content[i].SetColumnType(ColumnType.Full, contentWidth);
				}
				else if (blocks[j].StartsWith("<title1>")) {
					// The title is stored as the page name, which is shown in the menu cell and
					// the page header; it is not added as a content item.
					var title = blocks[j].Substring(8, blocks[j].Length-8);
					content[i].name = title;
				}
				else if (blocks[j].StartsWith("<title2>")) {
					var subtitle = blocks[j].Substring(8, blocks[j].Length-8);
					height = (int)contentTitle2Style.CalcHeight(new GUIContent(subtitle), content[i].columnWidth);
					content[i].AddContent(subtitle, height, ContentType.Title2);
					content[i].AddDivider(5);
				}
				else if (blocks[j].StartsWith("<image>")) {
					var imageText = blocks[j].Substring(7, blocks[j].Length-7);
					// The first line names a texture under the Resources path and must load, since
					// its height is read directly; an optional second line becomes a figure
					// caption.
					var lines = imageText.Split('\r');
					var path = "Images/Heart Facts/Big Images/" + lines[0];
					var image = Resources.Load(path) as Texture;
					content[i].AddContent(image, image.height, ContentType.Image);
					
					if (lines.Length == 1)
						content[i].AddDivider(20);
					else {
						content[i].AddDivider(5);
						var caption = lines[1];
						height = (int)contentFigureStyle.CalcHeight(new GUIContent(caption), content[i].columnWidth);
						content[i].AddContent(caption, height, ContentType.Figure);
						content[i].AddDivider(20);
					}
				}
				else if (blocks[j].StartsWith("1.")) {
					// A block starting with "1." is a numbered list: each carriage-return line is
					// trimmed, measured and added separately, with one 20-pixel divider after the
					// whole list.
					var lines = blocks[j].Split('\r');
					for (var k = 0; k < lines.Length; k++) {
						lines[k] = lines[k].Trim();
						height = (int)contentStyle.CalcHeight(new GUIContent(lines[k]), content[i].columnWidth);
						content[i].AddContent(lines[k], height, ContentType.Text);
					}
					content[i].AddDivider(20);
				}
				else {
					// Any other block is one paragraph, measured at the current column width.
					height = (int)contentStyle.CalcHeight(new GUIContent(blocks[j]), content[i].columnWidth);
					content[i].AddContent(blocks[j], height, ContentType.Text);
					content[i].AddDivider(20);
				}
			}
			if (content[i].columnType != ColumnType.Full) {
				content[i].AddColumnHeight();
			}
		}
		// Split always returns at least one piece, so page 0 exists.
		DisplayContent(0);
	}
	
	
	public void Update () {
		
		scrollViewHeight = Screen.height - 44;
		contentWidth = Screen.width - 340;
				
		// Resetting on press keeps the first drag frame from jumping by the distance moved since
		// the last release.
		if (Input.GetMouseButtonDown(0))
			previousMousePosition = Input.mousePosition;
		if (Input.GetMouseButton(0)) {				
			// Input.mousePosition has its origin at the bottom left, and x > 320 limits scrolling
			// to the right pane. Dragging upward raises the offset.
			if (Input.mousePosition.y > 44 && Input.mousePosition.x > 320) {
				scrollViewVector.y += Input.mousePosition.y - previousMousePosition.y;
				if (scrollViewVector.y < 0)
					scrollViewVector.y = 0;
				if (scrollViewVector.y > scrollContentHeight - scrollViewHeight)
					scrollViewVector.y = scrollContentHeight - scrollViewHeight
				;
			}
			// The scrollbar flag turns on when one frame moves more than 5 pixels vertically and
			// turns off on release.
			if (Mathf.Abs(Input.mousePosition.y - previousMousePosition.y) > 5)
				displayScrollbar = true;
		}
		if (Input.GetMouseButtonUp(0))
			displayScrollbar = false;
		// Stored every frame so the next frame's delta covers a single frame.
		previousMousePosition = Input.mousePosition;
	}
	
	
	public void OnGUI() {
		
		// Padding on the shared skin is zeroed so labels fill their fixed rects exactly.
		GUI.skin.label.padding.left = 0;
		GUI.skin.label.padding.right = 0;
		GUI.skin.label.padding.top = 0;
		GUI.skin.label.padding.bottom = 0;

		// The fixed rects span a 1024 by 768 layout: 1016 + 8 = 1024 across, and 44 + 724 = 768
		// down.
		GUI.Label(new Rect(320, 0, 8, 64), toolbarLeft);
		GUI.Label(new Rect(328, 0, 688, 64), "", toolbarStyle);
		GUI.Label(new Rect(1016, 0, 8, 64), toolbarRight);
		GUI.Label(new Rect(0, 0, 8, 64), toolbarLeft);
		GUI.Label(new Rect(8, 0, 303, 64), "", toolbarStyle);
		GUI.Label(new Rect(311, 0, 8, 64), toolbarRight);
		
		GUI.Label(new Rect(0, 44, 319, 724), "", menuBackgroundStyle);
		GUI.Label(new Rect(320, 44, 704, 724), "", whiteBackgroundStyle);
		
		GUI.Label(new Rect(80, 2, 160, 44), "Heart Info", titleStyle);
		if (GUI.Button(new Rect(5, 5, 64, 32), "", backButtonStyle)) {
 			AppController.LoadScene(Scene.Explore);
		}
		
		GUI.BeginGroup(new Rect(10, 44, 320, Screen.height));
		
		for (var i = 0; i < content.Length; i++) {
			GUIStyle cellStyle = null;
			// Unselected pages are buttons, and the selected page is drawn as a label, so it
			// cannot be clicked again. The first and last cells use top and bottom styles; with a
			// single page, i == 0 picks the top style.
			if (i != contentIndex) {
				if (i == 0)
					cellStyle = topCellStyle;
				else if (i == content.Length - 1)
					cellStyle = bottomCellStyle;
				else
					cellStyle = middleCellStyle;
				// Cells are 60 pixels tall starting at 15 inside a group offset by 44, so i = 2
				// sits at 135 in the group, which is 179 on screen.
				if (GUI.Button(new Rect(0, 15 + i*60, 300, 60), content[i].name, cellStyle))
					DisplayContent(i);
			}
			else {
				if (i == 0)
					cellStyle = topSelectedCellStyle;
				else if (i == content.Length - 1)
					cellStyle = bottomSelectedCellStyle;
				else
					cellStyle = middleSelectedCellStyle;
				GUI.Label(new Rect(0, 15 + i*60, 300, 60), content[i].name, cellStyle);
			}
			GUI.Label(new Rect(10, 20+i*60, 50, 50), icons[i]);
			GUI.Label(new Rect(260, 28 + i*60, 32, 32), arrowImage);
		}
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(320, 0, Screen.width-320, Screen.height));
		
		if (contentIndex != -1) {
			GUI.Label(new Rect(0, 2, Screen.width-320, 44), currentContent.name, titleStyle);
			// The offset comes from scrollViewVector, which Update drives from mouse drags.
			GUI.BeginScrollView(new Rect(0, 44, Screen.width-305, Screen.height-44), scrollViewVector, new Rect(0, 0, 50, currentContent.totalHeight+10), false, false);
			GUI.BeginGroup(new Rect(10, 5, Screen.width-320, currentContent.totalHeight));
			for (var i = 0; i < currentContent.items.length; i++) {
				var item = currentContent.items[i] as ContentItem;
				// Each item is drawn at its precomputed position and size, with the style chosen
				// by its type.
				if (item.type == ContentType.Text)
					GUI.Label(new Rect(item.position.x, item.position.y, item.width, item.height), item.@object as string, contentStyle);
				else if (item.type == ContentType.Image)
					GUI.Label(new Rect(item.position.x, item.position.y, item.width, item.height), item.@object as Texture, contentStyle);
				else if (item.type == ContentType.Figure)
					GUI.Label(new Rect(item.position.x, item.position.y, item.width, item.height), item.@object as string, contentFigureStyle);
				else if (item.type == ContentType.Title2)
					GUI.Label(new Rect(item.position.x, item.position.y, item.width, item.height), item.@object as string, contentTitle2Style);
			}
			GUI.EndGroup();
			GUI.EndScrollView();
		}
		GUI.EndGroup();
	}
	
	
	/// <summary>
	/// The index must be within content; the scroll returns to the top and the scroll range is
	/// recomputed for the new page.
	/// </summary>
	public void DisplayContent(int index) {
		contentIndex = index;
		currentContent = content[contentIndex];
		scrollViewVector.y = 0;
		scrollContentHeight = currentContent.totalHeight + 50;
	}
}
