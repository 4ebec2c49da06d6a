/// <summary>
/// Enumerations shared across the game: gameplay modes, menu pages, themes, game states, enemy
/// kinds, sound names, sound on/off, and the wrap, orientation and end-point modes that
/// SplineController passes to SplineInterpolator.
/// </summary>
public enum eGAMEPLAY_MODE
{
	FREE_ROAM,
	TIMETRAIL
}

public enum ePAGE
{
	EntryAnimation,
	Menu,
	Settings,
	Store,
	ThemeSelection,
	ModeSelection,
	/// <summary>
	/// This is the only page on which ButtonAnims passes number-named buttons to OnLevelSelect.
	/// </summary>
	LevelSelection,
	WolfSelection,
	LevelUnlockPopUp, 
	WolfUnlockPopUp
}

public enum eGAME_THEME
{
	SNOW,
	WATER,
	MENU
}
public enum eGAME_STATE
{
	Play,
	GameOver,
	Menu,
	Pause,
	InitialDelay,
	CinematicEffect,
	LevelComplete,
	LevelFailed,
	Instruction,
	Mission,
	RatePopUp
}

public enum eENEMY_TYPE
{
	Hen,
	Rabbit,
	Sheep,
	Bear,
	Dear_Attacking,
	Dear_RunningAway,
	Fox,
	Wolf,
	Fish,
	Shark,
	Crocodile,
	Hippo,
	Rhino,
	PLAYER_WOLF
}
/// <summary>
/// With ONCE, SplineInterpolator stops on the final node and calls its end callback. With LOOP, it
/// wraps the elapsed time and starts over.
/// </summary>
public enum eWrapMode
{
	ONCE,
	LOOP
}
public enum eOrientationMode
{
	NODE,
	TANGENT
}
/// <summary>
/// SetupSpline checks only for AUTOCLOSED, so EXPLICIT is built the same way as AUTO.
/// </summary>
public enum eEndPointsMode
{
	AUTO,
	AUTOCLOSED,
	EXPLICIT
}

public enum eSounds
{
	LevelUp,
	LevelFail,
	Button,
	Wolf_Howling,
	Wolf_Attack,
	Wolf_Walk,
	Wolf_Run,
	Hen,
	Rabbit,
	Rabbit2,
	Sheep,
	Bear,
	Dear1,
	Dear2,
	Fox,
	Wolf,
	fish,
	Shark,
	Crocodile,
	Hippo,
	Rhino,
	Wolf_GetHit
}
public enum eSoundState
{
	Off,
	On
}
