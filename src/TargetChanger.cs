/*
 * Updates a target count label. ChangeTargetNo finds the active "Level" object, reads the
 * remaining count for mType from its LevelDataManager, and writes it into the GUIText of the first
 * child.
 */
using UnityEngine;

public class TargetChanger : MonoBehaviour
{
	public eENEMY_TYPE mType;		//Enemy type whose target count is shown
	public GameObject LevelObj;		//Reference for current level object

	void Start ()
	{
	}

	//Update the target count text with the remaining count of this enemy type
	public void ChangeTargetNo ()
	{
		// LevelObj is looked up again on every call, which overwrites any inspector value.
		LevelObj = GameObject.Find ("Level");
		LevelDataManager _levelData = LevelObj.GetComponent<LevelDataManager> ();
		int _count = 0;
		// Types with no case here, such as PLAYER_WOLF, show 0.
		switch (mType) {
		case eENEMY_TYPE.Hen:
			_count = _levelData.i_HenCount;
			break;
		case eENEMY_TYPE.Bear:
			_count = _levelData.i_BearCount;
			break;
		case eENEMY_TYPE.Rabbit:
			_count = _levelData.i_RabbitCount;
			break;
		case eENEMY_TYPE.Sheep:
			_count = _levelData.i_SheepCount;
			break;
		case eENEMY_TYPE.Dear_Attacking:
			_count = _levelData.i_DearAttackCount;
			break;
		case eENEMY_TYPE.Dear_RunningAway:
			_count = _levelData.i_DearEscapeCount;
			break;
		case eENEMY_TYPE.Fox:
			_count = _levelData.i_FoxnCount;
			break;
		case eENEMY_TYPE.Wolf:
			_count = _levelData.i_WolfCount;
			break;
		case eENEMY_TYPE.Crocodile:
			_count = _levelData.i_CrocodileCount;
			break;
		case eENEMY_TYPE.Shark:
			_count = _levelData.i_SharkCount;
			break;
		case eENEMY_TYPE.Fish:
			_count = _levelData.i_FishCount;
			break;
		case eENEMY_TYPE.Hippo:
			_count = _levelData.i_HippoCount;
			break;
		case eENEMY_TYPE.Rhino:
			_count = _levelData.i_RhinoCount;
			break;
		}
		GUIText _text = transform.GetChild (0).GetComponent<GUIText> ();
		// Example: a remaining count of 5 displays "X5".
		_text.text = "X" + _count;
	}
}
