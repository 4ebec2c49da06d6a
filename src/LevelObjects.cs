/*
 * Turns a placed marker into a live enemy. Start asks EnemyPlacementHandler for the prefab
 * matching mEnemyType, spawns it at the marker's position under the same parent, and destroys the
 * marker. If no prefab comes back, the marker stays, and Update renames it every frame from its
 * type.
 */
using UnityEngine;

public class LevelObjects : MonoBehaviour {
	
	public eENEMY_TYPE mEnemyType; // Enemy type of this object
	
	void Start () {
		// A null prefab leaves this marker in place.
		GameObject _prefab= EnemyPlacementHandler.Instance.getObjectToBeInstantiated(mEnemyType);
		if (_prefab== null) 
				return;
		

		GameObject _enemy  = Instantiate(_prefab) as GameObject;

		_enemy.transform.position = this.transform.position;
		_enemy.transform.parent = this.transform.parent;
		// The marker is destroyed at once rather than at the end of the frame, so a later scan of
		// the parent's children finds the spawned enemy instead of the marker.
		DestroyImmediate(this.gameObject);
	}
	
	/// <summary>
	/// Gets the type of  current object's name
	///It is now intialized based upon enemyType variable
	/// </summary>
	/// <returns>The object name.</returns>
	string	GetObjectName(){
		// Types without a case give an empty name.
		string _str = string.Empty;
		switch(mEnemyType){
		case eENEMY_TYPE.Bear:
			
			_str = "Bear";
			break;
			
		case eENEMY_TYPE.Hen:
			_str = "Hen";
			break;
			
		case eENEMY_TYPE.Rabbit:
			
			_str = "Rabbit";
			break;
			
		case eENEMY_TYPE.Sheep:
	
			_str = "Sheep";
			break;
			
		case eENEMY_TYPE.Dear_RunningAway:
			
			_str = "Esc_Dear";
			break;
			
		case eENEMY_TYPE.Dear_Attacking:
			
			_str = "Att_Dear";
			break;
			case eENEMY_TYPE.Fox:
			_str = "Fox";
		    break;
			case eENEMY_TYPE.Wolf:
			_str = "Wolf";
		    break;
		case eENEMY_TYPE.PLAYER_WOLF:
			
			_str = "Player";
			break;
		
		case eENEMY_TYPE.Fish:
			
			_str = "Fish";
			break;
		case eENEMY_TYPE.Shark:
			
			_str = "Shark";
			break;
		case eENEMY_TYPE.Crocodile:
			
			_str = "Crocodile";
			break;
		case eENEMY_TYPE.Hippo:
			
			_str = "Hippo";
			break;
		case eENEMY_TYPE.Rhino:
			
			_str = "Rhino";
			break;
			
			
		}
		return _str;
	}
	
	// Update is called once per frame
	void Update () {
		this.gameObject.name = GetObjectName ();
	}
}
