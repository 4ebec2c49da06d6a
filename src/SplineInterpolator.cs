using UnityEngine;

public delegate void    OnEndCallback();

/// <summary>
/// Moves its transform through the spline's nodes over the duration (Catmull-Rom between nodes).
/// </summary>
public class SplineInterpolator : MonoBehaviour {

	// Control points: segment i runs from mv_Points[i+1] to mv_Points[i+2].
	Vector3[] mv_Points;
	Quaternion[] mq_Rotations;
	float mf_Duration;
	float mf_CurrentTime;
	eWrapMode mWrapMode;
	eOrientationMode mOrientationMode;
	OnEndCallback mOnEndCallback;
	bool mb_Running;

	public void SetupSpline(Vector3[] positions, Quaternion[] rotations, float duration, eEndPointsMode endPointsMode,
	                        eWrapMode wrapMode, eOrientationMode orientationMode, OnEndCallback endCallback)
	{
		int n = positions.Length;
		// AUTO repeats the end nodes as control points; AUTOCLOSED wraps around to the start.
		bool closed = endPointsMode == eEndPointsMode.AUTOCLOSED;
		int count = closed ? n + 3 : n + 2;
		mv_Points = new Vector3[count];
		mq_Rotations = new Quaternion[count];
		for (int i = 0; i < count; i++)
		{
			int node = closed ? (i - 1 + n) % n : Mathf.Clamp(i - 1, 0, n - 1);
			mv_Points[i] = positions[node];
			mq_Rotations[i] = rotations[node];
		}
		mf_Duration = Mathf.Max(duration, 0.01f);
		mWrapMode = wrapMode;
		mOrientationMode = orientationMode;
		mOnEndCallback = endCallback;
	}

	public void StartInterpolation()
	{
		mf_CurrentTime = 0;
		mb_Running = true;
		PlaceAt(0);
	}

	// Update is called once per frame
	void Update ()
	{
		if (!mb_Running)
			return;

		mf_CurrentTime += Time.deltaTime;
		int segments = mv_Points.Length - 3;
		if (segments < 1 || (mf_CurrentTime >= mf_Duration && mWrapMode == eWrapMode.ONCE))
		{
			// Ends on the final node.
			mb_Running = false;
			transform.position = mv_Points[mv_Points.Length - 2];
			if (mOrientationMode == eOrientationMode.NODE)
				transform.rotation = mq_Rotations[mq_Rotations.Length - 2];
			if (mOnEndCallback != null)
				mOnEndCallback();
			return;
		}
		// LOOP starts over.
		mf_CurrentTime = Mathf.Repeat(mf_CurrentTime, mf_Duration);
		PlaceAt(mf_CurrentTime / mf_Duration);
	}

	void PlaceAt(float fraction)
	{
		int segments = mv_Points.Length - 3;
		if (segments < 1)
			return;
		float t = fraction * segments;
		int i = Mathf.Clamp((int)t, 0, segments - 1);
		float u = t - i;

		Vector3 p0 = mv_Points[i], p1 = mv_Points[i + 1], p2 = mv_Points[i + 2], p3 = mv_Points[i + 3];
		Vector3 b = p2 - p0;
		Vector3 c = 2 * p0 - 5 * p1 + 4 * p2 - p3;
		Vector3 d = -p0 + 3 * p1 - 3 * p2 + p3;
		transform.position = 0.5f * (2 * p1 + b * u + c * (u * u) + d * (u * u * u));

		if (mOrientationMode == eOrientationMode.NODE)
		{
			transform.rotation = Quaternion.Slerp(mq_Rotations[i + 1], mq_Rotations[i + 2], u);
		}
		else
		{
			// TANGENT looks along the direction of motion.
			Vector3 tangent = b + 2 * u * c + 3 * (u * u) * d;
			if (tangent.magnitude > 0.0001f)
				transform.rotation = Quaternion.LookRotation(tangent);
		}
	}
}
