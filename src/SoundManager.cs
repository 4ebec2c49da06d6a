/*
 * Holds audio sources and clips assigned in the inspector, publishes the last awakened instance
 * through mInstance, and plays clips on request. Background tracks are started or stopped by a
 * state value, general effects go as one-shots through _Effects, and wolf player sounds go through
 * _PlayerEffects. Most player sounds are skipped while that source reports it is still playing.
 * The environment sound plays whatever clip is set on its own source, after a delay.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	#region Public Variables
	/// <summary>
	/// Set in Awake, so the last instance to wake overwrites any earlier one; it is null before any
	/// instance wakes.
	/// </summary>
	public static SoundManager mInstance = null;
	public AudioSource _BGSound1;
	public AudioSource _BGSound2;
	public AudioSource _Effects;
	public AudioSource _EnviSound;
	public AudioSource _PlayerEffects;
	public AudioSource _EnemyEffects;
	public AudioClip _BG1;
	public AudioClip _BG2;
	public AudioClip _Button;
	public AudioClip _WolfAttacking;
	public AudioClip _WolfHowling;
	public AudioClip _WolfRunning;
	public AudioClip _WolfWalking;
	public AudioClip _WolfGetHit;
	public AudioClip _LevelUp;
	public AudioClip _LevelFail;
	public AudioClip _Hen;
	public AudioClip _Rabbit;
	public AudioClip _Rabbit2;
	public AudioClip _Sheep;
	public AudioClip _Deer1;
	public AudioClip _Bear;
	public AudioClip _Deer2;
	public AudioClip _Fox;
	public AudioClip _Wolf;
	public AudioClip _Shark;
	public AudioClip _Crocodile;
	public AudioClip _Rhino;
	public AudioClip _Hippo;
	
	#endregion	
	
	// Use this for initialization
	void Awake () 
	{
		mInstance = this;
	}
	
	#region Audio Methods
	/// <summary>
	/// Plays the clip already assigned to _EnviSound itself, starting after delay seconds; a delay
	/// of 0 starts it at once.
	/// </summary>
	public void PlayEnviSound(float delay)
	{
		_EnviSound.PlayDelayed(delay);
	}
	
	/// <summary>
	/// Any state other than On stops the track, and calling Play again while it runs restarts it
	/// from the beginning.
	/// </summary>
	public void PlayBG1Sound(eSoundState state)
	{
		if(state == eSoundState.On)
			_BGSound1.Play();
		else
			_BGSound1.Stop();	
	}
	
	public void PlayBG2Sound(eSoundState state)
	{
		if(state == eSoundState.On)
			_BGSound2.Play();
		else
			_BGSound2.Stop();
	}
	
	public void PlayEffectsButton()
	{
		_Effects.PlayOneShot(_Button);
	}
	
	/// <summary>
	/// Every clip here shares the _Effects source, and PlayOneShot lets them overlap. A value with
	/// no case, such as the wolf player values, plays nothing. Dear1 and Dear2 map to the _Deer1
	/// and _Deer2 clips.
	/// </summary>
	public void PlayEffects(eSounds mSoundType)
	{
		switch(mSoundType)
		{
			case eSounds.LevelUp:
				_Effects.PlayOneShot(_LevelUp);
				break;
			
			case eSounds.LevelFail:
				_Effects.PlayOneShot(_LevelFail);
				break;
			
			case eSounds.Hen:
				_Effects.PlayOneShot(_Hen);
				break;
			
			case eSounds.Rabbit:
				_Effects.PlayOneShot(_Rabbit);
				break;
			
			case eSounds.Rabbit2:
				_Effects.PlayOneShot(_Rabbit2);
				break;
			
			case eSounds.Sheep:
				_Effects.PlayOneShot(_Sheep);
				break;
			
			case eSounds.Dear1:
				_Effects.PlayOneShot(_Deer1);
				break;
			
			case eSounds.Dear2:
				_Effects.PlayOneShot(_Deer2);
				break;
			
			case eSounds.Bear:
				_Effects.PlayOneShot(_Bear);
				break;
			
			case eSounds.Fox:
				_Effects.PlayOneShot(_Fox);
				break;
			
			case eSounds.Wolf:
				_Effects.PlayOneShot(_Wolf);
				break;
			
			case eSounds.Shark:
				_Effects.PlayOneShot(_Shark);
				break;
			
			case eSounds.Rhino:
				_Effects.PlayOneShot(_Rhino);
				break;
			
			case eSounds.Crocodile:
				_Effects.PlayOneShot(_Crocodile);
				break;
			
			case eSounds.Hippo:
				_Effects.PlayOneShot(_Hippo);
				break;
		}
	}

    /// <summary>
    /// Only the attack plays regardless of what is already sounding. Howl, run, walk and hit are
    /// dropped while isPlaying reports the source busy, so calling this every frame does not stack
    /// copies of the clip. Values outside these five, such as LevelUp, do nothing.
    /// </summary>
    public void PlayPlayerEffects(eSounds mSoundType)
    {
        switch (mSoundType)
        {
            case eSounds.Wolf_Howling:
                if (!_PlayerEffects.isPlaying)
                    _PlayerEffects.PlayOneShot(_WolfHowling);
                break;

            case eSounds.Wolf_Attack:
                _PlayerEffects.PlayOneShot(_WolfAttacking);
                break;

            case eSounds.Wolf_Run:
                if (!_PlayerEffects.isPlaying)
                    _PlayerEffects.PlayOneShot(_WolfRunning);
                break;

            case eSounds.Wolf_Walk:
                if (!_PlayerEffects.isPlaying)
                    _PlayerEffects.PlayOneShot(_WolfWalking);
                break;

            case eSounds.Wolf_GetHit:
                if (!_PlayerEffects.isPlaying)
                    _PlayerEffects.PlayOneShot(_WolfGetHit);
                break;
        }
    }
	#endregion
}
