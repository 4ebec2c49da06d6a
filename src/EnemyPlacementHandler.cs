/*
 * Spawns free-roam enemies at marker objects tagged "FreeRoamLevelEditior", except in time-trial
 * mode. Each frame, Update tries every marker still pending. CreateObstacle spawns at a marker
 * only when the marker is not in front of the main camera and is at least 5 units from the player.
 * It then removes the marker and picks an enemy type limited by the character's level. When an
 * enemy dies, OnEnemyDie returns its marker to the pending list so a new enemy can appear there
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyPlacementHandler : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so EnemyAI can report deaths without searching the scene.
	/// </summary>
	public static EnemyPlacementHandler Instance;
	
	[SerializeField]
	#region GAMEOBJECTS
	GameObject mg_Hen, mg_Rabbit, mg_Sheep, mg_Bear, mg_DearAttacking, mg_DearRunningAway;
	[SerializeField]
	GameObject
		mg_Fox,
		mg_EnemyWolf,
		mg_Crocodile;
	[SerializeField]
	GameObject[]
		mg_Fish;
	[SerializeField]

	GameObject
		mg_Shark,
		mg_Hippo,
		mg_Rhino;
	#endregion
	GameObject[] m_FreeRoamObjectsList;
	
	/// <summary>
	/// Created at the first spawn, so getEnemyDatas returns null until an enemy has been
	/// instantiated.
	/// </summary>
	List<GameObject> mArr_ObjectsInstantiatedInFreeRoam;
	
	/// <summary>
	/// Markers still waiting for an enemy; a marker leaves it when something spawns there and comes
	/// back on that enemy's death.
	/// </summary>
	ArrayList mArr_FreeRoamObjectsTempArray = new ArrayList();
	//Array list to keep track of tag's	

	GameObject mg_Player;
	void Awake()
	{
		Instance = this;
		
	}

	// Use this for initialization
	void Start ()
	{
		mg_Player = CharacterControllerScript.Instance.gameObject;
		m_FreeRoamObjectsList = GameObject.FindGameObjectsWithTag ("FreeRoamLevelEditior");
		// In time trial the pending list stays empty, so Update never spawns anything.
		if (GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL) {
			return;
		}
		
		foreach (GameObject _obj in m_FreeRoamObjectsList) {
			mArr_FreeRoamObjectsTempArray.Add (_obj);
		}
	}
	
	
	
	void Update ()
	{
		if (mg_Player) {
			for (int i = 0; i < mArr_FreeRoamObjectsTempArray.Count; i++) {
				CreateObstacle (i);
			}
		}
	}


	public void CreateObstacle (int arrayTag)
	{
		GameObject currentSelectedGameObject = mArr_FreeRoamObjectsTempArray [arrayTag] as GameObject;		
		// The dot product is negative when the marker lies ahead of the camera, so spawning
		// happens only out of view and never within 5 units of the player.
		if (Vector3.Dot (Camera.main.transform.forward, Camera.main.transform.position - currentSelectedGameObject.transform.position) < 0 ||
		    Vector3.Distance (currentSelectedGameObject.transform.position, mg_Player.transform.position) < 5) {
			return;
		}
		Debug.Log ("Create Obj --- ");
		// The marker is removed before the type is chosen, so it is consumed even if the chosen
		// prefab field is empty.
		mArr_FreeRoamObjectsTempArray.Remove (currentSelectedGameObject);
		// The 0-based pick is shifted to the 1-based case labels below.
		int tempObjectToInstantiateArrayTag = getEnemyToCreate () + 1;
		GameObject TempObjectToInstantiate = null;
		switch (tempObjectToInstantiateArrayTag) {
		case 1:
			TempObjectToInstantiate = mg_Hen;
			break;
		case 2:
			TempObjectToInstantiate = mg_Rabbit;
			break;
		case 3:
			TempObjectToInstantiate = mg_Sheep;
			break;
		case 4:
			TempObjectToInstantiate = mg_DearRunningAway;
			break;
		case 5:
			TempObjectToInstantiate = mg_Bear;
			break;
		case 6:
			TempObjectToInstantiate = mg_DearAttacking;
			break;
		case 7:
			TempObjectToInstantiate = mg_Fox;
			break;
		case 8:
			TempObjectToInstantiate = mg_EnemyWolf;
			break;			
		} 
		if (TempObjectToInstantiate != null) {
			
			Debug.Log ("Instanci");
			GameObject anEnemy = (GameObject)Instantiate (TempObjectToInstantiate);
			if (mArr_ObjectsInstantiatedInFreeRoam == null) {
				mArr_ObjectsInstantiatedInFreeRoam = new List<GameObject> ();	
			}
			mArr_ObjectsInstantiatedInFreeRoam.Add (anEnemy);
			anEnemy.transform.position = currentSelectedGameObject.transform.position;
			// The spawned enemy keeps a reference to its marker, which OnEnemyDie reads to put the
			// marker back.
			anEnemy.GetComponent<EnemyRespawnController>().mg_RefGameObjectForRespawnAfterrDetah = currentSelectedGameObject; 
		}
	}

	/// <summary>
	/// Appends every marker again without checking, so markers still pending would appear twice.
	/// </summary>
	void resetArrayToCreateEnemy ()
	{
		foreach (GameObject _obj in m_FreeRoamObjectsList) {
			mArr_FreeRoamObjectsTempArray.Add (_obj);
		}
	}
	
	public List<GameObject> getEnemyDatas ()
	{
		return mArr_ObjectsInstantiatedInFreeRoam;
	}
	
	/// <summary>
	/// Expects the dead object to carry an EnemyRespawnController with its marker set; the marker
	/// becomes available for a new spawn.
	/// </summary>
	public void OnEnemyDie (GameObject _obj)
	{
		GameObject _GameObjRespawn = _obj.GetComponent<EnemyRespawnController>().mg_RefGameObjectForRespawnAfterrDetah;
		if (mArr_FreeRoamObjectsTempArray != null) {
			mArr_FreeRoamObjectsTempArray.Add (_GameObjRespawn);
		}
		if (mArr_ObjectsInstantiatedInFreeRoam.Contains (_obj)) {
			mArr_ObjectsInstantiatedInFreeRoam.Remove (_obj);	
		}
		
	}
	
	#region SET BASED ON LEVEL

	/// <summary>
	/// Level 0 gives one type, so 0 is always returned (hen); level 2 gives 0 to 2; any level of 6
	/// or more is capped at seven types, 0 to 6, since Random.Range with ints excludes the upper
	/// bound.
	/// </summary>
	int getEnemyToCreate ()
	{
		int _typeCount = CharacterControllerScript.Instance.mi_CharacterLevel + 1;
		if (_typeCount > 7) {
			_typeCount = 7;
		}
		return Random.Range (0, _typeCount);
	
	}
	/// <summary>
	/// Maps an enemy type to its prefab; fish pick one of the fish prefabs at random, and any type
	/// not listed returns null.
	/// </summary>
	public GameObject getObjectToBeInstantiated (eENEMY_TYPE mType)
	{
		GameObject tempObjectToInstantiate = null;
		switch (mType) {
		case eENEMY_TYPE.Hen:
			tempObjectToInstantiate = mg_Hen;
			break;
		case eENEMY_TYPE.Rabbit:
			tempObjectToInstantiate = mg_Rabbit;
			break;
		case eENEMY_TYPE.Sheep:
			tempObjectToInstantiate = mg_Sheep;
			break;
		case eENEMY_TYPE.Bear:
			tempObjectToInstantiate = mg_Bear;
			break;
		case eENEMY_TYPE.Dear_Attacking:
			tempObjectToInstantiate = mg_DearAttacking;
			break;
		case eENEMY_TYPE.Dear_RunningAway:
			tempObjectToInstantiate = mg_DearRunningAway;
			break;
		case eENEMY_TYPE.Fox:
			tempObjectToInstantiate = mg_Fox;
			break;
		case eENEMY_TYPE.Wolf:
			tempObjectToInstantiate = mg_EnemyWolf;
			break;
		case eENEMY_TYPE.Crocodile:
			tempObjectToInstantiate = mg_Crocodile;
			break;
		case eENEMY_TYPE.Fish:
			tempObjectToInstantiate = mg_Fish [Random.Range (0, mg_Fish.Length)];
			break;
		case eENEMY_TYPE.Hippo:
			tempObjectToInstantiate = mg_Hippo;
			break;
		case eENEMY_TYPE.Rhino:
			tempObjectToInstantiate = mg_Rhino;
			break;
		case eENEMY_TYPE.Shark:
			tempObjectToInstantiate = mg_Shark;
			break;
		}
		return tempObjectToInstantiate;
	}
	#endregion
	
}
