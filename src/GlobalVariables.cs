using UnityEngine;

/// <summary>
/// These statics live for the whole run and are not reset by scene loads. mGamePlayMode starts as
/// TIMETRAIL, the only mode in which LevelDataManager keeps its level active and the mini map reads
/// level data.
/// </summary>
public static class GlobalVariables
{
    //menu screen gui items   

#region MENU_PAGE
    // to identify the various buttons when pressed on the menu screen
    public const string g_sMenu_PlayButton = "MenuPagePlayButton";
    /// <summary>
    /// Each value must equal the name the code compares against, so renaming only one side breaks
    /// the match.
    /// </summary>
    public const string g_sMenu_SettingsButton = "SettingsButton";
    public const string g_sMenu_StoreButton = "StoreButton";
    public const string g_sMenu_CharacterSelectionButton = "CharacterSelectionButton";
    public const string g_sMoreGamesButton = "MoreGames";

    //to select the wolf character.
    public const string g_sNextWolfButton = "MoveToNextWolf";
    public const string g_sPrevWolfButton = "MoveToPrevWolf";
    public const string g_sWolfSelectionBackBtn = "WolfSelectionBackBtn";
#endregion
#region THEMES
    //Theme-related
    public const string g_sVillageThemeButton = "VillageThemeButton";
    public const string g_sCityThemeButton = "CityThemeButton";
    public const string g_sTheme_BackButton = "ThemeSelectionBackButton";
#endregion
#region GAMEPLAY PAGE
    //mode of gameplay
    public const string g_sFreeRoamButton = "Free_RoamButton";
    public const string g_sTimeTrialButton = "Time_TrialButton";
    public const string g_sModeCloseButton = "ModeCloseButton";
    // store
    public const string g_sStoreCloseButton = "StorePageClsoe";
    // settings
    public const string g_sSettingsCloseButton = "SettingsPageClose";
    // when the game is paused
    public const string g_sPauseButton = "PauseButton";
    public const string g_sPauseClose = "PauseCloseButton";
    // when the player wants to replay the level
    public const string g_sRetryButton = "RetryButton";
    // when the player wants to go back to the home screen
    public const string g_sHomeButton = "GamePlayHome";
    // if the player want to share the game on social networks
    public const string g_sFBButton = "GamePlayFB";
    public const string g_sWhatsAppBtn = "GameplayWhatsapp";
    public const string g_sTwitterBtn = "GamePlayTwitter";
    public const string g_sMessangerBtn = "MessangerBtn";
    public const string g_sgPlusBtn = "gPlusBtn";
    //sound
    public const string g_sSoundButton = "SoundButton";
#endregion
    public static bool g_bMenuTouch = false;
    //Selecting the default gameplay mode while loading the game.
    public static eGAMEPLAY_MODE mGamePlayMode = eGAMEPLAY_MODE.TIMETRAIL;
    //This is to track the game theme
    public static eGAME_THEME mGameTheme = eGAME_THEME.WATER;
    public static string g_sSceneToBeLoaded = "MenuScene";//Defines the scene to be loaded
    //upgrade coins
    public static string g_sTotalPointsScored = "TotalScoreInGame";

    public static string g_sCurrentScore = "CurrentScoreForLevel";
    public static string g_sMuteCheck = "IsSoundEnabled";
    public static int g_iTotalWolfCharacters = 4;//defines the total numeber of wolf
    public static int g_iTotalThemes = 2;//set total number of themes

    /// <summary>
    /// Level numbers are 1-based. LevelEnableHandler uses g_iSelectedLevelForGamePlay as
    /// _Levels[n-1], and LevelDataManager compares it to i_LevelNo, so it must stay between 1 and
    /// the number of level objects.
    /// </summary>
    public static int g_iTotalLevelsInTheme1 = 15;//defines the total number of levels in theme1
    public static int g_iTotalLevelsInTheme2 = 15;//defines the total numeber of levels in theme2
    public static int g_iCurrentWolfSelected = 1;//defines the character to be viewed in character selection screen

    //variable is to change the working of level selection
    public static int g_iSelectedLevelForGamePlay = 1;

    // player scene base pages variables
    public static string g_sCurrentWolfLevel = "CurrentLevelOfPlayer"; //keep track of the wolf on which level he is present
    public static string g_sCurrentLevelUpTargetValue = "CurrentLEvelTargetValue";//upgrades on each level .
    public static string g_sCurrentLevelUpValue = "CurrentLevleUpValue";//upgrades on each level .

    public static string g_sTotalLevelEnabledInTheme1 = "TotalLevelInTheme1";//keep track of the number of levels played by the player in theme 1
    public static string g_sTotalLevelEnabledInTheme2 = "TotalLevelInTheme2";//keep track of the number of levels played by the player in theme 2

    //variable to turn on and off animations

    public static bool g_bIsAnimationAvaliable = true;
    public static bool g_bIsMoveBack = true;

    public static string g_sEnabledWolf = "TotalWolfEnabled";//this checks for the wolf enabled and disabled by the game player
    public static string g_sEnabledTheme = "TotalThemeEnabled";//this cehcks for the themes enabled and disabled by the game player

    // achievement

    public static string g_sAchievementBool = "AchievementBoolVariables";
    public static string g_sAchievementCurVal = "AchievementCurrntVal";
    public static string g_sAchievementTarget = "AchievementTargetVal";
}
