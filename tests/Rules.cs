// The rules the game rests on, each test catching one family of faults. Branches that input cannot
// reach quickly are entered by calling the game's own method, as the note on each says.
using System.Linq;
using UnityEngine;
using Xunit;
using static Animals;
using static eENEMY_TYPE;

public class Rules : World
{
	// Completing a level (called directly: killing every target takes minutes of game time).
	[Theory]
	[InlineData(15, 15, 15)] // the last level: nothing beyond it and no NextLevel button
	[InlineData(2, 5, 5)] // replaying an old level unlocks nothing
	public void LevelComplete_UnlocksOnlyANewNextLevel(int played, int enabled, int after)
	{
		PlayerPrefs.SetInt("TotalLevelInTheme1", enabled);
		StartGame(level: played);
		Game.EnableLevelCompleteUI();
		Wait(0.3);
		Assert.Equal(eGAME_STATE.LevelComplete, Game.mGameState);
		Assert.True(Shown("LevelComplete"));
		Assert.Equal(after, Pref("TotalLevelInTheme1"));
		Assert.Equal(played < 15, Obj("NextLevel").guiTexture.enabled);
		Assert.Equal(0, StandIn.Errors);
		Tap("RetryButton", 2.6);
		Assert.Equal(played, Level.i_LevelNo);
	}

	[Theory]
	[InlineData(2, 1, 1)]
	[InlineData(3, 1, 2)]
	[InlineData(6, 1, 3)]
	[InlineData(10, 1, 4)]
	[InlineData(1, 4, 4)] // all bought: never lowered
	public void WolfUnlock_FollowsWolfLevel3_6_10(int wolfLevel, int enabled, int expected)
	{
		PlayerPrefs.SetInt("CurrentLevelOfPlayer", wolfLevel);
		PlayerPrefs.SetInt("TotalWolfEnabled", enabled);
		ToMenu();
		ToWolfPage(freeRoam: true);
		Assert.Equal(expected, Pref("TotalWolfEnabled"));
		Assert.Equal(expected < 4, Obj("UnlockAllWolf").guiTexture.enabled);
		Tap("Next");
		Assert.Equal(expected < 2, Shown("BuyBase"));
	}

	[Fact]
	public void FreeRoamLevelUp_CarriesTheExcessDoublesTheTargetAndResetsStats()
	{
		PlayerPrefs.SetInt("CurrentLevleUpValue", 95);
		StartGame(freeRoam: true);
		Assert.Equal("95/100", Text("LevelUpScore"));
		EnemyAI prey = FreeRoamAnimals()[0];
		int excess = 95 + (prey.mEnemyType == Hen ? 8 : 14) - 100;
		Hit(prey);
		Assert.Equal(2, Pref("CurrentLevelOfPlayer"));
		Assert.Equal(2, Wolf.mi_CharacterLevel);
		Assert.Equal(excess, Game.mi_LevelUpValue);
		Assert.Equal(200, Pref("CurrentLEvelTargetValue"));
		Assert.Equal(excess + "/200", Text("LevelUpScore"));
		Assert.Equal("2", Text("LevelPlayer"));
		Near(excess / 2.0, Bar("LevelUpBar"));
		Assert.Equal(new[] { 30f, 15f, 100f, 50f }, new[] { Wolf.mf_HealthMax, Wolf.mf_HealthAvaliable, Wolf.mf_EnergyMax, Wolf.mf_EnergyAvaliable });
	}

	[Fact]
	public void FreeRoamLevelUp_SavesTheCarriedOverProgress()
	{
		PlayerPrefs.SetInt("CurrentLevleUpValue", 95);
		StartGame(freeRoam: true);
		EnemyAI prey = FreeRoamAnimals()[0];
		int excess = 95 + (prey.mEnemyType == Hen ? 8 : 14) - 100;
		Hit(prey);
		Tap("Pause");
		Tap("PauseMenu/Home", 2.6);
		ToWolfPage(freeRoam: true);
		Tap("SelectWolfCollider", 2.6); // the next session starts from what was saved
		Assert.Equal(excess + "/200", Text("LevelUpScore"));
	}

	// Hits delivered as WolfHitController delivers them (the 2 s guard is only reachable that fast this way).
	[Fact]
	public void EnemyHit_CostsItsPercentOfMaxHealth_AtMostOnceIn2s_OnlyInPlay()
	{
		StartGame();
		Vector3 far = Wolf.transform.position + new Vector3(0, 0, -60);
		GameObject rhino = Spawn(Rhino, far), bear = Spawn(Bear, far + new Vector3(5, 0, 0));
		Wolf.OnEnemyHitting(rhino);
		Near(5 - 2, Wolf.mf_HealthAvaliable); // 20 % of 10
		Wolf.OnEnemyHitting(bear);
		Near(3, Wolf.mf_HealthAvaliable);
		Wait(0.2);
		Assert.True(Obj("PlayerHitIndicator").guiTexture.color.a > 0.1f);
		Assert.Equal(eCHARACTERSTATE.GetHit, Wolf.mCharacterState);
		Wait(1.3);
		Wolf.OnEnemyHitting(bear); // 1.5 s after the first: still refused
		Near(3, Wolf.mf_HealthAvaliable);
		Wait(0.6);
		Wolf.OnEnemyHitting(bear);
		Near(2.5, Wolf.mf_HealthAvaliable); // 5 % of 10
		Wait(2.1);
		Tap("Pause");
		Wolf.OnEnemyHitting(rhino);
		Near(2.5, Wolf.mf_HealthAvaliable);
	}

