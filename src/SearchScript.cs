/*
 * Draws a scrollable list of heart label buttons in a 320-wide panel and hands a tapped label to
 * exploreScript.SelectLabelFromSearch. SetList picks the exterior or interior labels that match
 * heartController.heartView and resets the scroll. Update refetches that list whenever the view
 * changes and turns vertical mouse drags into the scroll offset. Update also sets
 * ignoreButtonPress after a drag, so the click that OnGUI sees when the drag ends is dropped.
 * Outside Explore mode the rows are drawn dimmed and can't be clicked.
 */
using UnityEngine;

[System.Serializable]
public class SearchScript : MonoBehaviour {
	
	public HeartController heartController;
	public ExploreScript exploreScript;
	
	public GUIStyle blackBackground;
	public GUIStyle background;
	public GUIStyle closeButtonStyle;
	
	public GUIStyle searchCellTopStyle;
	public GUIStyle searchCellMiddleStyle;
	public GUIStyle searchCellBottomStyle;
	
	public GUIStyle exteriorButtonOnStyle;
	public GUIStyle exteriorButtonOffStyle;
	public GUIStyle interiorButtonOnStyle;
	public GUIStyle interiorButtonOffStyle;
	
	public Texture pinImage;
	public Texture arrowImage;
	
	public Texture pinImageTransparent;
	public Texture arrowImageTransparent;
	
	/// <summary>
	/// Matches the 724-pixel group height in OnGUI and is the visible height used to clamp the
	/// scroll.
	/// </summary>
	private int scrollViewHeight = 724;
	private Vector2 searchScrollViewVector = Vector2.zero;
	public Vector3 viewPosition;
	
	/// <summary>
	/// Set once the pointer moves more than 5 pixels in one frame while held, and cleared by the
	/// next click it swallows or by a new press.
	/// </summary>
	private bool ignoreButtonPress = false;
	
	private int scrollContentHeight;
	
	private HeartLabel[] labels;
	
	private ViewType selectedHeartView;
	
	private GUILayer guiLayer;
	public bool guiEnabled = true;
	

	private Vector2 previousMousePosition = new Vector2();
	
	public void Awake () 
	{
		guiLayer = (GUILayer)GetComponent(typeof(GUILayer));
		enabled = true;
	}
	
	public void Start () 
	{
		// Must run before the first OnGUI, which reads labels.Length.
		SetList(heartController.heartView);
	}
	
	public void Update()
	{
		if(heartController.heartView != selectedHeartView)
			SetList(heartController.heartView);
		
		if(guiEnabled)
		{
			if(Input.GetMouseButtonDown(0))
				previousMousePosition = Input.mousePosition;
			
			if(Input.GetMouseButton(0))
			{
				if(Input.mousePosition.y  < Screen.height - 44)
				{
					if(Input.mousePosition.x < 320)
					{
						// Mouse y grows upward, so dragging up raises the offset and moves the
						// content up, as with a touch drag.
						searchScrollViewVector.y += (Input.mousePosition.y - previousMousePosition.y);
						
						// Clamp the drag offset to [0, content height - view height]. With 10
						// labels the content is 470, below the 724 view, so the bound is -254 and
						// the clamp to 0 after it keeps the offset at 0.
						if(searchScrollViewVector.y > (scrollContentHeight - scrollViewHeight))
							searchScrollViewVector.y = (scrollContentHeight - scrollViewHeight);
						
						if(searchScrollViewVector.y < 0)
							searchScrollViewVector.y = 0;
					}
				}
				
				// previousMousePosition is updated every frame, so this is per-frame movement and
				// not the distance from the press.
				if(Mathf.Abs(Input.mousePosition.y - previousMousePosition.y) > 5) 
					ignoreButtonPress = true;
			}
			
			// Runs after the drag check, so the flag is false at the end of the press frame, where
			// the delta is 0.
			if(Input.GetMouseButtonDown(0))
				ignoreButtonPress = false;
			

		}
		
		previousMousePosition = Input.mousePosition;
		
	}
	
