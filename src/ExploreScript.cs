/*
 * Drives the main heart-viewing screen. Each frame, Update slides the search panel in or out and
 * resizes the camera viewport to the remaining width, then turns mouse taps into pin selections.
 * OnGUI draws the floating label, toolbars and mode-dependent buttons and routes presses to the
 * setters below. A few shared flags hold the state: guiEnabled blocks input while another screen
 * or dialog owns it, menuEnabled blocks view toggles while an info screen is open, and currentMode
 * switches between Explore, a locate-the-label Quiz and MCQ. The locate quiz draws answers without
 * repetition from index pools and moves through its Question, Confirmation and Answer states.
 */
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class ExploreScript : MonoBehaviour{

	public HeartController heartController = null;
	public CameraScript cameraScript = null;
	public InfoScript infoScript = null;
	public SearchScript searchScript = null;
	
	private GUILayer guiLayer = null;
	
	public GUIStyle blackBackground = null;
	
	public Texture toolbarLeft = null;
	public GUIStyle toolbarStyle = null;
	public Texture toolbarRight = null;
	public GUIStyle toolbarBottomStyle = null;
	
	public GUIStyle companyInfoButtonStyle = null;
	public GUIStyle showMenuButtonStyle = null;
	public GUIStyle hideMenuButtonStyle = null;
	public GUIStyle heartInfoStyle = null;

	public GUIStyle labelListButtonStyle = null;
	public GUIStyle showPinsButtonStyle = null;
	public Texture showPinsButtonUp = null;
	public Texture showPinsButtonDown = null;
	
	public GUIStyle exteriorButtonStyle = null;
	public Texture exteriorButtonUp = null;
	public Texture exteriorButtonDown = null;
	
	public GUIStyle interiorButtonStyle = null;
	public Texture interiorButtonUp = null;
	public Texture interiorButtonDown = null;
	
	public GUIStyle bloodFlowButtonStyle = null;
	public Texture bloodFlowButtonUp = null;
	public Texture bloodFlowButtonDown = null;
	
	public GUIStyle heartbeatButtonStyle = null;
	public Texture heartbeatButtonUp = null;
	public Texture heartbeatButtonDown = null;
	
	public GUIStyle centerButtonStyle = null;
	
	public GUIStyle quizButtonStyle = null;
	
	/// <summary>
	/// Toggle states shown by the bottom buttons; the setters keep them in step with the heart
	/// controller and with each button's up or down texture.
	/// </summary>
	private bool pinsVisible = true;
	private bool heartbeatEnabled = true;
	private bool bloodFlowEnabled = true;
	
	/// <summary>
	/// guiEnabled gates all tap handling and every button drawn after GUI.enabled is set;
	/// menuEnabled is cleared while an info screen is open, so view toggles, centering and the quiz
	/// popover ignore presses.
	/// </summary>
	private bool guiEnabled = true;
	private bool menuEnabled = true;
	
	/// <summary>
	/// Currently selected pin's label; its pin texture is switched to green while its label is
	/// shown and back to blue when deselected.
	/// </summary>
	private HeartLabel selectedLabel = null;
	private Vector3 labelPosition = new Vector3();
	public Texture labelLeft = null;
	public Texture labelRight = null;
	public GUIStyle labelStyle = null;
	public Texture labelButtonArrow = null;
	public Texture labelArrow = null;
	
	private string labelText = null;
	/// <summary>
	/// Width in pixels of the floating label's middle button, computed in SetSelectedLabel from the
	/// text size plus 30.
	/// </summary>
	private float labelWidth = 0;
	private bool displayLabel = false;
	
	public Texture bluePinTexture = null;
	public Texture greenPinTexture = null;
	
	/// <summary>
	/// Mouse-down position, compared on release to tell a tap from a drag.
	/// </summary>
	private Vector2 touchStartPosition = new Vector2();
	private bool touchMoved = false;
	
	private float lastShakeTime = 0;	
	
	/// <summary>
	/// startTime is set in Awake; Update waits 0.4 seconds past it before moving the camera to its
	/// start point, and does so only once.
	/// </summary>
	private float startTime = 0;
	private bool cameraMoveAtStartup = true;
	
	public Mode currentMode = Mode.Explore;
	
	private bool popoverVisible = false;
	/// <summary>
	/// Popover bounds in GUI coordinates; only x changes, and OnGUI recomputes it every frame so
	/// the popover sits above the quiz button.
	/// </summary>
	private Rect popoverRect = new Rect(0, 480, 256, 250);
	public GUIStyle popoverButtonStyle = null;
	public Texture popoverTop = null;
	public GUIStyle popoverMiddleStyle = null;
	public Texture popoverBottom = null;
	public GUIStyle popoverDivider = null;
	
	public GUIStyle quizQuestionStyle = null;
	public GUIStyle endQuizButtonStyle = null;
	private QuizState quizState = QuizState.Question;
	private string questionText = null;
	/// <summary>
	/// Count of answered questions and of correct ones; both are floats, so the division in EndQuiz
	/// gives a fractional percentage.
	/// </summary>
	private float questionCount = 0;
	private float score = 0;
	private bool correct = false;
	
	private HeartLabel quizAnswerLabel = null;
	private ViewType quizAnswerView = ViewType.Exterior;
	
	/// <summary>
	/// Pools of indices into the heart controller's exterior and interior label arrays that have
	/// not yet been asked in the current quiz; SelectQuizAnswer removes each index as it is used.
	/// </summary>
	private Array availableExteriorLabels = new Array();
	private Array availableInteriorLabels = new Array();
	
	public Texture quizArrow = null;
	
	public GUIStyle areYouSureStyle = null;
	public GUIStyle yesButtonStyle = null;
	public GUIStyle noButtonStyle = null;
	
	public Texture correctImage = null;
	public Texture incorrectImage = null;
	
	public GUIStyle seeAnswerButtonStyle = null;
	public GUIStyle nextQuestionButtonStyle = null;
	
	/// <summary>
	/// Left edge and width of the 3D viewport to the right of the search panel, recomputed while
	/// the panel slides; buttonPositionX centres a 704-pixel button strip inside it.
	/// </summary>
	public float viewPositionX = 320;
	public float viewWidth = 704;
	private float buttonPositionX = 320;
	public MenuState searchListState = MenuState.Right;
	/// <summary>
	/// The Lerp targets lie 30 pixels past the clamp points of -320 and 0, so the eased motion
	/// reaches the clamp in finite time instead of approaching it forever.
	/// </summary>
	private Vector3 leftDestination = new Vector3(-350, 0, 0);
	private Vector3 rightDestination = new Vector3(30, 0, 0);
	
	public void Awake(){
		guiLayer = (GUILayer)GetComponent(typeof(GUILayer));
		
		SetLabelVisible(false);
		
		// Records the start time used for the delayed camera move and forces Explore mode whatever
		// the serialized value.
		startTime = Time.time;
		
		currentMode = Mode.Explore;
	}
	
	public void Start(){
		// Ensures one object named AppController exists, creating it with an AppController
		// component when the scene lacks one.
		GameObject controller = GameObject.Find("AppController");
		if(controller == null){
			GameObject appController = new GameObject("AppController");
			appController.AddComponent("AppController");
		}
	}
	
	public void Update(){	
		// Runs once: on the first frame more than 0.4 seconds after Awake, the camera starts its
		// move to the start point.
		if(cameraMoveAtStartup && Time.time > startTime + 0.4f){
			cameraMoveAtStartup = false;
			cameraScript.MoveToStartPoint();
		}

		// While sliding, each frame eases the search panel toward its target, clamps it and ends
		// the slide, then derives the viewport. Example with Screen.width 1024: at the Left clamp
		// x = -320, viewPositionX is 0, viewWidth is 1024 and buttonPositionX is 0 + (1024 - 704)
		// / 2 = 160. At the Right clamp x = 0, viewPositionX is 320, viewWidth is 704 and
		// buttonPositionX is 320.
		if(searchListState == MenuState.MovingLeft){
			searchScript.viewPosition = Vector3.Lerp(searchScript.viewPosition, leftDestination, Time.deltaTime * 4);
			if(searchScript.viewPosition.x <= -320){
				searchScript.viewPosition.x = -320;
				searchListState = MenuState.Left;
			}
			viewPositionX = searchScript.viewPosition.x + 320;
			viewWidth = Screen.width - searchScript.viewPosition.x - 320;
			// The camera rect leaves 44 pixels at the top and 44 at the bottom for the toolbars.
			Camera.main.pixelRect = new Rect(viewPositionX, 44, viewWidth, Screen.height - 44 - 44);
			buttonPositionX = viewPositionX + (viewWidth - 704)/2;
			// The info screen is kept aligned with the same viewport.
			infoScript.infoScreenPosition.x = searchScript.viewPosition.x + 320;
			infoScript.infoViewWidth = (int)viewWidth;
		}else if (searchListState == MenuState.MovingRight){
			searchScript.viewPosition = Vector3.Lerp(searchScript.viewPosition, rightDestination, Time.deltaTime * 4);
			if(searchScript.viewPosition.x >= 0){
				searchScript.viewPosition.x = 0;
				searchListState = MenuState.Right;
			}
			viewPositionX = searchScript.viewPosition.x + 320;
			viewWidth = Screen.width - searchScript.viewPosition.x - 320;
			Camera.main.pixelRect = new Rect(viewPositionX, 44, viewWidth, Screen.height - 44 - 44);
			buttonPositionX = viewPositionX + (viewWidth - 704)/2;
			infoScript.infoScreenPosition.x = searchScript.viewPosition.x + 320;
			infoScript.infoViewWidth = (int)viewWidth;
		}
		// While the panel is fully shown, presses over its 320-pixel strip belong to the panel and
		// are not treated as heart taps.
		if(searchListState == MenuState.Right && Input.mousePosition.x < 320) return;
		
		if(guiEnabled){
			if(Input.GetMouseButtonDown(0)){
				touchStartPosition = Input.mousePosition;
				if(Vector2.Distance(Input.mousePosition, touchStartPosition) > 10) touchMoved = true;
				
				if(popoverVisible){
					// Input coordinates have y pointing up, so the popover is tested against a
					// fixed y band of 28 to 278 rather than popoverRect's GUI y; any press outside
					// it closes the popover.
					if(Input.mousePosition.x < popoverRect.x || Input.mousePosition.x > popoverRect.x + popoverRect.width || Input.mousePosition.y < 28 || Input.mousePosition.y > 278){
						popoverVisible = false;
					}
				}
			}else if(Input.GetMouseButtonUp(0)){
				// A release within 30 pixels of the press counts as a tap.
				if(!touchMoved && Vector2.Distance(Input.mousePosition, touchStartPosition) < 30){
					Vector3 touchPosition = Input.mousePosition;
					Vector3 pinScreenPoint = new Vector3();
					
					HeartLabel newSelectedLabel = null;
					float newSelectedLabelDistance = 0;
					// Candidates are visible pins (no collider between this object and the pin)
					// within 15 screen pixels of the tap. Among them, the pin nearest this object
					// in world space wins, so a front pin beats one behind it at the same screen
					// spot.
					for(int i = 0; i < heartController.labels.Length; i ++){
						if(pinsVisible && CheckPinVisible(heartController.labels[i].pin.transform)){		
							pinScreenPoint = Camera.main.WorldToScreenPoint(heartController.labels[i].pin.transform.position);
							
							if(Vector2.Distance(touchPosition , pinScreenPoint) < 15){
								if(newSelectedLabel == null){
									newSelectedLabel = heartController.labels[i];
									newSelectedLabelDistance = Vector3.Distance(transform.position, heartController.labels[i].pin.transform.position);
								}else{
									float distance = Vector3.Distance(transform.position, heartController.labels[i].pin.transform.position);
									if(distance < newSelectedLabelDistance){
										newSelectedLabel = heartController.labels[i];
										newSelectedLabelDistance = distance;
									}
								}
							}
						}
					}
					
					// The previous pin is reset to blue first; tapping the same pin again toggles
					// its label, and tapping another pin shows the new one.
					if(newSelectedLabel != null){
						if(selectedLabel != null){
							selectedLabel.pin.renderer.material.mainTexture = bluePinTexture;
						}
						
						if(newSelectedLabel == selectedLabel){
							SetLabelVisible(!displayLabel);
						}else{
							SetLabelVisible(true);
						}				
						
						SetSelectedLabel(newSelectedLabel);
						
						// Green marks the selected pin only while its label is displayed.
						if(displayLabel){
							selectedLabel.pin.renderer.material.mainTexture = greenPinTexture;
						}
						
						// With an info screen already open, its content follows the new selection.
						if(infoScript.enabled){
							infoScript.DisplayInfoScreen(selectedLabel.name, selectedLabel.text);
						}
					}else{
						// A tap on empty space deselects only when no info screen is open.
						if(!infoScript.enabled){
							print("DESELECT");
							if(selectedLabel != null) selectedLabel.pin.renderer.material.mainTexture = bluePinTexture;
							SetLabelVisible(false);
						}
					}
					
					// In the locate quiz, a shown label means a pin has been picked, so the yes/no
					// prompt appears; hiding the label returns to the question. The Answer state
					// is left alone until the next button is pressed.
					if(currentMode == Mode.Quiz && quizState != QuizState.Answer){
						if(displayLabel) quizState = QuizState.Confirmation;
						else quizState = QuizState.Question;
					}
				}
				
				// Reset on every release so the next press starts fresh.
				touchMoved = false;
			}
		}
	}
	
	public void OnGUI(){
		GUI.depth = 3;
		
		// Changes the shared skin's label padding, so every label drawn with GUI.skin after this
		// has no top or bottom padding.
		GUI.skin.label.padding.top = 0;
		GUI.skin.label.padding.bottom = 0;
		
		// Small black squares at the two top corners, drawn before the toolbar caps that cover the
		// same spots.
		GUI.Label(new Rect(0, 0, 8, 8), string.Empty, blackBackground);
		GUI.Label(new Rect(1016, 0, 8, 8), string.Empty, blackBackground);
		
		//Label
		if(displayLabel && CheckPinVisible(selectedLabel.pin.transform)){
			if(currentMode == Mode.Explore){
				// WorldToScreenPoint measures y up from the bottom while GUI measures from the
				// top, hence the flip. The label sits 65 pixels above the pin, centred on it, with
				// 7-pixel caps on each side of the labelWidth-wide button.
				labelPosition = Camera.main.WorldToScreenPoint(selectedLabel.pin.transform.position);
				labelPosition.y = Screen.height - labelPosition.y;
				
				GUI.Label(new Rect(labelPosition.x - (labelWidth/2) - 7, labelPosition.y - 65, 7, 40), labelLeft);
				GUI.Label(new Rect(labelPosition.x + (labelWidth/2), labelPosition.y - 65, 7, 40), labelRight);
				if(GUI.Button(new Rect(labelPosition.x - (labelWidth/2), labelPosition.y - 65, labelWidth, 40), labelText, labelStyle)){
					print("TAPPED LABEL");
					ShowInfoForLabel(selectedLabel);
	 			}
				
				GUI.Label(new Rect(labelPosition.x + (labelWidth/2) - 27, labelPosition.y - 60, 32, 32), labelButtonArrow);
				GUI.Label(new Rect(labelPosition.x - 10, labelPosition.y - 25, 21, 11), labelArrow);
			}else if(currentMode == Mode.Quiz){
				// In the quiz only an arrow marks the picked pin; no name is drawn.
				labelPosition = Camera.main.WorldToScreenPoint(selectedLabel.pin.transform.position);
				
				labelPosition.y = Screen.height - labelPosition.y;
				
				GUI.Label(new Rect(labelPosition.x - 20, labelPosition.y - 65, 39, 50), quizArrow);
			}
		}
		
		//Toolbar
		GUI.Label(new Rect(0, 0, 8, 64), toolbarLeft);
		// The top toolbar spans 0 to 1024 pixels in fixed coordinates: two 8-pixel caps around a
		// 1008-pixel middle.
		GUI.Label(new Rect(8, 0, 1008, 64), "Pocket Heart", toolbarStyle);
		GUI.Label(new Rect(1016, 0, 8, 64), toolbarRight);
		
		GUI.Label(new Rect(viewPositionX, 724, viewWidth, 64), string.Empty, toolbarBottomStyle);
		

		// Opens the company info screen and disables this GUI and camera control, so only that
		// screen takes input.
		if(GUI.Button(new Rect(-5, 2, 75, 40), string.Empty, companyInfoButtonStyle)){
			SetGUIEnabled(false);
			CompanyInfoScript companyInfo = (CompanyInfoScript)GetComponent("CompanyInfoScript");
			companyInfo.enabled = true;
			cameraScript.userControlEnabled = false;
			cameraScript.userCanInterruptMovement = false;
		}
		
		// The menu button shows a show or hide style depending on the panel's side. It starts a
		// slide only from a resting Left or Right state; presses during a slide change nothing.
		if(searchListState == MenuState.Left || searchListState == MenuState.MovingLeft){
			if(GUI.Button(new Rect(80, 2, 75, 40), string.Empty, showMenuButtonStyle)){
				if(searchListState == MenuState.Left) searchListState = MenuState.MovingRight;
				else if(searchListState == MenuState.Right) searchListState = MenuState.MovingLeft;
			}
		}else{
			if(GUI.Button(new Rect(80, 2, 75, 40), string.Empty, hideMenuButtonStyle)){
				if(searchListState == MenuState.Left) searchListState = MenuState.MovingRight;
				else if(searchListState == MenuState.Right) searchListState = MenuState.MovingLeft;
			}
		}

		// Set after the company info and menu buttons, so those two stay clickable while
		// guiEnabled is false and everything drawn below is disabled.
		GUI.enabled = guiEnabled;
		
		// MCQ mode keeps the explore toolbar.
		if(currentMode == Mode.Explore || currentMode == Mode.MCQ){
			if(GUI.Button(new Rect(Screen.width - 108, 5, 128, 32), string.Empty, heartInfoStyle)){
				AppController.LoadScene(Scene.HeartFacts);
			}
			
			// Buttons sit at fixed offsets from buttonPositionX, so the row stays centred in the
			// viewport as the panel slides.
			if(GUI.Button(new Rect(buttonPositionX + 20, 730, 128, 32), string.Empty, exteriorButtonStyle)){
				// Pressing the view that is already active does nothing.
				if(heartController.heartView != ViewType.Exterior) SetHeartView(ViewType.Exterior);
			}
			
			if(GUI.Button(new Rect(buttonPositionX + 148, 730, 128, 32), string.Empty, interiorButtonStyle)){
				if(heartController.heartView != ViewType.Interior) SetHeartView(ViewType.Interior);
			}

			if(GUI.Button(new Rect(buttonPositionX + 300, 730, 64, 32), string.Empty, showPinsButtonStyle)){
				SetPinsVisible(!pinsVisible);
			}
			
			if(GUI.Button(new Rect(buttonPositionX + 380, 730, 64, 32), string.Empty, bloodFlowButtonStyle)){
				SetBloodFlowEnabled(!bloodFlowEnabled);
			}
			
			if(GUI.Button(new Rect(buttonPositionX + 460, 730, 64, 32), string.Empty, heartbeatButtonStyle)){
				SetHeartbeatEnabled(!heartbeatEnabled);
			}
			
			// Centering and the quiz popover ignore presses while an info screen holds menuEnabled
			// false.
			if(GUI.Button(new Rect(buttonPositionX + 540, 730, 64, 32), string.Empty, centerButtonStyle)){
				if(menuEnabled){
					cameraScript.MoveToStartPoint();
				}
			}
			
			if(GUI.Button(new Rect(buttonPositionX + 620, 730, 64, 32), string.Empty, quizButtonStyle)){
				if(menuEnabled){
					popoverVisible = true;
				}
			}
			
			if(popoverVisible){
				// Popover x is refreshed every frame so it stays aligned with the bottom buttons
				// during a panel slide; the contents below use coordinates relative to the group.
				popoverRect.x = buttonPositionX + 432;
				
				GUI.BeginGroup(popoverRect);
				
				GUI.Label(new Rect(0, 0, 256, 64), popoverTop);
				GUI.Label(new Rect(0, 64, 256, 154), string.Empty, popoverMiddleStyle);
				GUI.Label(new Rect(0, 218, 256, 32), popoverBottom);
				
				GUI.Label(new Rect(20, 62, 216, 8), string.Empty, popoverDivider);
				
				// The first entry starts the locate quiz handled here; the other three hand over
				// to MCQScript with a difficulty.
				if(GUI.Button(new Rect(8, 12, 240, 40), "Locate Labels Quiz", popoverButtonStyle)){
					StartQuiz();
				}
				
				if(GUI.Button(new Rect(8, 80, 240, 40), "Multiple Choice Quiz (Easy)", popoverButtonStyle)){
					StartMCQ(QuizType.MCQEasy);
				}
				
				if(GUI.Button(new Rect(8, 130, 240, 40), "Multiple Choice Quiz (Medium)", popoverButtonStyle)){
					StartMCQ(QuizType.MCQMedium);
				}
				
				if(GUI.Button(new Rect(8, 180, 240, 40), "Multiple Choice Quiz (Difficult)", popoverButtonStyle)){
					StartMCQ(QuizType.MCQDifficult);
				}
				
				GUI.EndGroup();
			}
		}else if(currentMode == Mode.Quiz){
			// Quiz mode replaces the bottom toolbar with the question text, an end button and
			// controls for the current quiz state.
			GUI.Label(new Rect(viewPositionX, 44, viewWidth, 44), questionText, quizQuestionStyle);
			
			if(GUI.Button(new Rect(Screen.width - 110, 50, 128, 32), string.Empty, endQuizButtonStyle)){
				EndQuiz();
			}
			
			// Only in the Question state can the user switch between the exterior and interior
			// views to search for the pin.
			if(quizState == QuizState.Question){
				if(GUI.Button(new Rect(buttonPositionX + 220, 730, 128, 32), string.Empty, exteriorButtonStyle)){
					if(heartController.heartView != ViewType.Exterior) SetHeartView(ViewType.Exterior);
				}
				
				if(GUI.Button(new Rect(buttonPositionX + 348, 730, 128, 32), string.Empty, interiorButtonStyle)){
					if(heartController.heartView != ViewType.Interior) SetHeartView(ViewType.Interior);
				}
			}else if(quizState == QuizState.Confirmation){
				GUI.Label(new Rect(buttonPositionX + 200, Screen.height - 35, 120, 30), "Are you sure?", areYouSureStyle);
				
				if(GUI.Button(new Rect(buttonPositionX + 330, Screen.height - 38, 64, 32), string.Empty, yesButtonStyle)){
					YesButtonPressed();
				}
				
				if(GUI.Button(new Rect(buttonPositionX + 400, Screen.height - 38, 64, 32), string.Empty, noButtonStyle)){
					NoButtonPressed();
				}
			}else if(quizState == QuizState.Answer){
				// Shows the result of the last confirmed answer; See Answer switches to the
				// answer's view if needed and opens its info screen.
				GUI.Label(new Rect(buttonPositionX + 330, Screen.height - 42, 40, 40), (correct) ? correctImage : incorrectImage);
				
				if(GUI.Button(new Rect(buttonPositionX + 200, Screen.height - 35, 107, 28), string.Empty, seeAnswerButtonStyle)){
					if(quizAnswerView != heartController.heartView) SetHeartView(quizAnswerView);
					ShowInfoForLabel(quizAnswerLabel);
				}
				
				if(GUI.Button(new Rect(buttonPositionX + 390, Screen.height - 35, 98, 28), string.Empty, nextQuestionButtonStyle)){
					NextQuestionButtonPressed();
				}
			}
		}
	}
	
	public void SetPinsVisible(bool value){
		// Ignored while menuEnabled is false, so toggles cannot change under an open info screen.
		if(!menuEnabled) return;
		
		pinsVisible = value;
		
		// Activates or deactivates the whole pin hierarchy at once.
		heartController.pins.SetActiveRecursively(pinsVisible);
	
		// The Down texture marks the on state.
		if(pinsVisible){
			showPinsButtonStyle.normal.background =  (Texture2D)showPinsButtonDown;
		}else{
			showPinsButtonStyle.normal.background =  (Texture2D)showPinsButtonUp;
		}
	}
	
	public void SetBloodFlowEnabled(bool value){
		if(!menuEnabled) return;
		
		bloodFlowEnabled = value;
		
		heartController.SetBloodFlowEnabled(bloodFlowEnabled);
		
		if(bloodFlowEnabled){
			bloodFlowButtonStyle.normal.background = (Texture2D)bloodFlowButtonDown;
		}else{
			bloodFlowButtonStyle.normal.background = (Texture2D)bloodFlowButtonUp;
		}
	}
	
	public void SetHeartbeatEnabled(bool value){
		if(!menuEnabled) return;
		
		heartbeatEnabled = value;
		
		heartController.SetAnimationEnabled(heartbeatEnabled);
		
		if(heartbeatEnabled){
			heartbeatButtonStyle.normal.background = (Texture2D)heartbeatButtonDown;
		}else{
			heartbeatButtonStyle.normal.background = (Texture2D)heartbeatButtonUp;
		}
	}
	
	public void SetHeartView(ViewType view){
		if(!menuEnabled) return;
		
		// Switching views hides the floating label and resets the selected pin to blue, while
		// selectedLabel itself stays set.
		heartController.SetHeartView(view);
		
		if(view == ViewType.Exterior){
			exteriorButtonStyle.normal.background = (Texture2D)exteriorButtonDown;
			interiorButtonStyle.normal.background = (Texture2D)interiorButtonUp;
		}else{
			exteriorButtonStyle.normal.background = (Texture2D)exteriorButtonUp;
			interiorButtonStyle.normal.background = (Texture2D)interiorButtonDown;
		}
		
		SetLabelVisible(false);
		
		if(selectedLabel != null){
			selectedLabel.pin.renderer.material.mainTexture = bluePinTexture;// Fake Highlighting
		}
		
		// Reapplies the pins-visible flag to each label's pin.
		foreach(HeartLabel label in heartController.labels){
			label.pin.active = pinsVisible;
		}
	}
	
	public void SetLabelVisible(bool value){
 		print("SET LABEL VISIBLE " + value);
		// Only the flag changes; OnGUI and the tap handler read it each frame.
		displayLabel = value;
	}
	
	public void SetSelectedLabel(HeartLabel label){
		print("SELECTED LABEL " + label.name);
		selectedLabel = label;
		
		labelText = label.name;
		
		// Example: text 120 pixels wide in labelStyle gives labelWidth 150, the width of the
		// label's middle button.
		labelWidth = labelStyle.CalcSize(new GUIContent(labelText)).x;
		labelWidth += 30;
	}
	
	public bool CheckPinVisible(Transform pin){
		// Casts a ray from this object toward the pin, limited to their distance; the pin counts
		// as visible only when nothing is hit.
		Vector3 direction = pin.position - transform.position;
		direction.Normalize();
		float distance = Vector3.Distance(transform.position, pin.position);
		return !Physics.Raycast(transform.position, direction, distance);
	}
	
	public void ShowInfoForLabel(HeartLabel label){
		// Locks the menu until InfoScreenClosed, moves the camera to the label's preset viewpoint
		// and opens its info screen.
		menuEnabled = false;
		cameraScript.MoveToPoint(label.cameraPosition, true);
		infoScript.DisplayInfoScreen(label.name, label.text);
	}
	
	public void SetGUIEnabled(bool value){
		// Passes the flag on to the search panel and camera control. While disabled, heart
		// animation and blood flow stop and the popover closes. Re-enabling restores them from the
		// saved toggle flags rather than turning them on.
		guiEnabled = value;
		
		searchScript.guiEnabled = value;
		cameraScript.userControlEnabled = value;
		
		if(guiEnabled){
			heartController.SetAnimationEnabled(heartbeatEnabled);
			heartController.SetBloodFlowEnabled(bloodFlowEnabled);
		}else{
			popoverVisible = false;
			
			heartController.SetAnimationEnabled(false);
			heartController.SetBloodFlowEnabled(false);
		}
	}
	
	public void SelectLabelFromSearch(HeartLabel newSelectedLabel, ViewType selectedHeartView){
		// A search selection forces pins visible and the label shown, then behaves like
		// ShowInfoForLabel and marks the pin green. SetPinsVisible runs before menuEnabled is
		// cleared here, because it does nothing while the menu is disabled.
		if(selectedLabel != null){
			selectedLabel.pin.renderer.material.mainTexture = bluePinTexture;
		}
		
		SetSelectedLabel(newSelectedLabel);
		
		SetPinsVisible(true);
		SetLabelVisible(true);
		
		menuEnabled = false;
		
		cameraScript.MoveToPoint(selectedLabel.cameraPosition, true);
		infoScript.DisplayInfoScreen(selectedLabel.name, selectedLabel.text);
		
		selectedLabel.pin.renderer.material.mainTexture = greenPinTexture;
	}
	
	public void InfoScreenClosed(){
		// Unlocks the menu, reactivates every pin whatever pinsVisible says, and backs the camera
		// away along the center point's forward axis. Example: a camera 12 units from the center
		// moves to 22; at 20 units or more it goes to 30.
		menuEnabled = true;
		
		foreach(HeartLabel label in heartController.labels){
			label.pin.active = true;
		}
		
		cameraScript.userControlEnabled = true;
		
		float camDist = Vector3.Distance(Camera.main.transform.position, cameraScript.centerPoint.position);
		float moveTo = (camDist < 20)? camDist + 10 : 30;
		
		cameraScript.MoveToPoint(cameraScript.centerPoint.position - cameraScript.centerPoint.forward * moveTo, cameraScript.centerPoint.rotation, true);
	}
	
	public void StartQuiz(){
		// Refills both pools with every index, resets the counts, shows the pins and picks the
		// first answer before switching into Quiz mode.
		popoverVisible = false;
		
		availableExteriorLabels.Clear();
		availableInteriorLabels.Clear();
		
		for(int i = 0; i < heartController.exteriorLabels.Length; i ++){
			availableExteriorLabels.Add(i);
		}
		for(int i = 0; i < heartController.interiorLabels.Length; i ++){
			availableInteriorLabels.Add(i);
		}
		
		questionCount = 0;
		score = 0;
		
		SetPinsVisible(true);
		SetLabelVisible(false);
		
		SelectQuizAnswer();
		
		currentMode = Mode.Quiz;
		quizState = QuizState.Question;
	}
	
	public void SelectQuizAnswer(){
		// When both pools have entries, the view is chosen at random (integer Random.Range returns
		// 0 or 1); otherwise the one non-empty pool is used. At least one pool must be non-empty:
		// StartQuiz refills them and NextQuestionButtonPressed ends the quiz once both are empty.
		if(availableInteriorLabels.length > 0 && availableExteriorLabels.length > 0) quizAnswerView = (ViewType)UnityEngine.Random.Range(0, 2);
		else if(availableInteriorLabels.length > 0) quizAnswerView = ViewType.Interior;
		else quizAnswerView = ViewType.Exterior;
		
		int randomIndex = 0;
		int quizAnswerIndex;
		if(quizAnswerView == ViewType.Exterior){
			randomIndex = UnityEngine.Random.Range(0, availableExteriorLabels.length);
			// Removing the drawn index means no label is asked twice in one quiz. Example: pool
			// [0, 3, 5] with randomIndex 1 asks label 3 and leaves [0, 5].
			quizAnswerIndex = (int)availableExteriorLabels[randomIndex];
			quizAnswerLabel = heartController.exteriorLabels[quizAnswerIndex];		
			availableExteriorLabels.RemoveAt(randomIndex);
		}else{
			randomIndex = UnityEngine.Random.Range(0, availableInteriorLabels.length);
			quizAnswerIndex = (int)availableInteriorLabels[randomIndex];
			quizAnswerLabel = heartController.interiorLabels[quizAnswerIndex];
			availableInteriorLabels.RemoveAt(randomIndex);
		}
		
		// questionCount counts answered questions, so the first question reads Q1.
		questionText = "Q" + (questionCount + 1) + ": Locate the " + quizAnswerLabel.name;
	}
	
	public void YesButtonPressed(){
		// Correctness compares label names, not references.
		if(selectedLabel.name == quizAnswerLabel.name){
			score += 1;
			correct = true;
		}else{
			correct = false;
		}
		questionCount += 1;
		
		quizState = QuizState.Answer;
	}
	
	public void NoButtonPressed(){
		quizState = QuizState.Question;
	}
	
	public void NextQuestionButtonPressed(){
		quizState = QuizState.Question;
		SetLabelVisible(false);
		// Resets the picked pin to blue before moving on; the quiz ends once both pools are
		// exhausted.
		selectedLabel.pin.renderer.material.mainTexture = bluePinTexture;
		
		if(availableExteriorLabels.length == 0 && availableInteriorLabels.length == 0){
			EndQuiz();
		}else{
			SelectQuizAnswer();
		}
	}
	
	public void EndQuiz(){
		SetLabelVisible(false);
		
		// With nothing answered, the quiz simply returns to Explore. Otherwise a score dialog
		// opens and input stays blocked until AlertClosed. Example: 3 answered with 2 correct
		// gives 66.67%.
		if(questionCount == 0){
			currentMode = Mode.Explore;
		}else{
			string alertText = "Questions Answered: " + questionCount + "\nScore: " + score + "\n Percentage: " + ((score / questionCount) * 100).ToString("f2") + "%";
			
			if(availableExteriorLabels.length == 0 && availableInteriorLabels.length == 0){
				alertText = "There are no more questions\n\n" + alertText;
			}
			
			AlertScript.ShowDialog(alertText);
			guiEnabled = false;
			cameraScript.userControlEnabled = false;
		}
	}
	
	public void StartMCQ(QuizType quizType){
		// Blocks this screen's input and hands over to MCQScript; AlertClosed later re-enables the
		// GUI and disables MCQScript.
		SetGUIEnabled(false);
		
		currentMode = Mode.MCQ;
		
		MCQScript mcqScript = (MCQScript)GetComponent("MCQScript");
		mcqScript.StartQuiz(quizType);
	}
	
	public void AlertClosed(){
		// After the dialog, a locate quiz is finished by zeroing questionCount, so EndQuiz returns
		// to Explore without showing another dialog.
		SetGUIEnabled(true);
		if(currentMode == Mode.Quiz){
			questionCount = 0;
			EndQuiz();
		}else if(currentMode == Mode.MCQ){
			MCQScript mcqScript = (MCQScript)GetComponent("MCQScript");
			mcqScript.enabled = false;
		}
		currentMode = Mode.Explore;
	}
	
	public void Main(){}
}