	// Game over is only reachable by input in play, so the guard is called directly.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void GameOver_RefusedWhilePausedOrAfterLevelComplete(bool paused)
	{
		StartGame();
		if (paused) Tap("Pause");
		else Game.EnableLevelCompleteUI();
		eGAME_STATE before = Game.mGameState;
		int mark = Lines.Count;
		Game.EnableGameOverUI();
		Wait(2.5);
		Assert.Equal(before, Game.mGameState);
		Assert.False(Shown("GameOver"));
		Assert.False(Saw("_LevelFail", mark));
	}

	// No input starts a jump attack, so the wolf's state is set as JumpAttack() would set it.
	[Theory]
	[InlineData(false, 3)]
	[InlineData(true, 2)]
	public void EnemyDamage_JumpAttackTakesHalfOtherwiseAThird(bool jump, int hitsToKill)
	{
		StartGame();
		EnemyAI hen = Enemies()[0];
		for (int i = 1; i <= hitsToKill; i++)
		{
			if (jump) Wolf.mCharacterState = eCHARACTERSTATE.JumpAttack;
			Hit(hen);
			Hit(hen); // a second touch within 0.5 s counts once
			if (i < hitsToKill) Near(hen.mf_HealthMax * (1 - i / (jump ? 2f : 3f)), hen.mf_HealthAvaliable);
			Wait(0.6);
		}
		Assert.Equal("Food", hen.tag);
		Assert.Equal(eCHARACTERSTATE.Death, hen.mEnemyState); // also when the kill lands during the hit clip
		Assert.Equal(1, Level.mi_TotalEnemyCount);
	}

	// Walls stand ahead of the hen and on one side, the wolf on the other side.
	[Theory]
	[InlineData(-1)]
	[InlineData(1)]
	public void EnemySteering_TurnsAwayFromTheSideWall(int wallSide)
	{
		StartGame();
		EnemyAI hen = Enemies()[0];
		Vector3 at = Wolf.transform.position + new Vector3(5 * wallSide, 0, 0);
		hen.transform.position = at;
		hen.transform.rotation = Quaternion.identity;
		foreach (var (offset, size) in new[] { (new Vector3(0, 0, 0.65f), new Vector3(4, 2, 0.2f)), (new Vector3(1.2f * wallSide, 0, 0), new Vector3(0.2f, 2, 4)) })
		{
			GameObject wall = new GameObject("Wall");
			wall.tag = "Wall";
			wall.transform.position = at + offset;
			wall.AddComponent<BoxCollider>().size = size;
		}
		Frame();
		Assert.Equal(-wallSide, System.Math.Sign(Turn(0, hen.transform.eulerAngles.y)));
	}

	[Fact]
	public void LevelData_CountsAndTracksOnlyFlaggedTypes()
	{
		PlayerPrefs.SetString("ShowInstruction", "true");
		ToMenu();
		ToWolfPage();
		Tap("SelectWolfCollider", 0);
		for (int i = 0; i < 100 && StandIn.Scene != "Snow_Theme"; i++) Frame();
		// level 1 targets hens only; a rabbit placeholder joins it before it starts
		GameObject rabbit = new GameObject("Rabbit");
		rabbit.transform.parent = Obj("Level").transform;
		rabbit.transform.position = Wolf.transform.position + new Vector3(8, 0, 8);
		rabbit.AddComponent<LevelObjects>().mEnemyType = Rabbit;
		Wait(0.5);
		Tap("OkButton");
		LevelDataManager level = Level;
		Assert.Equal(2, level.mi_TotalEnemyCount);
		EnemyAI added = level.GetComponentsInChildren<EnemyAI>().Single(e => e.mEnemyType == Rabbit);
		Assert.Equal(2, level._EnemyObjects.Count);
		Assert.All(Enemies(), e => Assert.Equal(Hen, e.mEnemyType));
		Kill(added);
		Assert.Equal("Food", added.tag);
		Assert.Equal(2, level.mi_TotalEnemyCount);
		Assert.Equal(2, level.i_HenCount);
		Assert.NotEqual(eGAME_STATE.LevelComplete, Game.mGameState);
	}

