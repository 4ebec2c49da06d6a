using UnityEngine;

/// <summary>
/// While enabled the button pulses in scale, once a second; disabled, it rests at its own scale.
/// </summary>
public class BtnEffect : MonoBehaviour {

	Vector3 mv_OwnScale;

	void Awake ()
	{
		mv_OwnScale = transform.localScale;
	}

	// Update is called once per frame
	void Update ()
	{
		transform.localScale = mv_OwnScale * (1 + 0.05f * Mathf.Sin(2 * Mathf.PI * Time.time));
	}

	void OnDisable ()
	{
		transform.localScale = mv_OwnScale;
	}
}
