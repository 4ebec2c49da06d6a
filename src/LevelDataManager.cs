/*
 * Holds one level's targets, set in the inspector as a flag and a count for each animal type, and
 * runs that level in time-trial mode. Awake keeps only the level whose number matches the selected
 * level, adds its flagged counts into mi_TotalEnemyCount and renames it "Level" so other scripts
 * can find it by name. Start then runs two delayed steps. The first scans the children for hidden
 * player spawn markers and for targeted enemies. The second moves the object named "Wolf" onto a
 * random spawn marker. OnEnemyDie counts kills down and asks GamePlayManager to show level
 * completion once the total reaches zero.
 */
using UnityEngine;
using System.Collections;

public class LevelDataManager : MonoBehaviour {
	
	/// <summary>
	/// i_LevelNo is compared with GlobalVariables.g_iSelectedLevelForGamePlay in Awake.
	/// </summary>
	[Space(25)] // space between two adjacent initializer
	//This variable is in the inspector window to change the level of the game
	public int i_LevelNo = 1;
	
	/// <summary>
	/// Each b_Is flag marks an animal type as a target of this level, and the count after it is how
	/// many of that type must die. A count is ignored while its flag is false.
	/// </summary>
	[Space(15)]
	public bool b_IsHen= false;
	public int i_HenCount= 0;
	[Space(15)]
	public bool b_IsRabbit= false;
	public int i_RabbitCount= 0;
	[Space(15)]
	public bool b_IsSheep= false;
	public int i_SheepCount= 0;
	[Space(15)]
	public bool b_IsDearEscape = false;
	public int i_DearEscapeCount= 0;
	[Space(15)]
	public bool b_IsBear= false;
	public int  i_BearCount= 0;
	[Space(15)]
	public bool b_IsDearAttack= false;
	public int  i_DearAttackCount= 0;
	[Space(15)]
	public bool b_IsFox= false;
	public int  i_FoxnCount= 0;
	[Space(15)]
	public bool b_IsWolf= false;
	public int  i_WolfCount= 0;
	[Space(15)]
	public bool b_IsFish= false;
	public int  i_FishCount= 0;
	[Space(15)]
	public bool b_IsShark= false;
	public int  i_SharkCount= 0;
	[Space(15)]
	public bool b_IsCrocodile= false;
	public int  i_CrocodileCount= 0;
	[Space(15)]
	public bool b_IsHippo= false;
	public int  i_HippoCount= 0;
	[Space(15)]
	public bool b_IsRhino= false;
	public int  i_RhinoCount= 0;
	//Level Specific Values	
	[Space(10)]
	public int  mi_TotalEnemyCount= 0;
	[Space(10)]
	public float mf_LevelCompleteTime = 0;
	/// <summary>
	/// Stays null until the scan finds a PLAYER_WOLF child.
	/// </summary>
	[HideInInspector]
	public ArrayList arr_PlayerPos = null;
	/// <summary>
	/// Rebuilt by the scan, shrunk by OnEnemyDie and returned by getEnemyDatas. It is null before
	/// the first scan runs.
	/// </summary>
	public System.Collections.Generic.List<GameObject> _EnemyObjects;
	// Use this for initialization
	void Awake () {
		// Example: if the selected level is 3, only the level with i_LevelNo 3 stays active. In
		// any mode other than TIMETRAIL, every level deactivates itself.
		if(i_LevelNo == GlobalVariables.g_iSelectedLevelForGamePlay && GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL){
			AddTotalEnemies();
			this.gameObject.name = "Level";
		}
		else{
			this.gameObject.SetActive(false);
		}
		
	}
	
	void Start(){
		// The 0.05 s delay lets the children's own Start run first, since a child LevelObjects may
		// swap itself for a spawned enemy. The 0.1 s step must come after the scan because it
		// reads arr_PlayerPos.
		Invoke ("AddDatasOnArrayForMiniMap",0.05f);
		Invoke ("ResetPosOfWolf",0.1f);
	}
	