	public void OnGUI()
	{
		GUI.depth = 2;
		
		GUI.skin.label.padding.top = 0;
		GUI.skin.label.padding.bottom = 0;
		GUI.skin.label.padding.left = 0;
		GUI.skin.label.padding.right = 0;
		
		// The styles are shared objects, so their alpha must be set back to 1 on every frame in
		// Explore.
		if(exploreScript.currentMode != Mode.Explore)
		{
			SetTextAlpha(searchCellTopStyle, .2f);
			SetTextAlpha(searchCellMiddleStyle, .2f);
			SetTextAlpha(searchCellBottomStyle, .2f);
			
		}
		else
		{
			SetTextAlpha(searchCellTopStyle, 1.0f);
			SetTextAlpha(searchCellMiddleStyle, 1.0f);
			SetTextAlpha(searchCellBottomStyle, 1.0f);
		}
		
        GUI.BeginGroup(new Rect(viewPosition.x,44,320,724));
        GUI.Label(new Rect(312, 0, 8, 724), "", blackBackground);
       	GUI.Label(new Rect(0, 0, 319, 724), "", background);
     		
		GUI.enabled = guiEnabled;

		//Container
		GUI.BeginScrollView(new Rect(0,0,345,scrollViewHeight), searchScrollViewVector, new Rect(0,0,50,scrollContentHeight));
		
		for(int i = 0; i < labels.Length; i ++)
		{
			GUIStyle buttonBackground = null;
			// With a single label the row gets the top style, because i == 0 is checked first.
			if(i == 0)
				buttonBackground = searchCellTopStyle;
			else if(i == labels.Length - 1)
				buttonBackground = searchCellBottomStyle;
			else
				buttonBackground = searchCellMiddleStyle;
			
	 		if(exploreScript.currentMode == Mode.Explore)
			{
				// Rows are 45 high from y = 10, so row 2 sits at y = 100.
				if(GUI.Button(new Rect(10, 10 + (i * 45), 300, 45), labels[i].name, buttonBackground))
				{
					print("BUTTON PRESS " + ignoreButtonPress);
					
					// A release that ends a drag would register as a click, so it is dropped here
					// and the flag is cleared.
					if(!ignoreButtonPress)
						exploreScript.SelectLabelFromSearch(labels[i], selectedHeartView);
					else	
						ignoreButtonPress = false;
				}
				
				GUI.Label(new Rect(14, 18 + (i * 45), 25, 32), pinImage);
		        GUI.Label(new Rect(275,16 + (i * 45), 32,32), arrowImage);
			}
			else
			{
				GUI.Label(new Rect(10, 10 + (i * 45), 300, 45), labels[i].name, buttonBackground);
				
				
				GUI.Label(new Rect(14, 18 + (i * 45), 25, 32), pinImageTransparent);
		        GUI.Label(new Rect(275,16 + (i * 45), 32,32), arrowImageTransparent);
				
			}
			
			

		}
		
		GUI.EndScrollView();
        GUI.EndGroup();
		
	}
	
	/// <summary>
	/// Color is a struct, so the changed copy has to be assigned back to the style.
	/// </summary>
	private static void SetTextAlpha(GUIStyle style, float alpha)
	{
		Color textColor = style.normal.textColor;
		textColor.a = alpha;
		style.normal.textColor = textColor;
	}
	
	public void SetList(ViewType newView)
	{
		selectedHeartView = newView;

		if(selectedHeartView == ViewType.Exterior)
			labels = heartController.exteriorLabels;
		else
			labels = heartController.interiorLabels;
		
		searchScrollViewVector.y = 0;
		
		// Leaves a 10-pixel margin at each end, so 10 labels give 470.
		scrollContentHeight = (labels.Length * 45) + 20;
	}
		
}
