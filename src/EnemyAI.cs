/*
 * Controls one enemy animal each frame, but only while the game is in its play state and the enemy
 * is alive. Each frame it measures the distance to the player and casts rays ahead and to both
 * sides. From those it chases or flees the player, attacks on contact, or steers away from walls;
 * when _defeatMe is set it runs off and later respawns instead. AnimationControl is where
 * mEnemyState changes and clips cross-fade. Strikes from "AttackCollider" objects go through
 * OnHitReduceLife, and at zero health OnDeathChangeProperties turns the body into a "Food" trigger
 * and reports the death to the level or to EnemyPlacementHandler.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : Animals
{
	/**
	* EnemyType defines set of enemy
	*/
	public eENEMY_TYPE mEnemyType;
	/// <summary>
	/// Found by the "Player" tag in Start; Update and every movement method read its position each
	/// frame, so it has to exist before play begins.
	/// </summary>
	public GameObject _player;
	/// <summary>
	/// Recomputed at the top of each Update, so PlayerMovement and Defeat always work with the
	/// current frame's distance.
	/// </summary>
	float _distFromPlayer;
	float _anglePlayer;
	public float _lookSpeed;
	public float _followSpeed;
	Vector3 _relativePosi;
	/// <summary>
	/// While true, Update skips ray and obstacle handling and calls Defeat every frame; Defeat sets
	/// it back to false once the enemy is 25 or more units away.
	/// </summary>
	public bool _defeatMe;
	/// <summary>
	/// Side flags are set by a "Wall" hit within 2 units and cleared only when that side's ray hits
	/// nothing, so a hit on any other tag keeps the previous value.
	/// </summary>
	public bool _rightObs;
	public bool _leftObs;
	public bool _frontObs;
	public bool _attackAble;
	/// <summary>
	/// Captured in Start; Defeat teleports the enemy back here.
	/// </summary>
	Vector3 _spawnPosition;
	Vector3 _playerSide;
	/*
	 * By checking is willAttack boolean enemy will attack player.
*/
	[SerializeField]
	bool mb_IsWillAttackPlayer;
	
	public eCHARACTERSTATE mEnemyState;
	
	/*
 * Animation clip names.
*/
	public AnimationClip IdleAniamtion;
	public AnimationClip RunningAnimation;
	public AnimationClip WalkingAnimation;
	public AnimationClip DeathAnimation;
	public AnimationClip AttackAnimation;
	public AnimationClip GetHitAnimation;
	public Animation mAnimation;
	
	
	
	/// <summary>
	/// Speed from Start that PlayerMovement restores once the player is 3 or more units away.
	/// </summary>
	float mf_OriginalFollowSpeed;
	
	public GameObject mg_HealthBar;
	/// <summary>
	/// Saved by OnFishHitsWithTrigger before it zeroes the follow speed; once nonzero it is never
	/// overwritten.
	/// </summary>
	float OldFollowSpeed;
	bool isInAttackMode;
	/// <summary>
	/// True while the get-hit clip plays; AnimationControl refuses every change except Death until
	/// BackToIdleAnimation clears it.
	/// </summary>
	bool b_IsHitAnimation;
	/// <summary>
	/// Half-second damage guard, set in OnHitReduceLife and cleared by disbaleGetHit through
	/// Invoke.
	/// </summary>
	bool b_ISGetHit;
	/// <summary>
	/// Set first thing at death so Update returns at once from then on.
	/// </summary>
	bool b_ISDead;
	GameObject g_Level;

	void Start ()
	{
		// Starting speed and position are captured here because later code overwrites _followSpeed
		// and moves the transform.
		mf_OriginalFollowSpeed = _followSpeed;
		_spawnPosition = transform.position;
		/**Set health to MAXIMUM*/
		mf_HealthAvaliable = mf_HealthMax;
		if (mg_HealthBar) {
			mg_HealthBar.SetActive (false);
		}		
		_defeatMe = false;
		_attackAble = false;
		_player = GameObject.FindGameObjectWithTag ("Player");
		
	}
	
	
	void Update ()
	{
		// A dead enemy, or any game state other than Play, freezes all movement and ray checks.
		if (mEnemyState == eCHARACTERSTATE.Death || b_ISDead || GamePlayManager.Instance.mGameState != eGAME_STATE.Play) {
			return;
		}
		_distFromPlayer = (_player.transform.position - transform.position).magnitude;
        
		RaycastHit _hit;
		
		// Rays start one eighth of a unit above the pivot; forward reach is 1.4 for crocodile and
		// shark, 1.0 for rhino, 0.6 for fox and 0.75 for every other type.
		Vector3 position = transform.position + Vector3.up / 8;
		float EnemyRayLength = 0.75f;
		if (mEnemyType == eENEMY_TYPE.Crocodile || mEnemyType == eENEMY_TYPE.Shark) {
			EnemyRayLength = 1.4f;	
		} else if (mEnemyType == eENEMY_TYPE.Rhino) {
			EnemyRayLength = 1.0f;
		} else if (mEnemyType == eENEMY_TYPE.Fox) {
			EnemyRayLength = 0.6f;
		}
		Debug.DrawRay (position, transform.forward * EnemyRayLength, Color.red);
		
				
		if (!_defeatMe) {
			_relativePosi = _player.transform.position - transform.position;
			Quaternion _rotation = Quaternion.LookRotation (_relativePosi);
			
			// A wall, ground or untagged object in reach, or the player when this enemy does not
			// attack, counts as a front obstacle; a miss or any other tag hands control to
			// PlayerMovement.
			if (Physics.Raycast (position, transform.forward, out _hit,EnemyRayLength)) {
				if (_hit.transform.tag == "Wall") {
					_frontObs = true;
				} else if (_hit.transform.tag == "Player") {
					if (mb_IsWillAttackPlayer) {
						_attackAble = true;
						_frontObs = false;
						// Each frame the enemy turns a fraction Time.deltaTime * _lookSpeed of the
						// way toward the player while attacking.
						transform.rotation = Quaternion.Slerp (transform.rotation, _rotation, Time.deltaTime * _lookSpeed);
						AnimationControl (eCHARACTERSTATE.Attack);
					} else {
						_frontObs = true;	
					}
				} else if (_hit.transform.tag == "Ground" || _hit.transform.tag == "Untagged") {
					_frontObs = true;
				} else {
					PlayerMovement ();
				}
			} else {
				PlayerMovement ();
			}
	
				

			// Side rays reach 2 units, farther than the forward ray, so walls beside the enemy are
			// known before it turns.
			if (Physics.Raycast (position, -transform.right, out _hit, 2)) {
				if (_hit.transform.tag == "Wall") {
					_leftObs = true;
				}
			} else {
				_leftObs = false;
			}

			if (Physics.Raycast (position, transform.right, out _hit, 2)) {
				if (_hit.transform.tag == "Wall") {
					print ("WallOnRight");
					_rightObs = true;
				}
			} else {
				_rightObs = false;
			}
			// Runs after this frame's forward and side flags are set, since its turning depends on
			// all three.
			CheckCollision ();
		} else {
			Defeat ();
		}
	}


    /// <summary>
    /// Keeps the yaw and zeroes pitch and roll, so the enemy stands upright.
    /// </summary>
    void UpdateEnemyYRotationToDefault ()
	{
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);  
    }
	/// <summary>
	/// On the first trigger hit the enemy stops moving and stops attacking; only the guard flag is
	/// cleared after 2 seconds, and Invoke finds enableDefaultMode by its name string, so renaming
	/// that method breaks the call.
	/// </summary>
	void OnFishHitsWithTrigger ()
	{
		if (isInAttackMode) {
			return;	
		}
		if (OldFollowSpeed == 0) {
			OldFollowSpeed = _followSpeed;	
		}
		isInAttackMode = true;
		_followSpeed = 0;
		mb_IsWillAttackPlayer = false;
		Invoke ("enableDefaultMode", 2);
	}

	void enableDefaultMode ()
	{
		isInAttackMode = false;
	}

	/// <summary>
	/// Within 10 units the rigidbody is woken and the enemy runs: non-attackers turn away and flee,
	/// attackers close in until 0.75 units apart. Beyond 10 units the rigidbody goes kinematic and
	/// the enemy idles.
	/// </summary>
	void PlayerMovement ()
	{		
		_relativePosi = -transform.position + _player.transform.position;
		Quaternion _rotation = Quaternion.LookRotation (_relativePosi);
		
		_frontObs = false;
		// Fish and sharks do nothing here unless the player is swimming.
		if (mEnemyType == eENEMY_TYPE.Fish || mEnemyType == eENEMY_TYPE.Shark) {
			if (!CharacterControllerScript.Instance.b_IsSwimming) {
				return;
			}
		}
		
		if (_distFromPlayer <= 10 && _frontObs == false) {
			
			if (GetComponent<Rigidbody>() && GetComponent<Rigidbody>().isKinematic == true) {
				GetComponent<Rigidbody>().isKinematic = false;
			}
			AnimationControl (eCHARACTERSTATE.Running);
			if (!mb_IsWillAttackPlayer) {
				// The vector points from the player to the enemy, so the look rotation faces away
				// and forward movement flees.
				_relativePosi = this.transform.position - _player.transform.position;
				_rotation = Quaternion.LookRotation (_relativePosi);
				
				transform.rotation = Quaternion.Slerp (transform.rotation, _rotation, Time.deltaTime * _lookSpeed);
				transform.Translate (Vector3.forward * Time.deltaTime * _followSpeed);
			} else {
				if(_distFromPlayer>0.75f)
				{
				transform.Translate (Vector3.forward * Time.deltaTime * _followSpeed);
				transform.rotation = Quaternion.Slerp (transform.rotation, _rotation, Time.deltaTime * _lookSpeed);
				}
			}
			// With a follow speed of 2, the speed drops to 0.75 inside 3 units and returns to 2
			// once the player is 3 or more units away.
			if(_distFromPlayer< 3)
				_followSpeed = Mathf.Min (_followSpeed, .75f);
			else if(_followSpeed != mf_OriginalFollowSpeed)
				_followSpeed = mf_OriginalFollowSpeed;
						
		} else if (_distFromPlayer > 10) {
			if (GetComponent<Rigidbody>()) {
				GetComponent<Rigidbody>().isKinematic = true;
			}
			AnimationControl (eCHARACTERSTATE.Idle);				
		}

		
		
	}

    void AnimationControl (eCHARACTERSTATE changeState)
	{
		// Ignores repeat requests, changes other than death during a hit animation, and any change
		// after death, so the death clip is never replaced.
		if (mEnemyState == changeState || (b_IsHitAnimation && changeState != eCHARACTERSTATE.Death) || mEnemyState == eCHARACTERSTATE.Death) {
			return;
		}
		mEnemyState = changeState;
		string animationName = string.Empty;
		
		switch (mEnemyState) {
		case eCHARACTERSTATE.Idle:
			{
				animationName = IdleAniamtion.name;
				break;
			}
		
		case eCHARACTERSTATE.Walking_Front:
			{
				animationName = WalkingAnimation.name;
				break;
			}
		case eCHARACTERSTATE.Attack:
			{
				animationName = AttackAnimation.name;
				break;
			}
		case eCHARACTERSTATE.Death:
			{
				animationName = DeathAnimation.name;
				break;
			}
		case eCHARACTERSTATE.Running:
			{
				animationName = RunningAnimation.name;
				break;
			}
		case eCHARACTERSTATE.GetHit:
			{
				// Only GetHit raises the hit flag; OnHitReduceLife starts the coroutine that
				// lowers it after the clip's length.
				b_IsHitAnimation = true;
				animationName = GetHitAnimation.name;
				break;
			}		
		}
		// Without an Animation component the state still changes, but no clip plays.
		if (mAnimation) {
			mAnimation.CrossFade (animationName);
		}
	}


	/// <summary>
	/// Flees from the player every frame; at 25 units or more it jumps back to its spawn point and
	/// returns to normal behaviour next frame.
	/// </summary>
	void Defeat ()
	{
		_relativePosi = transform.position - _player.transform.position;
		Quaternion _rotation = Quaternion.LookRotation (_relativePosi);
		transform.rotation = Quaternion.Slerp (transform.rotation, _rotation, Time.deltaTime * _lookSpeed);
		transform.Translate (Vector3.forward * Time.deltaTime * _followSpeed);
		
		if (_distFromPlayer >= 25) {
			Debug.Log ("Respawn -- ");
			transform.position = _spawnPosition;
			_defeatMe = false;
		}
	}

	void CheckCollision ()
	{
		
		if (_frontObs && _rightObs) {
			// The enemy turns away from the side wall; when the player's local x is exactly 0 it
			// does not turn.
			_playerSide = transform.InverseTransformPoint (_player.transform.position);
			if (_playerSide.x > 0) {
				// player is to my right
				print ("MoveLeft");
				LeftMove ();
			} else if (_playerSide.x < 0) {
				// player is to my left
				print ("MoveLeft");
				LeftMove ();
			}
		} else if (_frontObs && _leftObs) {
			_playerSide = transform.InverseTransformPoint (_player.transform.position);
			if (_playerSide.x > 0) {
				// player is to my right
				print ("MoveRight");
				RightMove ();
			} else if (_playerSide.x < 0) {
				// player is to my left
				print ("MoveRight");
				RightMove ();
			}
		} else if (_frontObs) {
			_relativePosi = transform.position - _player.transform.position;
			Quaternion _rotation = Quaternion.LookRotation (_relativePosi);
			transform.rotation = Quaternion.Slerp (transform.rotation, _rotation, Time.deltaTime * _lookSpeed);
			transform.Translate (Vector3.forward * Time.deltaTime * _followSpeed);
		}
	}

	/// <summary>
	/// Both solid collisions and triggers from "AttackCollider" count as hits; the half-second
	/// guard in OnHitReduceLife keeps one strike that raises both events from counting twice.
	/// </summary>
	void OnCollisionEnter (Collision _col)
	{
		if (_col.gameObject.tag == "AttackCollider") {
			OnHitReduceLife ();
		}
	}


    void OnTriggerEnter(Collider _col)
    {
		if (_col.gameObject.tag == "AttackCollider" ) {
			OnHitReduceLife ();
		}
		
	}
    
	void Move ()
	{
		transform.Translate (Vector3.forward * Time.deltaTime * _followSpeed); 
	}

	void LeftMove ()
	{
		Quaternion _rotation = Quaternion.LookRotation (-transform.right); 
		transform.rotation = Quaternion.Slerp (transform.rotation, _rotation, Time.deltaTime * _lookSpeed);
	}

	void RightMove ()
	{
		Quaternion _rotation = Quaternion.LookRotation (transform.right);
		transform.rotation = Quaternion.Slerp (transform.rotation, _rotation, Time.deltaTime * _lookSpeed);
	}
	void disbaleGetHit ()
	{
		b_ISGetHit = false;	
	}

	/// <summary>
	/// A jump attack removes half the maximum health and any other strike a third: with a maximum
	/// of 90, two jump attacks or three normal strikes kill. Further hits are ignored for 0.5
	/// seconds and once health reaches zero.
	/// </summary>
	void OnHitReduceLife ()
	{
		
		if (b_ISGetHit) {
			return;
		}
		b_ISGetHit = true;
		Invoke ("disbaleGetHit", 0.5f);
		if (mf_HealthAvaliable > 0) {
			if (CharacterControllerScript.Instance.mCharacterState == eCHARACTERSTATE.JumpAttack) {
				mf_HealthAvaliable -= mf_HealthMax / 2;
			} else {
				mf_HealthAvaliable -= mf_HealthMax / 3;
			}
			// Every damaging hit, fatal or not, raises the level-up value and plays the sound for
			// this type; fish have no sound case and play none.
			GamePlayManager.Instance.IncreaseLevelUpValue (gameObject);
			switch (mEnemyType) {
			case eENEMY_TYPE.Hen:
				SoundManager.mInstance.PlayEffects(eSounds.Hen);
                break;
			case eENEMY_TYPE.Rabbit:
				SoundManager.mInstance.PlayEffects(eSounds.Rabbit);
                break;
			case eENEMY_TYPE.Sheep:
				SoundManager.mInstance.PlayEffects(eSounds.Sheep);
                break;
			case eENEMY_TYPE.Dear_RunningAway:
				SoundManager.mInstance.PlayEffects(eSounds.Dear1);
                break;
			case eENEMY_TYPE.Dear_Attacking:
				SoundManager.mInstance.PlayEffects(eSounds.Dear2);
                break;
			case eENEMY_TYPE.Bear:
				SoundManager.mInstance.PlayEffects(eSounds.Bear);
                break;
			case eENEMY_TYPE.Fox:
				SoundManager.mInstance.PlayEffects(eSounds.Fox);
                break;
			case eENEMY_TYPE.Wolf:
				SoundManager.mInstance.PlayEffects(eSounds.Wolf);
                break;
			case eENEMY_TYPE.Crocodile:
				SoundManager.mInstance.PlayEffects(eSounds.Crocodile);
                break;            
			case eENEMY_TYPE.Shark:
				SoundManager.mInstance.PlayEffects(eSounds.Shark);
                break;
			case eENEMY_TYPE.Rhino:
				SoundManager.mInstance.PlayEffects(eSounds.Rhino);
                break;
			case eENEMY_TYPE.Hippo:
				SoundManager.mInstance.PlayEffects(eSounds.Hippo);
                break;
			} 
			
			// Health is clamped to zero so that overkill damage never leaves a negative value.
			if (mf_HealthAvaliable <= 0) {
				if (mg_HealthBar) {
					mg_HealthBar.SetActive (false);
				}
				mf_HealthAvaliable = 0;
				OnDeathChangeProperties ();
			} else {
				// Fleeing types gain 0.1 speed for each hit they survive.
				if (mEnemyType == eENEMY_TYPE.Rabbit || mEnemyType == eENEMY_TYPE.Sheep || 
					mEnemyType == eENEMY_TYPE.Dear_RunningAway) {
					_followSpeed += 0.1f;
				}
				GameObject _HitFx = (GameObject)Instantiate (GamePlayManager.Instance.mg_HitParticle);
				_HitFx.transform.position = transform.position + new Vector3 (0, .5f, 0);
				// The lost fraction is used here only for the log line.
				float healthLost = 1 - (mf_HealthAvaliable / mf_HealthMax);
				Debug.Log ("Health bar -- " + healthLost);
				AnimationControl (eCHARACTERSTATE.GetHit);
				// Waiting for the clip's own length keeps other animation changes blocked exactly
				// while it plays.
				StartCoroutine (BackToIdleAnimation (GetHitAnimation.length));

				
			} 
		}
		
	
	}

	/// <summary>
	/// Death marks the enemy dead, plays its clip, and turns it into a static "Food" trigger on
	/// layer 0 with this script disabled. Fish are destroyed; sharks have their animation stopped.
	/// </summary>
	void OnDeathChangeProperties ()
	{
		b_ISDead = true;
		AnimationControl (eCHARACTERSTATE.Death);

		if(mEnemyType == eENEMY_TYPE.Fish)
			GetComponent<EnemyRespawnController>().DestroyAfterEatting();
		if (mEnemyType == eENEMY_TYPE.Shark) {
			mAnimation.enabled = false;
		}
		Destroy (GetComponent<Rigidbody>() );
		gameObject.tag = "Food";
		gameObject.layer = 0;
		gameObject.GetComponent<Collider>().isTrigger = true;
		GetComponent<EnemyAI>().enabled = false;
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL)
		{
			g_Level = GameObject.Find("Level");
			// The enemy count is read before OnEnemyDie is told, so the cinematic and level-up
			// sound play only when more than one enemy was counted.
			if(g_Level.GetComponent<LevelDataManager>().mi_TotalEnemyCount>1)
			{
				GamePlayManager.Instance.StartCinematicEffect();	
				SoundManager.mInstance.PlayEffects(eSounds.LevelUp);
			}
			g_Level.GetComponent<LevelDataManager>().OnEnemyDie(gameObject);
		}
		else{
			GamePlayManager.Instance.StartCinematicEffect();
			// In other modes the placement handler gets the dead enemy back so it can reuse its
			// spawn marker.
			EnemyPlacementHandler.Instance.OnEnemyDie(gameObject);
		}
	}
	
    IEnumerator BackToIdleAnimation (float delayTime)
	{
		// Only the hit flag is cleared; mEnemyState stays GetHit until the next AnimationControl
		// call changes it.
		yield return new WaitForSeconds (delayTime);
		b_IsHitAnimation = false;
        
	}
}