	void AddDatasOnArrayForMiniMap(){
		int max = transform.childCount;
		_EnemyObjects = new System.Collections.Generic.List<GameObject> ();
		
		for(int i=0;i<max;i++){
			GameObject obj = transform.GetChild(i).gameObject;
			//Code to handle player position.
			if(obj.GetComponent<LevelObjects>() && obj.GetComponent<LevelObjects>().mEnemyType ==  eENEMY_TYPE.PLAYER_WOLF){
				
				if(arr_PlayerPos == null){
					arr_PlayerPos = new ArrayList();
				}
				// Spawn markers stay in the scene but are hidden.
				obj.renderer.enabled = false;
				arr_PlayerPos.Add(obj);
			}else{
				// A child named "Missions" is never counted as an enemy.
				if(obj.name == "Missions"){
					continue;	
				}
				//check for total enemies
				if(CheckObjectPresentInTarget(obj)){
					_EnemyObjects.Add(obj);	
				}
			}
		}
	}
	
	bool  CheckObjectPresentInTarget(GameObject _obj){
		
		// Reads the EnemyAI type. Any type without a case here, such as PLAYER_WOLF, returns
		// false.
		eENEMY_TYPE _type = _obj.GetComponent<EnemyAI>().mEnemyType;
		
		
		bool _isTarget  = false;
		switch(_type){
		
		case eENEMY_TYPE.Hen:
			if(b_IsHen){
				_isTarget = true;	
			}
			break;
			
			
		case eENEMY_TYPE.Rabbit:
			if(b_IsRabbit){
				_isTarget = true;	
			}
			break;
		case eENEMY_TYPE.Sheep:
			if(b_IsSheep){
				 _isTarget = true;	
			}
			break;
		case eENEMY_TYPE.Dear_RunningAway:
			if(b_IsDearEscape){
				_isTarget = true;	
			}
			break;
			
			
		case eENEMY_TYPE.Bear:
			if(b_IsBear){
				_isTarget = true;	
			}
			break;
			
		case eENEMY_TYPE.Dear_Attacking:
			if(b_IsDearAttack){
				_isTarget = true;	
			}
			break;
			
		case eENEMY_TYPE.Fox:
			if(b_IsFox){
				_isTarget = true;	
			}
			break;
		case eENEMY_TYPE.Wolf:
			if(b_IsWolf){
				_isTarget = true;	
			}
			break;
			
		case eENEMY_TYPE.Fish:
			if(b_IsFish){
				_isTarget = true;	
			}
			break;
			
			
		case eENEMY_TYPE.Shark:
			if(b_IsShark){
				_isTarget = true;	
			}
			break;
			
		case eENEMY_TYPE.Crocodile:
			if(b_IsCrocodile){
				_isTarget = true;	
			}
			break;
			
			
		case eENEMY_TYPE.Hippo:
			if(b_IsHippo){
				_isTarget = true;	
			}
			break;
		case eENEMY_TYPE.Rhino:
			if(b_IsRhino){
				_isTarget = true;	
			}
			break;
		}
		return _isTarget;
		
	}
	
	void ResetPosOfWolf(){
		if(arr_PlayerPos != null && arr_PlayerPos.Count > 0){
			// The integer Range excludes its upper bound, so a Count of 3 picks index 0, 1 or 2.
			// The wolf is placed 0.25 units above the marker.
			int index = UnityEngine.Random.Range(0,arr_PlayerPos.Count);
				GameObject.Find ("Wolf").transform.localPosition = (arr_PlayerPos[index] as GameObject).transform.position + new Vector3(0,0.25f,0);
				GameObject.Find ("Wolf").transform.localRotation = (arr_PlayerPos[index] as GameObject).transform.rotation;
		}
	}
	
	public System.Collections.Generic.List<GameObject> getEnemyDatas(){
		return _EnemyObjects;
	}
	//Add total num of enemies in the level
	void AddTotalEnemies(){
		// Example: with hens flagged at 5, sheep flagged at 3 and rabbits unflagged at 4, the
		// total becomes 8.
		if(b_IsHen){
			mi_TotalEnemyCount += i_HenCount;
		}
		if(b_IsRabbit){
			mi_TotalEnemyCount += i_RabbitCount;
		}
		if(b_IsSheep){
			mi_TotalEnemyCount += i_SheepCount;
		}
		if(b_IsDearEscape){
			mi_TotalEnemyCount += i_DearEscapeCount;
		}
		if(b_IsBear){
			mi_TotalEnemyCount += i_BearCount;
		}
		if(b_IsDearAttack){
			mi_TotalEnemyCount += i_DearAttackCount;
		}
		if(b_IsFox){
			mi_TotalEnemyCount += i_FoxnCount;
		}
		if(b_IsWolf){
			mi_TotalEnemyCount += i_WolfCount;
		}
		if(b_IsFish){
			mi_TotalEnemyCount += i_FishCount;
		}
		if(b_IsShark){
			mi_TotalEnemyCount += i_SharkCount;
		}
		if(b_IsCrocodile){
			mi_TotalEnemyCount += i_CrocodileCount;
		}
		if(b_IsHippo){
			mi_TotalEnemyCount += i_HippoCount;
		}
		if(b_IsRhino){
			mi_TotalEnemyCount += i_RhinoCount;
		}
	}
	
