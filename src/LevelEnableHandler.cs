using UnityEngine;

public class LevelEnableHandler : MonoBehaviour {
	
	public GameObject[] _Levels;
	
	// Use this for initialization
	void Awake () {	
		// g_iSelectedLevelForGamePlay is 1-based and must not exceed _Levels.Length.
		_Levels[GlobalVariables.g_iSelectedLevelForGamePlay-1].SetActive (true);
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
