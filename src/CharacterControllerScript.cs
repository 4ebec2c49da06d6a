/*
 * Drives a player-controlled animal through Unity's CharacterController. Each frame, Update reads
 * cross-platform input, turns the vertical axis into camera-relative movement with smoothing,
 * gravity and jumping, moves the controller, picks an animation state, and drains or restores
 * energy, thirst, hunger and health. Timed actions (attack, howl, drink, eat, getting hit) set a
 * busy flag, switch the clip through ChangeAnimation, and a coroutine clears the flag after a
 * fixed delay. While any of those flags is set, movement is skipped. Stat maxima come from the
 * stored level and the Change*Property methods clamp every change. Trigger callbacks toggle
 * swimming and food availability, and OnEnemyHitting applies damage scaled by enemy type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Guarantees the CharacterController that Awake fetches and that every Move call in Update uses.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class CharacterControllerScript : Animals {

	#region character properties
	[HideInInspector]
	public eCHARACTERSTATE mCharacterState = eCHARACTERSTATE.Running;
	/// <summary>
	/// Set in Awake. The stat methods write through this reference rather than through this, so
	/// with two instances the last one to wake receives every change.
	/// </summary>
	public static CharacterControllerScript Instance;
	/// <summary>
	/// Legacy Animation component whose clip states are looked up by clip name. ChangeAnimation
	/// skips playback when it is null.
	/// </summary>
	public Animation  m_Animation;
	public AnimationClip IdleAnimation;
	public AnimationClip Walk_FrontAniamtion;
	public AnimationClip Walk_BackAniamtion;
	public AnimationClip RunAnimation;

	public AnimationClip JumpAniamtion;
	public AnimationClip DrinkAnimation;
	public AnimationClip EatAniamtion;
	public AnimationClip DeathAniamtion;
	public AnimationClip AttackAniamtion;
	public AnimationClip JumpAttackAnimation;
	public AnimationClip HowlingAnimation;
	public AnimationClip PissingAnimation;
	public AnimationClip DiggingAniamtion;
	public AnimationClip SmellingAnimation;

	public AnimationClip GoTORestAnimation;
	public AnimationClip RestAniamtion;
	public AnimationClip StandUpAnimation;
	public AnimationClip GoTOSleepAnimation;
	public AnimationClip SleepAniamtion;
	public AnimationClip WakeUpAnimation;

	public AnimationClip GetHitAnimation;

	public GameObject mg_ParticleEat;
	public float mf_RotationSpeed=1.0f;
	public float mf_SpeedSmoothing=1.0f;
	[SerializeField]
	private Collider mc_StandAttack;
	[SerializeField]
	private Collider mc_JumpAttack;

	/// <summary>
	/// Copied into Time.timeScale every Update. At 0, deltaTime is 0, so movement, timers and
	/// WaitForSeconds delays all stop.
	/// </summary>
	[Range(0.0f, 1.0f)]
	public float gameTimeScale; 

	/// <summary>
	/// Toggled only by RunningHandler, which also doubles or halves gravity, so the flag and
	/// gravity must change together.
	/// </summary>
	public bool mb_IsRuningEnable=true;//true if player is running

	/// <summary>
	/// Seconds of forward or back input between footstep sounds.
	/// </summary>
	private float mf_SoundTargetTimer=5f; 
	#endregion

	#region Gameplay Properties

	/// <summary>
	/// Normalized horizontal heading, turned gradually toward the camera-relative input in
	/// SmoothMovement.
	/// </summary>
	private Vector3 mv_MoveDirection= Vector3.zero;
	/// <summary>
	/// Grows only while airborne with input and is added to each frame's velocity.
	/// </summary>
	private Vector3 mv_InAirVelocity= Vector3.zero;
	private bool mb_MovingBack= false;
	private bool mb_IsMoving= false;
	/// <summary>
	/// Lerped toward the run or walk target speed each grounded frame.
	/// </summary>
	private float mf_CharacterCurrentMoveSpeed;	
	private bool isJumping= false;
	private float mf_InAirControlAcceleration;

	private CharacterController m_Controller;
	/// <summary>
	/// Flags returned by the last Move, so isGrounded reports the previous frame's contact.
	/// </summary>
	private CollisionFlags _CharacterCollisionFlag;

	private GameObject mg_DrinkWaterButton;
	private GameObject mg_EatingButton;
	private GameObject mg_EatProgressBar;
	private GameObject mg_EatUIHandler;

	/// <summary>
	/// Vertical input axis. It is only re-read when not howling, so during a howl the last value is
	/// kept.
	/// </summary>
	private float v;
	private float h;
	[SerializeField]
	private Texture[] RunWalkImg;
	private float mf_SoundTimer;

	/// <summary>
	/// Idle seconds counted by CheckForRest. Every state change in ChangeAnimation resets it.
	/// </summary>
	public float f_idleTimer;
	/// <summary>
	/// After 30 idle seconds the character lies down.
	/// </summary>
	private float f_idleTargetTimer=30;
	/// <summary>
	/// While true, Update does not move the controller, and input that would move, howl or attack
	/// calls GetUp instead.
	/// </summary>
	private bool b_IsTakingRest= false;
	private bool isSleeping=false;
	/// <summary>
	/// Keeps GetUp from restarting the stand-up sequence every frame during its half-second delay.
	/// </summary>
	private bool b_IsStandUpInitiated =false;

	[Space(30)]
	public float mf_VerticalJumpSpeed= 0;
	private bool b_CanJump= false;
	private bool b_IsJumpInitiated= false;
	private bool isAnimationJumpStarted= false;

	private bool b_CanAttack;
	private bool mb_IsAttacking =false;
	private bool b_CanEat= false;
	private bool mb_IsEating= false;
	private GameObject mg_EatableObject;

	/// <summary>
	/// Seconds the first touch has been held on the eat button. Eating starts once it exceeds
	/// f_EatTouchTargetTimer.
	/// </summary>
	private float f_EatTouchTimer=0f;
	private float f_EatTouchTargetTimer=1f;

	/// <summary>
	/// Armed when a touch begins on the visible eat button and cleared on release, after an eat, or
	/// on leaving the food.
	/// </summary>
	private bool b_IsEnableEating= false;

	private Rect mr_EatProgressBar;
	private Rect  mr_EatProgressBarDefaultRect;

	/// <summary>
	/// Grows by 5 per held frame. The bar shows progress / 60 * 100 capped at 100, so 12 frames
	/// give 60 units and a full bar.
	/// </summary>
	private float mf_EatProgress=0.0f;
	private float mf_EatProgressMax=60.0f;

	private bool b_canPiss=false;
	private bool mb_IsPissing= false;

	private bool b_CanHowl=false;
	private bool mb_IsHowling= false;

	private bool b_CanDrink=false;
	private bool mb_IsDrinking= false;

	/// <summary>
	/// True for 0.75 seconds after an accepted hit, which blocks movement through
	/// CheckForEnablingIdleAnimation.
	/// </summary>
	private bool b_IsGettingHit= false;

	[HideInInspector]
	public bool b_IsSwimming= false;

	private GameObject mAttackingEnemy;
	private float _PreviousTimeHit=0;
	/// <summary>
	/// Hits before this time are ignored. Each accepted hit pushes it 2 seconds ahead.
	/// </summary>
	private float _NextAttackTime=0;
	#endregion




	#region default unity functions


	void Awake(){
		// Instance must be set before SetAnimalPropertiesOnStart, which writes stats through it.
		Instance = this;
		m_Controller = GetComponent<CharacterController>();
		// The initial heading is the object's own forward direction in world space.
		mv_MoveDirection = transform.TransformDirection(Vector3.forward);
		SetAnimalPropertiesOnStart();
		ChangeAnimation(eCHARACTERSTATE.Idle);
	}

	/// <summary>
	/// Maxima depend on the stored level, and any level outside 1 to 7 uses the level 7 values,
	/// including the 0 that PlayerPrefs returns for a missing key. Each current value then starts
	/// at half its maximum. Example: level 2 starts with energy 50 of 100 and health 15 of 30.
	/// </summary>
	public override void SetAnimalPropertiesOnStart ()
	{
		mi_CharacterLevel = PlayerPrefs.GetInt(GlobalVariables.g_sCurrentWolfLevel);
		switch(mi_CharacterLevel)
		{
		case 1:
			mf_EnergyMax=50.0f;
			mf_HealthMax=10f;
			mf_HungryMax=10.0f;
			mf_ThirstyMax=50.0f;
			break;
		case 2:
			mf_EnergyMax=100.0f;
			mf_HealthMax=30f;
			mf_HungryMax=10.0f;
			mf_ThirstyMax=50.0f;
			break;
		case 3:
			mf_EnergyMax=150.0f;
			mf_HealthMax=5f;
			mf_HungryMax=10.0f;
			mf_ThirstyMax=50.0f;
			break;
		case 4:
			mf_EnergyMax=200.0f;
			mf_HealthMax=100f;
			mf_HungryMax=10.0f;
			mf_ThirstyMax=50.0f;
			break;
		case 5:
			mf_EnergyMax=300.0f;
			mf_HealthMax=200f;
			mf_HungryMax=10.0f;
			mf_ThirstyMax=50.0f;
			break;
		case 6:
			mf_EnergyMax=400.0f;
			mf_HealthMax=350f;
			mf_HungryMax=10.0f;
			mf_ThirstyMax=50.0f;
			break;
		case 7:
			mf_EnergyMax=500.0f;
			mf_HealthMax=400f;
			mf_HungryMax=10.0f;
			mf_ThirstyMax=50.0f;
			break;
		default:
			mf_EnergyMax=500.0f;
			mf_HealthMax=400f;
			mf_HungryMax=10.0f;
			mf_ThirstyMax=50.0f;
			break;
		}
		mf_EnergyAvaliable= mf_EnergyMax/2.0f;
		// Writing through Instance equals writing to this only because Awake assigns Instance just
		// before this call.
		CharacterControllerScript.Instance.mf_HealthAvaliable= CharacterControllerScript.Instance.mf_HealthMax/2.0f;
		CharacterControllerScript.Instance.mf_ThirstyAvaliable= CharacterControllerScript.Instance.mf_ThirstyMax/2.0f;
		CharacterControllerScript.Instance.mf_HungryAvaliable= CharacterControllerScript.Instance.mf_HungryMax/2.0f;
	}

	/// <summary>
	/// Fetches the shared UI objects from GamePlayManager's singleton, then hides the drink button
	/// and the eat UI.
	/// </summary>
	void Start(){
		mg_DrinkWaterButton = GamePlayManager.Instance.mg_DrinkingWater;
		mg_EatingButton =GamePlayManager.Instance.mg_EatingButton;
		mg_EatUIHandler=GamePlayManager.Instance.mg_EatUIHandler;

		mg_EatProgressBar = GamePlayManager.Instance.mg_EatProgressBar;
		mr_EatProgressBar = mg_EatProgressBar.guiTexture.pixelInset;

		// Keeps the bar's original inset. The working copy starts from the same rect.
		mr_EatProgressBarDefaultRect = mr_EatProgressBar;
		resetProgressBarToZero();

		if(mg_DrinkWaterButton){
			mg_DrinkWaterButton.guiTexture.enabled=false;
		}
		
		if(mg_EatUIHandler){
			mg_EatUIHandler.SetActive(false);
		}
	}


	void Update(){

		// Applied before the game-state check, so the time scale is enforced even outside play.
		Time.timeScale=gameTimeScale;

		// Outside play the character is forced to Idle once, and input, movement and stat drain
		// all stop.
		if(GamePlayManager.Instance.mGameState!=eGAME_STATE.Play){
			if(mCharacterState!=eCHARACTERSTATE.Idle)
			{
				ChangeAnimation(eCHARACTERSTATE.Idle);
			}
			return;
		}



		if(!mb_IsHowling){
			v= CrossPlatformInput.GetAxis("Vertical");
			h = CrossPlatformInput.GetAxis("Horizontal");
			// GetButtonDown is true only on the press frame, so each press triggers at most one
			// jump attempt.
			b_CanJump = CrossPlatformInput.GetButtonDown("Jump");

			if(!mb_IsEating && !mb_IsDrinking){
				// While eating or drinking, attack input is not sampled and b_CanAttack keeps its
				// previous value.
				b_CanAttack= CrossPlatformInput.GetButtonDown("Attack");
			}
		}

		// Howl and drink input are sampled only when standing still (both axes within 0.05) and
		// not jumping.
		if(Mathf.Abs(v) <= 0.05f && Mathf.Abs(h) <= 0.05f && !isJumping){
			if(!mb_IsDrinking && !mb_IsEating){
				b_CanHowl = CrossPlatformInput.GetButtonDown("Howl");
			}

			if(!mb_IsEating && !mb_IsHowling){
				b_CanDrink = CrossPlatformInput.GetButtonDown("DrinkWater");
			}
		}

		if(CrossPlatformInput.GetButtonDown("EnableRun")){
			RunningHandler();
		}
		// The footstep timer advances only with forward or back input above 0.1.
		if(Mathf.Abs(v) > 0.1){
				mf_SoundTimer+=Time.deltaTime;
				if(mf_SoundTimer > mf_SoundTargetTimer){
						playPlayerRunningSound();
				}
		}


		// SmoothMovement and ApplyGravity use the previous Move's ground flag. ApplyJump runs
		// after gravity, so a launch speed set on the ground is not zeroed in the same frame.
		SmoothMovement();
		ApplyGravity();
		ApplyJump();
		if(CheckForEnablingIdleAnimation()){
			if(!b_IsTakingRest)
			{
				// Combines heading times speed, vertical speed and air velocity, scales by
				// deltaTime, and stores the returned flags for the next frame's ground test.
				Vector3 velocity = mv_MoveDirection * mf_CharacterCurrentMoveSpeed + new Vector3(0,mf_VerticalJumpSpeed,0) + mv_InAirVelocity;
				velocity *= Time.deltaTime;
				_CharacterCollisionFlag=m_Controller.Move(velocity);
			}


			// Animations are chosen only when not jumping or attacking, so those clips are not
			// interrupted.
			if(!isJumping && !mb_IsAttacking)
			{
				if(Mathf.Abs(h) <0.05f && Mathf.Abs(v) < 0.05f)
				{
					if(!b_IsTakingRest)
					{
						ChangeAnimation (eCHARACTERSTATE.Idle);
						CheckForRest();
					}
				}
				else{
					if(!b_IsTakingRest)
					{
						// Backward input (v below -0.2) always uses the walk-back clip, even with
						// running enabled.
						if(mb_IsRuningEnable && !mb_MovingBack){
							ChangeAnimation (eCHARACTERSTATE.Running);
						}
						else if(mb_MovingBack)
						{
							ChangeAnimation (eCHARACTERSTATE.Walking_Back);
						}
						else{
							ChangeAnimation (eCHARACTERSTATE.Walking_Front);
						}
					}
					else{
						// Any stick input while resting starts standing up instead of moving.
						GetUp();
					}
				}
			}
		}

		RotationHandler();


		// These per-frame changes are not scaled by deltaTime. Running with forward input costs
		// 0.001 energy per frame here, plus 0.05 in SmoothMovement when grounded. Otherwise energy
		// regains 0.001. Thirst falls 0.00003 per frame when running and 0.00001 when not.
		if(mb_IsRuningEnable && Mathf.Abs(v)>0.05f){
			ChangeThirstProperty(-0.00002f);
			ChangeEnergyProperty(-0.001f);
		}
		else{
			ChangeEnergyProperty(0.001f);
		}
		ChangeHungryProperty(-0.0001f);
		ChangeThirstProperty(-0.00001f);

		if(b_CanHowl )
		{
			if(!b_IsTakingRest)
			{
				Howling();
			}
			else{
				GetUp();
			}
		}
		
		if(b_CanDrink)
		{
			DrinkingWater();
		}

		if(b_CanAttack)
		{
			if(!b_IsTakingRest)
			{
				Attack();
			}
			else{
				GetUp();
			}
		}


		// The eat button is polled by touch every frame, after all other actions.
		CheckForTouchAndHoldEatButton();
	}

	/// <summary>
	/// Returns false while howling, eating, drinking or being hit, which makes Update skip both the
	/// move and the animation choice.
	/// </summary>
	bool CheckForEnablingIdleAnimation()
	{
		bool toret= true;
		if((mb_IsHowling || mb_IsEating || mb_IsDrinking || b_IsGettingHit ))
		{
			toret = false;
		}

		return toret;
	}
	#endregion

	/// <summary>
	/// Looks up the object named EnableRun on every call, so that object must exist and carry a
	/// GUITexture.
	/// </summary>
	void ChangeRunWalkImage()
	{
		if(mb_IsRuningEnable){
			GameObject.Find("EnableRun").guiTexture.texture=RunWalkImg[1];
		}
		else{
			GameObject.Find("EnableRun").guiTexture.texture=RunWalkImg[0];
		}
	}

	/// <summary>
	/// Running cannot be switched on with less than 0.1 energy, but it can always be switched off.
	/// Example: gravity 20 becomes 40 when running turns on and returns to 20 when it turns off.
	/// The swimming early return skips both the image and the gravity change, so the pair stays
	/// balanced.
	/// </summary>
	void RunningHandler(){
		if(!mb_IsRuningEnable && Instance.mf_EnergyAvaliable < 0.1f){
			return;
		}
		mb_IsRuningEnable = !mb_IsRuningEnable;

		// In water the flag flips straight back off, and nothing else changes.
		if(mb_IsRuningEnable && b_IsSwimming)
		{
			mb_IsRuningEnable=false;
			return;
		}
		ChangeRunWalkImage();
		if(mb_IsRuningEnable){
			mf_Gravity *=2.0f;
		}
		else{
			mf_Gravity /=2.0f;
		}
	}

	/// <summary>
	/// Horizontal input turns the body 30 degrees per second. Values within 0.1 of zero do nothing.
	/// </summary>
	void RotationHandler()
	{
		float rotationAngle=30f;
		if(Mathf.Abs(h)<0.1f){
			return;
		}

		if(h<-0.1f){
			transform.Rotate(0,-rotationAngle*Time.deltaTime,0);
		}
		else{
			transform.Rotate(0,rotationAngle*Time.deltaTime,0);
		}

	}

	void SmoothMovement(){
		Transform cameraTransform = Camera.main.transform;
		bool grounded = isGrounded();

		// Forward vector relative to the camera along the x-z plane	
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		// Flattening to the x-z plane keeps camera pitch from tilting the movement. A
		// straight-down camera yields a zero vector.
		forward.y = 0;
		forward = forward.normalized;

		// Back movement needs v below -0.2, while mb_IsMoving needs only 0.1 on either axis.
		if(v < -0.2f ){
			mb_MovingBack= true;
		}	
		else{
			mb_MovingBack=false;
		}

		bool prevMoving = mb_IsMoving;
		mb_IsMoving = Mathf.Abs (v) > 0.1f || Mathf.Abs(h) > 0.1f;
		
		// Only the vertical axis drives travel. The horizontal axis turns the body in
		// RotationHandler instead.
		Vector3 targetDirection = v * forward ;
		
		if(grounded)
		{

			if(targetDirection != Vector3.zero)
			{
				// The max turn in radians is deltaTime * mf_RotationSpeed * Rad2Deg. With speed 1
				// at 60 fps that is about 0.95 radians per frame. The large magnitude limit lets
				// the length change freely before renormalizing.
				mv_MoveDirection = Vector3.RotateTowards(mv_MoveDirection, targetDirection, Time.deltaTime * mf_RotationSpeed*Mathf.Rad2Deg,1000);			
				mv_MoveDirection = mv_MoveDirection.normalized;
			}		

			// Lerp fraction per frame. Example: smoothing 1 at deltaTime 0.016 closes 1.6% of the
			// gap to the target speed.
			float curSmooth = mf_SpeedSmoothing * Time.deltaTime;
			
			// The base target equals the absolute value of v, capped at 1 because forward is
			// normalized, then scaled by run or walk speed.
			float targetSpeed=Mathf.Min (targetDirection.magnitude , 1.0f);
			if(mb_IsRuningEnable && !mb_MovingBack && Mathf.Abs(v)>0.05f){
				// Running on the ground costs 0.05 energy per frame. Below 0.01 energy it is
				// clamped to 0 and RunningHandler switches to walking, which the low-energy guard
				// allows because running is on.
				ChangeEnergyProperty(-0.05f);
				targetSpeed*= Instance.mf_RunSpeed;
				if(Instance.mf_EnergyAvaliable <0.01){
					Instance.mf_EnergyAvaliable=0;
					//if user er low on energy , character should be walking
					RunningHandler();
				}

			}
			else{
				targetSpeed*= Instance.mf_WalkSpeed;
			}				

			mf_CharacterCurrentMoveSpeed = Mathf.Lerp(mf_CharacterCurrentMoveSpeed, targetSpeed, curSmooth);
			
		} 
		else if(mb_IsMoving)
		{
			// Sideways-only input adds nothing here, because targetDirection is zero when v is
			// zero.
			mv_InAirVelocity += targetDirection.normalized * Time.deltaTime *  mf_InAirControlAcceleration;		
		}

	}

	/// <summary>
	/// When busy it returns without resetting the timer, so a sound plays on the first eligible
	/// frame afterward.
	/// </summary>
	void playPlayerRunningSound(){
		if(mb_IsEating || mb_IsDrinking || mb_IsHowling || b_IsGettingHit || b_IsTakingRest){
			return;
		}

		mf_SoundTimer=0;
		if(mb_IsRuningEnable){
			SoundManager.mInstance.PlayPlayerEffects(eSounds.Wolf_Run);
		}		
		else{
			SoundManager.mInstance.PlayPlayerEffects(eSounds.Wolf_Walk);
		}
	}

	/// <summary>
	/// Called during Move. Touching a Ground-tagged collider ends the jump unless b_IsJumpInitiated
	/// is set.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit){

		if(hit.transform.tag=="Ground" && isJumping && !b_IsJumpInitiated){
			isJumping=false;
			return;
		}
	}


	#region player Movement
	bool isGrounded() {
		// Masks the CollidedBelow bit from the last Move's flags.
		return (_CharacterCollisionFlag & CollisionFlags.CollidedBelow) != 0;
	}

	/// <summary>
	/// Example: gravity 20 at deltaTime 0.02 lowers vertical speed by 0.4 each airborne frame.
	/// </summary>
	void ApplyGravity(){
		if (isGrounded()){
			mf_VerticalJumpSpeed =0;
		}else {
			mf_VerticalJumpSpeed-=Instance.mf_Gravity * Time.deltaTime;
		}
	}
	#endregion

	#region player idle rest

	/// <summary>
	/// Called on each idle frame. Repeated ChangeAnimation(Idle) calls return early, so the idle
	/// timer keeps growing until 30 seconds trigger the GoToRest clip, followed 0.5 seconds later
	/// by Rest.
	/// </summary>
	void CheckForRest()
	{
		if(b_IsSwimming || GlobalVariables.mGameTheme == eGAME_THEME.WATER){
			return;//if character is swimming or in water zone , he wont rest
		}
		f_idleTimer +=Time.deltaTime;
		b_IsStandUpInitiated=false;
		if(f_idleTimer >= f_idleTargetTimer)
		{
			isSleeping=false;
			int randIndex= Random.Range(0,2);
			if(randIndex==0)
			{
				isSleeping=true;
			}
			isSleeping=false;
			b_IsTakingRest= true;
			f_idleTimer=0;
			ChangeAnimation(eCHARACTERSTATE.GoToRest);
			// Started by name so GetUp can stop it by name if the character is roused during the
			// lie-down delay.
			StartCoroutine("TakeRest", 0.5f);
		}
	}

	/// <summary>
	/// Plays the stand-up clip once, then clears the rest state 0.5 seconds later through Invoke.
	/// b_IsTakingRest stays true until then, so the character does not move meanwhile.
	/// </summary>
	void GetUp()
	{
		if(b_IsStandUpInitiated)
		{
			return;
		}
		b_IsStandUpInitiated=true;
		StopCoroutine("TakeRest");
		ChangeAnimation(eCHARACTERSTATE.StandUp);
		Invoke("changeRestToMove",0.5f);
	}

	/// <summary>
	/// Ends resting, so Update resumes moving and choosing animations.
	/// </summary>
	void changeRestToMove()
	{

		f_idleTimer=0;
		b_IsTakingRest= false;
		b_IsStandUpInitiated=false;
	}

	/// <summary>
	/// Switches from the lie-down clip to the resting loop after the delay.
	/// </summary>
	IEnumerator TakeRest(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		ChangeAnimation(eCHARACTERSTATE.Rest);
	}
	#endregion


	#region player Character Actions
	/// <summary>
	/// No jump while swimming, already jumping, attacking or moving back. Launch speed is sqrt(2 *
	/// gravity * height). Example: height 2 and gravity 20 give about 8.94. Rest is cleared
	/// directly without the stand-up clip.
	/// </summary>
	void ApplyJump()
	{
		if(b_IsSwimming){
			return;
		}
		if (b_CanJump && !isJumping && !mb_IsAttacking && !mb_MovingBack)
		{
			isJumping = true;

			SoundManager.mInstance.PlayEffectsButton();

			b_IsTakingRest= false;
			isAnimationJumpStarted =false;
			ChangeAnimation(eCHARACTERSTATE.Jumping);
			mf_VerticalJumpSpeed = Mathf.Sqrt(Instance.mf_JumpHeight * Instance.mf_Gravity * 2);
		}
	}

	/// <summary>
	/// Sets the same launch speed after waitTime unless isAnimationJumpStarted is already set, then
	/// clears b_IsJumpInitiated one second later.
	/// </summary>
	IEnumerator JumpVelocity(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if(!isAnimationJumpStarted){
			isAnimationJumpStarted=true;
			mf_VerticalJumpSpeed = Mathf.Sqrt(Instance.mf_JumpHeight * Instance.mf_Gravity * 2);			
		}
		yield return new WaitForSeconds(1.0f);
		b_IsJumpInitiated=false;
	}

	/// <summary>
	/// A new attack starts only after the previous one's 0.75 seconds end. The stand-attack
	/// collider is active for that window.
	/// </summary>
	void Attack()
	{
		if(!mb_IsAttacking){
			SoundManager.mInstance.PlayPlayerEffects(eSounds.Wolf_Attack);
			mb_IsAttacking =true;
			mc_StandAttack.enabled = true;
			ChangeAnimation(eCHARACTERSTATE.Attack);
			StartCoroutine(disableAttack(0.75f));
            
		}
	}
	
	/// <summary>
	/// Holds the attacking flag and JumpAttack clip for one second.
	/// </summary>
	void JumpAttack()
	{
		mb_IsAttacking =true;
		ChangeAnimation(eCHARACTERSTATE.JumpAttack);
		StartCoroutine(disableAttack(1.0f));
        
	}
	
	/// <summary>
	/// Disables both attack colliders and clears the flag, so Update can choose movement animations
	/// again.
	/// </summary>
	IEnumerator disableAttack(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		mb_IsAttacking =false;
		mc_StandAttack.enabled=false;
		mc_JumpAttack.enabled=false;
		ChangeAnimation(eCHARACTERSTATE.Idle);
	}
	
	/// <summary>
	/// Restores an eighth of max hunger and a sixteenth of max energy. Example: at level 1 that is
	/// +1.25 of 10 and +3.125 of 50. The particle spawns one unit in front, and the eat state lasts
	/// one second.
	/// </summary>
	void Eating()
	{
		if(!mb_IsEating){
			ChangeHungryProperty(mf_HungryMax/8f);
			ChangeEnergyProperty(mf_EnergyMax/16.0f);
			mb_IsEating =true;
			GameObject mg_tempParticle =Instantiate(mg_ParticleEat) as GameObject;
			mg_tempParticle.transform.position= transform.position+transform.forward;
			ChangeAnimation(eCHARACTERSTATE.Eating);
			StartCoroutine(disableEating(1.0f));
		}
	}
	
	IEnumerator disableEating(float delayTime)
	{
		// The bitten carcass is kept, as leaving its trigger during the delay clears mg_EatableObject.
		GameObject eatenObject = mg_EatableObject;
		yield return new WaitForSeconds(delayTime);
			mb_IsEating =false;
			// Each bite calls EatAnimal. The UI is hidden once the carcass's eat count drops to
			// zero or below.
			eatenObject.GetComponent<EnemyRespawnController>().EatAnimal();
			ChangeAnimation(eCHARACTERSTATE.Idle);
			if(eatenObject.GetComponent<EnemyRespawnController>().mi_EatCount <=0)
			{
				mg_EatableObject = null;
				mg_EatUIHandler.SetActive(false);
				mg_EatingButton.guiTexture.enabled=false;
			}
	}

	/// <summary>
	/// Only the first touch counts. Began on the shown button arms eating, and Ended on the button
	/// disarms it. While armed, a held touch on the button adds time and 5 progress units per
	/// frame. After more than one second it eats once and disarms, so each bite needs a new touch.
	/// Any other touch case resets the timer.
	/// </summary>
	void CheckForTouchAndHoldEatButton(){
		Touch[] touches = Input.touches;
		if(touches.Length > 0)
		{
			if(touches[0].phase ==TouchPhase.Began)
			{
					// Only the first touch is checked against the eat button, and only while it is shown.
					if(mg_EatingButton.guiTexture.enabled && mg_EatingButton.guiTexture.GetScreenRect().Contains(touches[0].position))
					{
						Debug.Log("Start Eat Touch -- ");
						f_EatTouchTimer = 0f;
						b_IsEnableEating=true;
						return ;
					}
			}

			if(touches[0].phase ==TouchPhase.Ended)
			{
					if(mg_EatingButton.guiTexture.GetScreenRect().Contains(touches[0].position))
					{
						Debug.Log("End Eat Touch -- ");
						f_EatTouchTimer = 0f;
							b_IsEnableEating=false;
						return ;
					}
			}

			if(touches[0].phase == TouchPhase.Stationary || touches[0].phase ==TouchPhase.Moved )
			{
					if(mg_EatingButton.guiTexture.GetScreenRect().Contains(touches[0].position) && b_IsEnableEating)
					{
						f_EatTouchTimer+=Time.deltaTime;
						EatingProgressBar();
						if(!mb_IsEating && f_EatTouchTimer>f_EatTouchTargetTimer){
							f_EatTouchTimer =0;
							Debug.Log("Enable Eating -- ");
							b_CanEat = true;
							Eating();
							b_IsEnableEating=false;
							resetProgressBarToZero();
						}
						return ;
					}
				}

			f_EatTouchTimer=0;
		}
		else{
			f_EatTouchTimer =0;
		}
	}

	/// <summary>
	/// Shows the bar at 0%. The null check lets Start call this even when no bar object was found.
	/// </summary>
	void resetProgressBarToZero(){
		mf_EatProgress=0.0f;
		if(mg_EatProgressBar){
			mg_EatProgressBar.GetComponent<GUIProgressBar>().mf_Percentage=Mathf.Min(mf_EatProgress/mf_EatProgressMax *100.0f , 100);
		}
	}
	/// <summary>
	/// Adds a fixed 5 units per call regardless of frame time. At 60 fps the bar is full after 12
	/// frames, before the one-second hold completes.
	/// </summary>
	void EatingProgressBar(){
		mf_EatProgress+=5.0f;
		Debug.Log("eat Percnetage -- "+(Mathf.Min(mf_EatProgress/mf_EatProgressMax *100.0f , 100)));
		mg_EatProgressBar.GetComponent<GUIProgressBar>().mf_Percentage=(Mathf.Min(mf_EatProgress/mf_EatProgressMax *100.0f , 100));
		
	}
	
	/// <summary>
	/// Holds the Pissing state for one second. ChangeAnimation gives that state the Idle clip.
	/// </summary>
	void Pissing()
	{
		if(!mb_IsPissing)
		{
			ChangeAnimation(eCHARACTERSTATE.Pissing);
			mb_IsPissing=true;
			StartCoroutine(disablePissing(1.0f));
		}
	}
	
	IEnumerator disablePissing(float delayTime)
	{		
		yield return new WaitForSeconds(delayTime);
		
		mb_IsPissing=false;
		ChangeAnimation(eCHARACTERSTATE.Idle);		
	}
	
	/// <summary>
	/// Needs both the howl press and no howl in progress. The howl clip plays at double speed and
	/// the howling flag lasts 1.9 seconds, during which input is not read.
	/// </summary>
	void Howling()
	{
		if(b_CanHowl && !mb_IsHowling)
		{
			mb_IsHowling=true;
			SoundManager.mInstance.PlayPlayerEffects(eSounds.Wolf_Howling);
			Debug.Log("Enable Howling Animation--");
			ChangeAnimation(eCHARACTERSTATE.Howling);
			StartCoroutine(disableHowling(1.9f));
		}
		
	}
	
	IEnumerator disableHowling(float sec)
	{
		yield return new WaitForSeconds(sec);
		ChangeAnimation(eCHARACTERSTATE.Idle);
		mb_IsHowling=false;
		Debug.Log("Disable Howling");
	}
	
	/// <summary>
	/// Adds a quarter of max thirst, clamped by ChangeThirstProperty. Example: max 50 at 45 gives
	/// 57.5, clamped to 50. The drinking flag lasts one second.
	/// </summary>
	void DrinkingWater()
	{
		if(!mb_IsDrinking)
		{
			mb_IsDrinking=true;
			Debug.Log("IS Drinking -- ");
			ChangeAnimation(eCHARACTERSTATE.DrinkingWater);
			if(mf_ThirstyAvaliable < mf_ThirstyMax){
				ChangeThirstProperty(mf_ThirstyMax/4.0f);
			}
			StartCoroutine(disableWaterDrinking(1f));
		}
	}
	
	
	IEnumerator disableWaterDrinking(float delayTimer)
	{
		yield return new WaitForSeconds(delayTimer);
		Debug.Log("Disable Drinking -- ");
		ChangeAnimation(eCHARACTERSTATE.Idle);
		mb_IsDrinking=false;
	}

	/// <summary>
	/// Ends the hit window that blocks movement.
	/// </summary>
	IEnumerator disableGetHit(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		b_IsGettingHit=false;
	}

	/// <summary>
	/// Only switches the clip. The game-over UI is raised by ChangeHealthProperty.
	/// </summary>
	void Death(){
		ChangeAnimation(eCHARACTERSTATE.Death);
	}
	#endregion

	/// <summary>
	/// Positive changes are capped at the maximum, and zero or negative ones are floored at 0.
	/// Every negative call that leaves hunger at 0 also costs 0.1 health. Because Update calls this
	/// each frame, a starving level 1 character with 5 health lasts 50 frames.
	/// </summary>
	void ChangeHungryProperty(float changeValue)
	{
		if(changeValue >0)
		{
			Instance.mf_HungryAvaliable+=changeValue;
			if(Instance.mf_HungryAvaliable > Instance.mf_HungryMax)
			{
				Instance.mf_HungryAvaliable =Instance.mf_HungryMax;
			}
		}
		else{
			Instance.mf_HungryAvaliable+=changeValue;
			if(Instance.mf_HungryAvaliable <=0)
			{
				Instance.mf_HungryAvaliable =0;
				ChangeHealthProperty(-0.1f);
			}
		}
	}

	/// <summary>
	/// Same clamp as hunger, but an empty thirst value has no health cost.
	/// </summary>
	void ChangeThirstProperty(float changeValue)
	{
		if(changeValue >0)
		{
			Instance.mf_ThirstyAvaliable+=changeValue;
			if(Instance.mf_ThirstyAvaliable > Instance.mf_ThirstyMax)
			{
				Instance.mf_ThirstyAvaliable =Instance.mf_ThirstyMax;
			}
		}
		else{
			Instance.mf_ThirstyAvaliable+=changeValue;
			if(Instance.mf_ThirstyAvaliable <=0)
			{
				Instance.mf_ThirstyAvaliable =0;
			}
		}
	}
	
	/// <summary>
	/// Clamps energy between 0 and its maximum. RunningHandler and SmoothMovement read it to stop
	/// running.
	/// </summary>
	void ChangeEnergyProperty(float changeValue)
	{
		if(changeValue >0)
		{
			Instance.mf_EnergyAvaliable+=changeValue;
			if(Instance.mf_EnergyAvaliable > Instance.mf_EnergyMax)
			{
				Instance.mf_EnergyAvaliable =Instance.mf_EnergyMax;
			}
		}
		else{
			Instance.mf_EnergyAvaliable+=changeValue;
			if(Instance.mf_EnergyAvaliable <=0)
			{
				Instance.mf_EnergyAvaliable =0;
			}
		}
	}
	
	/// <summary>
	/// Clamped to the maximum when healing. Any negative call that ends at 0 or below sets health
	/// to 0, raises the game-over UI and plays Death, and this repeats on each such call.
	/// </summary>
	void ChangeHealthProperty(float changeValue)
	{		
		if(changeValue >0)
		{			
			Instance.mf_HealthAvaliable+=changeValue;
			if(Instance.mf_HealthAvaliable > Instance.mf_HealthMax)
			{
				Instance.mf_HealthAvaliable =Instance.mf_HealthMax;
			}
		}
		else{
			Instance.mf_HealthAvaliable+=changeValue;
			if(Instance.mf_HealthAvaliable <=0)
			{
				Instance.mf_HealthAvaliable =0;
				GamePlayManager.Instance.EnableGameOverUI();
				Death();
			}
		}
	}

	#region Gameplay trigers , colliders
	/// <summary>
	/// Entering water marks swimming and switches running off. If already walking, the current walk
	/// clip slows to 0.85, matching the swim speed ChangeAnimation uses. Food shows the eat UI only
	/// when hunger is below its maximum.
	/// </summary>
	void OnTriggerEnter(Collider _col){
		if(_col.gameObject.tag=="WaterShader")
		{
			b_IsSwimming=true;
			if(mb_IsRuningEnable){
				RunningHandler();
			}
		else if(mCharacterState == eCHARACTERSTATE.Walking_Front || mCharacterState == eCHARACTERSTATE.Walking_Back){
				if(mCharacterState == eCHARACTERSTATE.Walking_Front){
					m_Animation[Walk_FrontAniamtion.name].speed=0.85f;
				}
				else{
					m_Animation[Walk_BackAniamtion.name].speed=0.85f;
				}
		}
			return;
		}

		if(_col.gameObject.tag=="Food" && mf_HungryAvaliable < mf_HungryMax){
			mg_EatableObject = _col.gameObject;
			mg_EatUIHandler.SetActive(true);
			mg_EatingButton.guiTexture.enabled=true;
			mg_EatingButton.SetActive(true);
             
		}
	}
	
	/// <summary>
	/// Leaving water restores the walk speeds ChangeAnimation uses out of water: 1.5 forward and
	/// 1.0 back.
	/// </summary>
	void OnTriggerExit(Collider _col){
		if(_col.gameObject.tag=="WaterShader")
		{
			b_IsSwimming=false;
			Debug.Log("Swimming -- ");
			if(mCharacterState == eCHARACTERSTATE.Walking_Front || mCharacterState == eCHARACTERSTATE.Walking_Back){
				if(mCharacterState == eCHARACTERSTATE.Walking_Front){
					m_Animation[Walk_FrontAniamtion.name].speed=1.5f;
				}
				else{
					m_Animation[Walk_BackAniamtion.name].speed=1.0f;
				}
			}
			return;
		}
		if(_col.gameObject.tag=="Water")
		{
			mg_DrinkWaterButton.guiTexture.enabled=false;
		}
		
		if(_col.gameObject.tag=="Food")
		{
			mg_EatableObject = null;
			mg_EatUIHandler.SetActive(false);
			mg_EatingButton.guiTexture.enabled=false;
			// Leaving the food also ends an eat touch that is being held.
			b_IsEnableEating=false;
		}
	}
	
	void OnTriggerStay(Collider _Col){
		
	}
	#endregion

	/// <summary>
	/// Ignored outside play or within 2 seconds of the last accepted hit. Damage is the type's
	/// percentage of max health, and unlisted types deal 0. Example: a Wolf at max health 100 deals
	/// 10.
	/// </summary>
	public void OnEnemyHitting(GameObject attackingEnemy){
		if(GamePlayManager.Instance.mGameState!=eGAME_STATE.Play || Time.time < _NextAttackTime)
		{
			return;
		}
		_NextAttackTime=Time.time+2f;
		mAttackingEnemy=attackingEnemy;
		float HitPower=0;
		switch(mAttackingEnemy.GetComponent<EnemyAI>().mEnemyType)
		{
		case eENEMY_TYPE.Hen:
			HitPower=0;
			break;
		case eENEMY_TYPE.Rabbit:
			HitPower=0;
			break;
		case eENEMY_TYPE.Sheep:
			HitPower=0;
			break;
		case eENEMY_TYPE.Bear:
			HitPower=5;
			break;
		case eENEMY_TYPE.Dear_Attacking:
			HitPower=7;
			break;
		case eENEMY_TYPE.Dear_RunningAway:
			HitPower=0;
			break;
		case eENEMY_TYPE.Fox:
			HitPower=8;
			break;
		case eENEMY_TYPE.Wolf:
			HitPower=10;
			break;
		case eENEMY_TYPE.Crocodile:
			HitPower=15;
			break;
		case eENEMY_TYPE.Fish:
			HitPower=0;
			break;
		case eENEMY_TYPE.Shark:
			HitPower=13;
			break;
		case eENEMY_TYPE.Hippo:
			HitPower=17;
			break;
		case eENEMY_TYPE.Rhino:
			HitPower=20;
			break;
		}

		// Converts the percentage into health points for this character's level.
		HitPower=(HitPower/100f)*mf_HealthMax;

		b_IsGettingHit=true;
		StopCoroutine("disableGetHit");
		StartCoroutine(disableGetHit(0.75f));
		SoundManager.mInstance.PlayPlayerEffects(eSounds.Wolf_GetHit);
		ChangeAnimation(eCHARACTERSTATE.GetHit);
		ChangeHealthProperty(-HitPower);
		GamePlayManager.Instance.OnPlayerHitBloodIndicator();
	}


	// Change Characters Pose
	void ChangeAnimation(eCHARACTERSTATE newState){

		// Repeated per-frame requests for the current state return here, so the clip is not
		// restarted and the idle timer is not reset.
		if(newState==mCharacterState)
		{
			return;
		}

		f_idleTimer=0;
		float animationSpeed=1.0f;
		// Idle's clip is the default, so states without their own clip fall back to it.
		string tempClipName =IdleAnimation.name;

		switch(newState)
		{
		case eCHARACTERSTATE.Idle:
			tempClipName=IdleAnimation.name;
			break;
		case eCHARACTERSTATE.Attack:
			tempClipName=AttackAniamtion.name;
			break;
		case eCHARACTERSTATE.Death:
			tempClipName=DeathAniamtion.name;
			break;
		case eCHARACTERSTATE.DrinkingWater:
			tempClipName=DrinkAnimation.name;
			break;
		case eCHARACTERSTATE.Eating:
			tempClipName=EatAniamtion.name;
			break;
		case eCHARACTERSTATE.Howling:
			animationSpeed=2f;
			tempClipName=HowlingAnimation.name;
			break;
		case eCHARACTERSTATE.Jumping:
			// The jump clip runs faster when running (1.25) than when walking (0.8).
			if(mb_IsRuningEnable ){
				animationSpeed=1.25f;
			}
			else{
				animationSpeed=0.8f;
			}
			tempClipName=JumpAniamtion.name;
			break;
		case eCHARACTERSTATE.Running:
			animationSpeed=1.5f;
			tempClipName=RunAnimation.name;
			break;
		case eCHARACTERSTATE.Walking_Front:
			animationSpeed=1.5f;
			if(b_IsSwimming){
				animationSpeed=0.85f;
			}
			tempClipName=Walk_FrontAniamtion.name;			
			break;
		case eCHARACTERSTATE.Walking_Back:
			if(b_IsSwimming){
				animationSpeed=0.85f;
			}
			tempClipName=Walk_BackAniamtion.name;
			break;
		// Digging, Pissing and Smelling keep the Idle clip name.
		case eCHARACTERSTATE.Digging:
			break;
		case eCHARACTERSTATE.JumpAttack:
			tempClipName=JumpAttackAnimation.name;
			break;
		case eCHARACTERSTATE.Pissing:
			break;
		case eCHARACTERSTATE.Smelling:
			break;
		case eCHARACTERSTATE.Rest:
			if(!isSleeping)
			{
				tempClipName=RestAniamtion.name;
			}
			else{
				tempClipName=SleepAniamtion.name;
			}
			break;
		case eCHARACTERSTATE.GoToRest: //When Character is Going to Rest 
			if(!isSleeping)
			{
				tempClipName=GoTORestAnimation.name;
			}
			else{
				tempClipName=GoTOSleepAnimation.name;
			}
			break;
		case eCHARACTERSTATE.StandUp:
			if(!isSleeping)
			{
				tempClipName=StandUpAnimation.name;
			}
			else{
				tempClipName=WakeUpAnimation.name;
			}
			break;


		case eCHARACTERSTATE.GetHit:
			tempClipName=GetHitAnimation.name;
			break;
		}
		// The state is recorded even when there is no Animation component to play it.
		mCharacterState = newState;
        if (m_Animation)
        {
			// Cross-fades over 0.1 seconds, then sets the speed on that clip's state. The indexer
			// requires the clip to be added to m_Animation.
			m_Animation.CrossFade(tempClipName ,0.1f);
			m_Animation[tempClipName].speed = animationSpeed;
        }
	}




}
