using UnityEngine;

/// <summary>
/// Collects the children of SplineRoot, in order, as spline nodes and starts this object's
/// SplineInterpolator along them.
/// </summary>
public class SplineController : MonoBehaviour {

	public GameObject SplineRoot;
	public float Duration = 10;
	public eOrientationMode OrientationMode = eOrientationMode.NODE;
	public eWrapMode WrapMode = eWrapMode.ONCE;
	public bool AutoStart = true;

	// Use this for initialization
	void Start ()
	{
		if (!SplineRoot)
			return;

		Transform root = SplineRoot.transform;
		Vector3[] positions = new Vector3[root.childCount];
		Quaternion[] rotations = new Quaternion[root.childCount];
		for (int i = 0; i < root.childCount; i++)
		{
			positions[i] = root.GetChild(i).position;
			rotations[i] = root.GetChild(i).rotation;
		}

		SplineInterpolator interpolator = GetComponent<SplineInterpolator>();
		if (AutoStart && positions.Length > 0 && interpolator)
		{
			// A looping spline closes on itself; a single run keeps its ends.
			eEndPointsMode endPoints = WrapMode == eWrapMode.LOOP ? eEndPointsMode.AUTOCLOSED : eEndPointsMode.AUTO;
			interpolator.SetupSpline(positions, rotations, Duration, endPoints, WrapMode, OrientationMode, null);
			interpolator.StartInterpolation();
		}
	}
}
