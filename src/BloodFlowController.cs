/*
 * Runs an endless cycle of spline animations in two groups, blue and red, as a state machine in
 * Update. Each state waits for certain splines to finish or reach a point index, then starts the
 * next splines. After each group finishes there is a one-second pause. SetEnabled pauses or
 * resumes the cycle and shows or hides the trail objects.
 */
using UnityEngine;

[System.Serializable]
public class BloodFlowController : MonoBehaviour {
	public bool bloodFlowEnabled = true;

	public GameObject trailObjects;
	
	public SplineController blueEnter1;
	public SplineController blueEnter2;
	public SplineController blueMain;
	public SplineController blueExit;
	
	public SplineController redEnter1;
	public SplineController redEnter2;
	public SplineController redEnter3;
	public SplineController redEnter4;
	public SplineController redMain;
	public SplineController redExit1;
	public SplineController redExit2;
	public SplineController redExit3;
	
	public float redCountdownStartTime;
	public float blueCountdownStartTime;
	
	public BloodFlowState currentState;
	
	public void  Update (){
		// When disabled, the state is frozen where it was. Because the delays compare against
		// Time.time, a delay state can fire on the first frame after re-enabling.
		if (!bloodFlowEnabled)
			return;
		
		switch (currentState) {
			case BloodFlowState.Blue:
				// FollowSpline is called on every Update in which the index is 6, not just once.
				if (blueMain.splineInterp.mCurrentIdx == 6){
					blueExit.FollowSpline();
				}
				if (blueMain.splineInterp.finished && blueExit.splineInterp.finished)
				{
					redCountdownStartTime = Time.time;
					currentState = BloodFlowState.DelayAfterBlue;
				}
				break;
			case BloodFlowState.DelayAfterBlue:
				// The comparison is strict, so the next group starts strictly more than one second
				// after the previous group finished.
				if (Time.time > redCountdownStartTime + 1){
					redEnter1.FollowSpline();
					redEnter2.FollowSpline();
					redEnter3.FollowSpline();
					redEnter4.FollowSpline();
					currentState = BloodFlowState.RedStart;
				}
				break;
			case BloodFlowState.RedStart:
				// Only redEnter1 finishing gates redMain; the other three entry splines are not
				// waited on.
				if (redEnter1.splineInterp.finished){
					redMain.FollowSpline();
					currentState = BloodFlowState.RedMain;
				}
				break;
			case BloodFlowState.RedMain:
				if (redMain.splineInterp.mCurrentIdx == 5){
					redExit1.FollowSpline();
					redExit2.FollowSpline();
					redExit3.FollowSpline();
				}
				if (redMain.splineInterp.finished)
				{
					blueCountdownStartTime = Time.time;
					currentState = BloodFlowState.DelayAfterRed;
				}
				break;
			case BloodFlowState.DelayAfterRed:
				if (Time.time > blueCountdownStartTime + 1){
					blueEnter1.FollowSpline();
					blueEnter2.FollowSpline();
					blueMain.FollowSpline();
					currentState = BloodFlowState.Blue;
				}
				break;
		}
	}
	
	public void  SetEnabled ( bool value){
		// The early return skips re-toggling the trail objects when the value is unchanged.
		if (bloodFlowEnabled == value)
			return;
		bloodFlowEnabled = value;
		trailObjects.SetActiveRecursively(bloodFlowEnabled);
	}
}
