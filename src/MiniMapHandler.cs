//Script to handle mini map functionality
//This includes showing player and enemies on mini map
using UnityEngine;
using System.Collections;

public class MiniMapHandler : MonoBehaviour
{
	
	//Game objects
	public GameObject mg_MapBase;				//Reference for map base
	public GameObject mg_Player;				//Reference for player
	public GameObject mg_PlayerIndicator;		//Reference for player indicator
	public GameObject mg_EnemyIndicator;		//Reference for enemy indicator
	private Rect _BaseImgRect;					//Holding the current mini map(imgBase) resolution characterstics
	private Vector2 v_centerPos;				//Center position for mini map screen pixel
	public float mf_MiniMapDistance = 20f;		//Distance to be checked between player and enemy objects
	private GameObject mg_CurrentLevel;			//Reference for current level object(Only for timetrail mode)
	private ArrayList _arrEnemyIndicator;

	// Use this for initialization
	void Start ()
	{
		v_centerPos = Vector2.zero;
		// Awake runs on every active object before any Start, so the selected level has already
		// been renamed "Level" by LevelDataManager by the time this lookup runs.
		mg_Player = GameObject.Find ("Wolf");
		mg_CurrentLevel = GameObject.Find ("Level");
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (GamePlayManager.Instance.mGameState == eGAME_STATE.Play) {
			UpdateMinimapPositionBasedOnDistanceBetweenEnemyAndPlayer ();
		}


	}
	
	//Update mini map character(enemies) position, based on distance between player and mini map enemies
	void UpdateMinimapPositionBasedOnDistanceBetweenEnemyAndPlayer ()
	{
		//Update player indicator
		Vector3 playerPosition = mg_Player.transform.position;		
		
		//Update Enemies indicator
		System.Collections.Generic.List<GameObject> enemyArray = null;
		
		
		//Check for game play mode
		if (GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL) {
			// In time trial this list is empty (null) until LevelDataManager fills it 0.05s after
			// its Start, so the first frames return early at the null check below.
			enemyArray = mg_CurrentLevel.GetComponent <LevelDataManager> ().getEnemyDatas ();
		} else {
			enemyArray = EnemyPlacementHandler.Instance.getEnemyDatas ();
		}
		
		
		
		Vector3 playerRotation = mg_Player.transform.localEulerAngles;
		// The indicator is turned before the null check, so it follows the wolf even when there is
		// no enemy list yet.
		mg_PlayerIndicator.transform.localEulerAngles = new Vector3 (0, 0, -(playerRotation.y - 10));
		if (enemyArray == null) {
			return;
		}
	
		// The indicator pool only grows and is never trimmed when enemies die; indicators with no
		// enemy are parked off the map below.
		CheckforTotalEnemies (enemyArray.Count);
		int j = 0;
		foreach (GameObject obj in enemyArray) {
			if (obj == null) {
				continue;
			}
			Vector3 enemyPos = obj.transform.position;
			float distance = Vector3.Distance (enemyPos, playerPosition);
			if (distance <= mf_MiniMapDistance) {	
				//Get the angle between two positions
				float angle = Mathf.Atan2 (playerPosition.z - obj.transform.position.z, playerPosition.x - obj.transform.position.x); 
				//Convert the angle into degrees
				float angleInDegrees = Mathf.Rad2Deg * angle; 
				
				if (angleInDegrees < 0) {
					angleInDegrees += 360;
				} else if (angleInDegrees > 360) {
					angleInDegrees -= 360;
				}
				
				// Offsets are divided by mf_MiniMapDistance, so a shown enemy lands within -1..1
				// on each axis. With the default 20, an enemy 10 units east of the wolf gives x =
				// -0.5, and the indicator sits at local x 0.5.
				float x = (playerPosition.x - enemyPos.x);
				float y = (playerPosition.z - enemyPos.z);
				
				x = x / mf_MiniMapDistance;
				y = y / mf_MiniMapDistance;
				
				// The pool was sized to at least enemyArray.Count just above, so this guard never
				// skips an in-range enemy.
				if (j < _arrEnemyIndicator.Count) {
					GameObject _obj = _arrEnemyIndicator [j] as GameObject;
					_obj.transform.localPosition = new Vector3 (-x, -y, -0.5f);
					j++;
				}
				 
			}
		}
		// Indicators not used this frame are moved far outside the map rather than deactivated.
		if (j < _arrEnemyIndicator.Count) {
			for (int index=j; index<_arrEnemyIndicator.Count; index++) {
				GameObject _obj = _arrEnemyIndicator [index] as GameObject;
				_obj.transform.localPosition = new Vector3 (10000f, 100000f, 1);
			}
		}
	}
	
	/// <summary>
	/// Creates indicators under mg_MapBase until there are iTotalEnemies of them. A count of 0 on
	/// the first call still creates the empty list.
	/// </summary>
	void CheckforTotalEnemies (int iTotalEnemies)
	{
		if (_arrEnemyIndicator == null) {
			_arrEnemyIndicator = new ArrayList ();
			for (int i=0; i <iTotalEnemies; i++) {
				GameObject _obj = Instantiate (mg_EnemyIndicator)as GameObject;				
				_obj.transform.parent = mg_MapBase.transform;
				_obj.transform.localPosition = new Vector3 (0, 0, 1);
				_arrEnemyIndicator.Add (_obj);
			}
		} else if (iTotalEnemies > _arrEnemyIndicator.Count) {
			int diff = iTotalEnemies - _arrEnemyIndicator.Count;
			for (int i=0; i<diff; i++) {
				GameObject _obj = Instantiate (mg_EnemyIndicator)as GameObject;				
				_obj.transform.parent = mg_MapBase.transform;
				_obj.transform.localPosition = new Vector3 (0, 0, 1);
				_arrEnemyIndicator.Add (_obj);
				
			}
		} else {
			//Enemy count equals to array count so do nothing
		}
	}
}
