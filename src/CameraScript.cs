/*
 * Orbits the camera around the world origin and animates it smoothly to target poses. Update
 * forces the viewport for the first 100 frames. It then reads input only while the mouse is inside
 * a region bounded by ExploreScript values, covering the drag interrupt, the quick-click return to
 * the start point, and rotation or zoom. Finally it advances any MoveToPoint move or LookAtCenter
 * turn. Every MoveToPoint overload ends in the four-argument one. That overload disables user
 * control, which in this file comes back only through a drag interrupt.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CameraScript : MonoBehaviour {
	public ExploreScript exploreScript;
	public Transform centerPoint;
	public Transform startPoint;

	public bool lookAtCenter = false;
	
	public bool movingToPoint = false;
	private Vector3 endPosition;
	private Quaternion endRotation;
	public float distanceToPoint;
	public float angleToPoint;

	public bool userControlEnabled = true;
	public bool userCanInterruptMovement = false;
	
	private float movementMultiplier = 1;
	public float previousClickTime = 0;
	public int clickCounter = 0;
	
	private Vector2 clickPosition = new Vector2();
	private int counter = 0;

	public void  Update (){
		if (counter < 100){
			// The viewport leaves a 320 px strip on the left and 44 px at the top and bottom, and
			// is reapplied for 100 frames.
			Camera.main.pixelRect = new Rect (320, 44, 704, Screen.height-44-44);
			counter += 1;
		}
		
		// The lower bound rises from 44 to 300 while infoScript is enabled, excluding that bottom
		// area from input.
		if (Input.mousePosition.x > exploreScript.viewPositionX && Input.mousePosition.y > (exploreScript.infoScript.enabled ? 300 : 44) && Input.mousePosition.y < Screen.height - 44){
			// Aiming centerPoint at the camera position mirrored through the origin gives the
			// rotation that LookAtCenter slerps toward.
			centerPoint.transform.LookAt(-transform.position);
			
			if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)){
				clickPosition = Input.mousePosition;
			}
			//interrupt movement when user draggs mouse
			if (userCanInterruptMovement){
				if (Input.GetMouseButton(0)){
					// A drag is recognised once the mouse moves more than 5 px from where the
					// button was pressed.
					if (Vector2.Distance(Input.mousePosition, clickPosition) > 5){
						movingToPoint = false;
						LookAtCenter();
						userControlEnabled = true;
						userCanInterruptMovement = false;
					}
				}
			}
			
			if (userControlEnabled)
			if (exploreScript.searchListState == MenuState.Left || Input.mousePosition.x >= 320){
				//handle clicks for fast zoom to out if clicked twice in half a second
				if (Input.GetMouseButtonDown(0)){
					// After a slow click resets clickCounter to 0, the next quick click makes it 1
					// and the third makes it 2, which triggers the move. Each further quick click
					// repeats the move.
					if (Time.time - previousClickTime <= 0.5f){
						clickCounter += 1;
						if (clickCounter >= 2)
							MoveToPoint(startPoint, true);
					}
					else{
						clickCounter = 0;
					}
					previousClickTime = Time.time;
				}
				
				//orbital camera controls
				if (Input.GetMouseButton(0)){
					if (!Input.GetKey("z")){
						// Horizontal input orbits around world up, and vertical input orbits
						// around the camera's left axis, at axis × 5 × deltaTime degrees.
						transform.RotateAround(Vector3.zero, Vector3.up, Input.GetAxis("Horizontal") * 5 *  Time.deltaTime);
						transform.RotateAround(Vector3.zero, -transform.right, Input.GetAxis("Vertical") * 5 *  Time.deltaTime);
					}else{
						float keyboardSpeedAxis = (Input.GetAxis("Horizontal") + Input.GetAxis("Vertical")) / 2;
						float distance = Vector3.Distance(transform.position, Vector3.zero);
						// Distance is checked before moving, so a zoom step can end slightly
						// inside 22 or beyond 44.
						if (keyboardSpeedAxis > 0 && distance > 22) transform.Translate(0, 0, keyboardSpeedAxis * 10 *  Time.deltaTime);
						if (keyboardSpeedAxis < 0 && distance < 44) transform.Translate(0, 0, keyboardSpeedAxis * 10 *  Time.deltaTime);
					}
				}
			}
		}
		
		if (movingToPoint){ //move slowly to certain point
			// A Lerp with t = deltaTime × multiplier covers a fixed fraction of the remaining gap
			// each frame. At 60 fps with multiplier 1, that is about 1.7%, so the motion eases
			// out.
			transform.position = Vector3.Lerp(transform.position, endPosition, Time.deltaTime * movementMultiplier);
			transform.rotation = Quaternion.Slerp(transform.rotation, endRotation, Time.deltaTime * movementMultiplier);
			
			//cancel when very close to target
			distanceToPoint = Vector3.Distance(transform.position, endPosition);
			angleToPoint = Quaternion.Angle(transform.rotation, endRotation);
			// Distance and angle are never negative, so the lower bounds always pass. In effect,
			// the move stops within 0.1 units and 0.1 degrees.
			if (distanceToPoint >= -0.1f && distanceToPoint <= 0.1f && angleToPoint >= -0.1f && angleToPoint <= 0.1f){
				movingToPoint = false;
			}
		}
		if (lookAtCenter){ //make camera look at center
			transform.rotation = Quaternion.Slerp(transform.rotation, centerPoint.rotation, Time.deltaTime * 2);
			float angleToCenter = Quaternion.Angle(transform.rotation, centerPoint.rotation);
			// The turn stops once it is within 1 degree of centerPoint's rotation.
			if (angleToCenter >= -1 && angleToCenter <= 1){
				lookAtCenter = false;
			}
		}
	}
	
	public void  MoveToPoint ( Transform endPointTransform,  bool canInterrupt){
		MoveToPoint(endPointTransform.position, endPointTransform.rotation, 1, canInterrupt);
	}
	
	public void  MoveToPoint ( Transform endPointTransform,  float multiplier,  bool canInterrupt){
		MoveToPoint(endPointTransform.position, endPointTransform.rotation, multiplier, canInterrupt);
	}
	
	public void  MoveToPoint ( Vector3 endPointPosition,  Quaternion endPointRotation,  bool canInterrupt){
		MoveToPoint(endPointPosition, endPointRotation, 1, canInterrupt);
	}
	
	public void  MoveToPoint ( Vector3 endPointPosition,  Quaternion endPointRotation,  float multiplier,  bool canInterrupt){
		movingToPoint = true;
		endPosition = endPointPosition;
		endRotation = endPointRotation;
		movementMultiplier = multiplier;
		// Input stays off until a drag interrupt, which requires canInterrupt.
		userControlEnabled = false;
		userCanInterruptMovement = canInterrupt;
		distanceToPoint = Vector3.Distance(transform.position, endPosition);
		angleToPoint = Quaternion.Angle(transform.rotation, endRotation);
	}
	
	public void LookAtCenter (){
		// Looking at the center cancels any move in progress, so the two animations never run
		// together from this call.
		movingToPoint = false;
		lookAtCenter = true;
	}
	
	public void MoveToStartPoint (){
		MoveToPoint(startPoint, true);
	}
}