	/// <summary>
	/// Sent from "EnemyAI" Whenver any enemy dies.
	/// </summary>
	public void OnEnemyDie(GameObject _obj){
		// Removing the enemy here also removes it from the list that getEnemyDatas returns.
		if(_EnemyObjects.Contains(_obj)){
			_EnemyObjects.Remove(_obj);
		}

		eENEMY_TYPE _enemyType = _obj.GetComponent<EnemyAI>().mEnemyType;
		switch(_enemyType)
		{
		case eENEMY_TYPE.Hen:
			// Both the flag and the count > 0 test must pass. Kills of untargeted types, or of
			// types already at zero, leave the total unchanged.
			if(b_IsHen && i_HenCount > 0){
				mi_TotalEnemyCount --;
				i_HenCount -- ;
				}
				break;
			case eENEMY_TYPE.Rabbit:
			if(b_IsRabbit && i_RabbitCount > 0){
				mi_TotalEnemyCount --;
				i_RabbitCount -- ;
				}
				break;
			case eENEMY_TYPE.Sheep:
			if(b_IsSheep && i_SheepCount > 0){
				mi_TotalEnemyCount --;
				i_SheepCount -- ;
				}
				break;
			case eENEMY_TYPE.Dear_RunningAway:
			if(b_IsDearEscape && i_DearEscapeCount > 0){
				mi_TotalEnemyCount --;
				i_DearEscapeCount -- ;
				}
				break;
			case eENEMY_TYPE.Bear:
			if(b_IsBear && i_BearCount > 0){
				mi_TotalEnemyCount --;
				i_BearCount -- ;
				}
				break;
			case eENEMY_TYPE.Dear_Attacking:
			if(b_IsDearAttack && i_DearAttackCount > 0){
				mi_TotalEnemyCount --;
				i_DearAttackCount -- ;
				}
				break;
			case eENEMY_TYPE.Fox:
			if(b_IsFox && i_FoxnCount > 0){
				mi_TotalEnemyCount --;
				i_FoxnCount -- ;
				}
				break;
			case eENEMY_TYPE.Wolf:
			if(b_IsWolf && i_WolfCount > 0){
				mi_TotalEnemyCount --;
				i_WolfCount -- ;
				}
				break;
			case eENEMY_TYPE.Crocodile:
			if(b_IsCrocodile && i_CrocodileCount > 0){
				mi_TotalEnemyCount --;
				i_CrocodileCount -- ;
				}
				break;
			case eENEMY_TYPE.Fish:
			if(b_IsFish && i_FishCount > 0){
				mi_TotalEnemyCount --;
				i_FishCount -- ;
				}
				break;
			case eENEMY_TYPE.Shark:
			if(b_IsShark && i_SharkCount > 0){
				mi_TotalEnemyCount --;
				i_SharkCount -- ;
				}
				break;
			case eENEMY_TYPE.Rhino:
			if(b_IsRhino && i_RhinoCount > 0){
				mi_TotalEnemyCount --;
				i_RhinoCount -- ;
				}
				break;
			case eENEMY_TYPE.Hippo:
			if(b_IsHippo && i_HippoCount > 0){
				mi_TotalEnemyCount --;
				i_HippoCount -- ;
				}
				break;
				
				
			default :
				break;}
			

		// Checked after every death. So if a level's total starts at zero, completion fires on the
		// first death of any type.
		if(mi_TotalEnemyCount <= 0){
			GamePlayManager.Instance.EnableLevelCompleteUI();
		}
	}
}
