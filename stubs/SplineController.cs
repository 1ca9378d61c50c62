// Stand-in for the spline package that the blood-flow paths use: SplineController moves its own
// object through the nodes of a path, the children in order of the path object that the scene
// sets, over the duration that the scene sets, in straight steps from node to node.
using UnityEngine;

public class SplineInterpolator
{
	/// <summary>The node that the object last passed.</summary>
	public int mCurrentIdx;
	/// <summary>True once the last node is reached, and before the first FollowSpline.</summary>
	public bool finished = true;
}

public class SplineController : MonoBehaviour
{
	public GameObject splineRoot;
	public float duration = 1;
	public SplineInterpolator splineInterp = new SplineInterpolator();
	float elapsed;

	/// <summary>Starts the object at the first node, again if it is already moving.</summary>
	public void FollowSpline()
	{
		elapsed = 0;
		splineInterp.mCurrentIdx = 0;
		splineInterp.finished = false;
		transform.position = Node(0);
	}

	void Update()
	{
		if (splineInterp.finished)
			return;
		elapsed += Time.deltaTime;
		int last = splineRoot.transform.childCount - 1;
		float step = duration / last;
		splineInterp.mCurrentIdx = System.Math.Min((int)(elapsed / step), last);
		splineInterp.finished = splineInterp.mCurrentIdx == last;
		transform.position = splineInterp.finished ? Node(last)
			: Vector3.Lerp(Node(splineInterp.mCurrentIdx), Node(splineInterp.mCurrentIdx + 1), elapsed / step - splineInterp.mCurrentIdx);
	}

	Vector3 Node(int index)
	{
		return splineRoot.transform.GetChild(index).position;
	}
}
