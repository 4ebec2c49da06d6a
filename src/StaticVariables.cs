/// <summary>
/// Process-wide static fields that any code reads and writes without an instance, holding level,
/// camera, gun, unlock, score, sound, theme and mode values.
/// </summary>
public static class StaticVariables
{
		public static int _levelNumber;
		public static int _camNumber=0;
		public static bool forMobile=false;
		public static bool killWithOneBullet=false;
		public static int _selectedGunNumber=0;
		public static string _unlockedGuns;
		public static int _unlockedLevels3;
		public static int _scoreVal=0;
		public static int _unlockedLevels1=0;
		public static int _unlockedLevels2=0;
		public static bool soundOff=false;
		public static bool dayMode=false;
		public static bool tilting=false;
		public static string  ThemeName;
		public static string  levelFailDetails;
		public static string _dis;
		public static string _wind;

}