	[Fact]
	public void UnlockPopUps_OpenOnEveryThirdOfferingVisit()
	{
		PlayerPrefs.SetInt("UnlockCallCount_Levels", 1);
		PlayerPrefs.SetInt("UnlockCallCount_Wolfs", 2);
		ToMenu();
		ToLevelPage("Snow");
		Assert.Equal(2, Pref("UnlockCallCount_Levels"));
		Assert.False(Shown("LevelUnlockPopUp"));
		Tap("LevelPage/Back", 1);
		Tap("TimeTrail", 1);
		Tap("Snow", 1);
		Assert.Equal(3, Pref("UnlockCallCount_Levels"));
		Assert.True(Shown("LevelUnlockPopUp"));
		Assert.Equal(ePAGE.LevelUnlockPopUp, Menu.mPageSelected);
		Tap("1", 3); // under the pop-up: nothing
		Assert.Equal(ePAGE.LevelUnlockPopUp, Menu.mPageSelected);
		Assert.True(Shown("LevelUnlockPopUp") && !Shown("WolfPage"));
		Tap("LevelUnlockPopUp/Close", 1);
		Assert.False(Shown("LevelUnlockPopUp"));
		Assert.Equal(ePAGE.LevelSelection, Menu.mPageSelected);
		Tap("UnlockAllLevels");
		Assert.True(Requested("unlockalllevels"));
		Tap("1", 3);
		Assert.Equal(3, Pref("UnlockCallCount_Wolfs"));
		Assert.True(Shown("WolfUnlockPopUp"));
		Assert.Equal(ePAGE.WolfUnlockPopUp, Menu.mPageSelected);
		Tap("WolfUnlockPopUp/Close", 1);
		Assert.False(Shown("WolfUnlockPopUp"));
		Assert.Equal(ePAGE.WolfSelection, Menu.mPageSelected);
		// with every level open the page makes no offer and does not count the visit
		PlayerPrefs.SetInt("TotalLevelInTheme1", 15);
		Tap("WolfPage/Back", 1);
		Assert.False(Obj("UnlockAllLevels").guiTexture.enabled);
		Assert.Equal(3, Pref("UnlockCallCount_Levels"));
	}

	// Ads are called directly in LoadingScene, before the menu makes its own call.
	[Fact]
	public void ShowAd_NothingOnceNoAdsIsOwned()
	{
		PlayerPrefs.SetString("NoAds", "true");
		Ads.ShowAd(GameState.LEVEL_COMPLETE);
		Wait(2.3);
		Assert.Equal("MenuScene", StandIn.Scene);
		Assert.False(Saw("interstitial shown"));
	}

	[Fact]
	public void ShowAd_NothingWithinTheDelay_NextAdRequested15sBeforeItEnds()
	{
		Ads.ShowAd(GameState.LEVEL_FAIL);
		Ads.ShowAd(GameState.LEVEL_COMPLETE);
		Assert.Equal(1, Count("interstitial shown"));
		Wait(14.9);
		Assert.Equal(1, Count("interstitial requested"));
		Wait(0.2);
		Assert.Equal(2, Count("interstitial requested"));
		Assert.Equal(1, Count("interstitial shown")); // the menu's call at 2.1 s fell within the delay
	}

	[Theory]
	[InlineData("Buy1", "true", 1, 1)]
	[InlineData("Buy2", "", 4, 1)]
	[InlineData("Buy3", "", 4, 15)]
	public void Billing_UnpaidChangesNothing_APaidPurchaseUnlocksItsProduct(string button, string noAds, int wolves, int levels)
	{
		ToMenu();
		Tap("StoreButton", 3);
		Tap(button);
		Assert.Equal(1, Count("purchase not paid"));
		Assert.Equal(new object[] { "", 1, 1, 1 }, new object[] { PlayerPrefs.GetString("NoAds"), Pref("TotalWolfEnabled"), Pref("TotalLevelInTheme1"), Pref("TotalLevelInTheme2") });
		GoogleIAB.paid = true;
		Tap(button);
		Assert.True(Saw("Purchased successfully"));
		Assert.Equal(new object[] { noAds, wolves, levels, levels }, new object[] { PlayerPrefs.GetString("NoAds"), Pref("TotalWolfEnabled"), Pref("TotalLevelInTheme1"), Pref("TotalLevelInTheme2") });
	}

	[Fact]
	public void Billing_APaidLevelOrWolfUnlockRefreshesTheOpenPage()
	{
		PlayerPrefs.SetInt("UnlockCallCount_Levels", 2);
		ToMenu();
		ToLevelPage("Water");
		Assert.True(Obj("Lock2").guiTexture.enabled);
		GoogleIAB.paid = true;
		Tap("LevelUnlockPopUp/Buy");
		Assert.Equal(new[] { 15, 15, 1 }, new[] { Pref("TotalLevelInTheme1"), Pref("TotalLevelInTheme2"), Pref("TotalWolfEnabled") });
		Assert.Equal(ePAGE.LevelSelection, Menu.mPageSelected);
		Assert.False(Obj("UnlockAllLevels").guiTexture.enabled || Obj("Lock2").guiTexture.enabled || Obj("Lock15").guiTexture.enabled);
		Tap("15", 3);
		Assert.True(Obj("UnlockAllWolf").guiTexture.enabled);
		Tap("UnlockAllWolf");
		Assert.Equal(4, Pref("TotalWolfEnabled"));
		Assert.False(Obj("UnlockAllWolf").guiTexture.enabled);
		Tap("Next");
		Assert.False(Shown("BuyBase"));
	}
}
