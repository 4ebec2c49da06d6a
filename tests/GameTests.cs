// A game in Snow_Theme or Water_Theme, reached through the menu as a player does.
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using static Animals;
using static eENEMY_TYPE;

/// <summary>
/// Plays the game through its inputs and menus and checks the resulting state. Each test starts a
/// level, either through the menu or with StartGame. It then drives play with Do, Tap, Wait and
/// Frame and asserts on the wolf's stats, enemy states, stored prefs, HUD text and logged lines.
/// Waits are timed around in-game timers: the kill cinematic runs between 10 and 11 seconds, so
/// tests wait 11 seconds after a kill before acting in Play state. Taking Lines.Count as a mark
/// before an action lets Saw check only the lines logged after it.
/// </summary>
public class GameTests : World
{
	/// <summary>
	/// Starting from the menu should load Snow_Theme at level 1 with only the first wolf active and
	/// the starting stats 5, 25, 5, 25. The game then steps Instruction, Mission, Play, one tap at
	/// a time.
	/// </summary>
	[Fact]
	public void GameStart_ChosenWolfLevelHelpMissionAndHud()
	{
		ToMenu();
		ToWolfPage();
		int mark = Lines.Count;
		// The tap waits 2.6 seconds, long enough for the scene to load before anything is checked.
		Tap("SelectWolfCollider", 2.6);
		Assert.Equal("Snow_Theme", StandIn.Scene);
		GameObject wolf = Obj("Wolf");
		Assert.Same(F<GameObject>(Game, "mg_Wolf1"), wolf);
		Assert.DoesNotContain(new[] { 2, 3, 4 }, i => F<GameObject>(Game, "mg_Wolf" + i).activeSelf);
		Assert.Equal(new[] { 5f, 25f, 5f, 25f }, new[] { Wolf.mf_HealthAvaliable, Wolf.mf_EnergyAvaliable, Wolf.mf_HungryAvaliable, Wolf.mf_ThirstyAvaliable });
		LevelDataManager level = Level;
		Assert.Equal(1, level.i_LevelNo);
		Assert.False(Shown("Level2"));
		Assert.All(level.GetComponentsInChildren<LevelObjects>(), o => Assert.Equal(PLAYER_WOLF, o.mEnemyType));
		Assert.Equal(2, level.GetComponentsInChildren<EnemyAI>().Count(e => e.mEnemyType == Hen));
		// A player spawn marker sits 0.25 units below the wolf's position, so the offset is added
		// back before the positions are compared.
		Assert.Contains(level.arr_PlayerPos.Cast<GameObject>(), m => (m.transform.position + new Vector3(0, 0.25f, 0) - wolf.transform.position).magnitude < 0.01f);
		Assert.Equal(eGAME_STATE.Instruction, Game.mGameState);
		Assert.True(Shown("HelpPage"));
		Tap("HelpScreen");
		Assert.Equal(eGAME_STATE.Mission, Game.mGameState);
		Assert.True(Shown("Missions") && !Shown("HelpPage"));
		Tap("OkButton");
		Assert.Equal(eGAME_STATE.Play, Game.mGameState);
		Assert.True(Shown("GamePlayUI") && !Shown("Missions"));
		// Every bar reads about 50 even though health and hunger start at 5 while energy and
		// thirst start at 25.
		foreach (string bar in new[] { "HealthBar", "HungryBar", "ThirstyBar", "EnergyBar" }) Near(50, Bar(bar), 0.1);
		Near(100, Obj("HealthBar").guiTexture.pixelInset.width, 0.2); // half of its full 200 px
		Assert.True(Saw("Gplus: button hidden", mark));
		Assert.Equal(0, StandIn.Errors);
	}

	/// <summary>
	/// Walks through each movement input and checks its effect on position, the stats and the
	/// character state.
	/// </summary>
	[Fact]
	public void MovingTheWolf_RunWalkTurnJumpHowlDrinkAndRest()
	{
		StartGame();
		CharacterControllerScript c = Wolf;
		Transform t = c.transform;
		// Movement is measured along the camera's forward direction flattened onto the ground. The
		// test expects moves to follow the camera, not world axes.
		Vector3 forward = Camera.main.transform.forward;
		forward.y = 0;
		forward = forward.normalized;
		Vector3 from = t.position;
		float energy = c.mf_EnergyAvaliable, hunger = c.mf_HungryAvaliable;
		Do("axis Vertical 1");
		Wait(1);
		Do("axis Vertical 0");
		float run = Vector3.Dot(t.position - from, forward);
		// A small cross product means the displacement is parallel to forward, so the wolf did not
		// drift sideways.
		Assert.True(run > 2 && Vector3.Cross(t.position - from, forward).magnitude < 0.05f, "runs along the camera's forward");
		Assert.True(c.mf_EnergyAvaliable < energy - 1);
		Assert.True(c.mf_HungryAvaliable < hunger);
		energy = c.mf_EnergyAvaliable;
		Wait(3);
		Assert.True(c.mf_EnergyAvaliable > energy, "standing in run mode regains energy");
		Do("press EnableRun");
		Assert.False(c.mb_IsRuningEnable);
		from = t.position;
		energy = c.mf_EnergyAvaliable;
		Do("axis Vertical 1");
		Wait(1);
		Do("axis Vertical 0");
		// Once run is toggled off, one second of walking must cover at least 0.1 units but no more
		// than a third of the running distance. Energy must also rise instead of falling.
		Assert.InRange(Vector3.Dot(t.position - from, forward), 0.1f, run / 3);
		Assert.True(c.mf_EnergyAvaliable > energy);
		Wait(3);
		from = t.position;
		Do("axis Vertical -1");
		Wait(1);
		Do("axis Vertical 0");
		Assert.InRange(Vector3.Dot(t.position - from, forward), -run / 3, -0.1f);
		Wait(3);
		float yaw = t.eulerAngles.y;
		Do("axis Horizontal 1");
		Wait(1);
		Do("axis Horizontal 0");
		// One second of turn input should give about 30 degrees of yaw.
		Near(30, Turn(yaw, t.eulerAngles.y), 0.5);
		Wait(2);
		float ground = t.position.y;
		Do("press Jump");
		// The launch speed follows v = sqrt(2gh), which is what reaching mf_JumpHeight under
		// mf_Gravity requires.
		Near(Mathf.Sqrt(2 * c.mf_Gravity * c.mf_JumpHeight), c.mf_VerticalJumpSpeed);
		Wait(0.5);
		Assert.True(t.position.y > ground + 2);
		Wait(4);
		Assert.False(F<bool>(c, "isJumping"));
		Near(ground, t.position.y, 0.01);
		int mark = Lines.Count;
		Do("press Howl");
		Assert.True(c.m_Animation.IsPlaying("HowlingAnimation") && F<bool>(c, "mb_IsHowling"));
		Assert.True(Saw("one-shot: _WolfHowling", mark));
		Wait(2.1);
		Assert.False(F<bool>(c, "mb_IsHowling"));
		float thirst = c.mf_ThirstyAvaliable;
		Do("press DrinkWater");
		// One drink adds a quarter of the maximum thirst.
		Near(thirst + c.mf_ThirstyMax / 4, c.mf_ThirstyAvaliable);
		// About 32 seconds without input puts the wolf into Rest. A single frame of forward input
		// then switches it to StandUp.
		Wait(32);
		Assert.Equal(eCHARACTERSTATE.Rest, c.mCharacterState);
		Do("axis Vertical 1");
		Frame();
		Assert.Equal(eCHARACTERSTATE.StandUp, c.mCharacterState);
		Do("axis Vertical 0");
		Wait(1);
		Assert.False(F<bool>(c, "b_IsTakingRest"));
		Assert.Equal(0, StandIn.Errors);
	}

	/// <summary>
	/// Entering water halves gravity and switches running off, and pressing EnableRun twice while
	/// swimming does not turn running back on.
	/// </summary>
	[Fact]
	public void InWater_RunStaysOffAndGravityIsKept()
	{
		StartGame(theme: "Water");
		float gravity = Wolf.mf_Gravity;
		Do("axis Vertical 1");
		Wait(3.5);
		Do("axis Vertical 0");
		Assert.True(Wolf.b_IsSwimming && !Wolf.mb_IsRuningEnable);
		Near(gravity / 2, Wolf.mf_Gravity); // running went off on the way in
		Do("press EnableRun", "press EnableRun");
		Assert.False(Wolf.mb_IsRuningEnable);
		Near(gravity / 2, Wolf.mf_Gravity);
	}

	[Fact]
	public void Fighting_ChaseIdleEnemyBiteAndClawsToFood()
	{
		// Completing level 1 raises this pref to 2, so setting it to 7 starts the game as a player
		// who has reached level 7.
		PlayerPrefs.SetInt("TotalLevelInTheme1", 7);
		StartGame(level: 7);
		Transform w = Wolf.transform;
		EnemyAI bear = Enemies().Single(e => e.mEnemyType == Bear), sheep = Enemies().Single(e => e.mEnemyType == Sheep);
		// The bear starts sqrt(4 + 36), about 6.3 units, away. It must close to under 5.8 within
		// 1.5 seconds.
		bear.transform.position = w.position + new Vector3(-2, 0, 6); // 6.3 units off, facing away
		Wait(1.5);
		Assert.True(Vector3.Distance(bear.transform.position, w.position) < 5.8f, "an attacker chases");
		Assert.Equal(eCHARACTERSTATE.Running, bear.mEnemyState);
		// At 15 units the sheep stays Idle and kinematic, outside the 10-unit range within which
		// prey flees.
		sheep.transform.position = w.position + new Vector3(0, 0, 15);
		Frame();
		Assert.Equal(eCHARACTERSTATE.Idle, sheep.mEnemyState);
		Assert.True(sheep.GetComponent<Rigidbody>().isKinematic);
		// the bear's EnemyAttackCollider reaches the wolf: 5 % of max health, with the blood flash
		bear.transform.position = w.position + w.forward * 1.2f;
		bear.transform.rotation = Quaternion.LookRotation(-w.forward);
		Wait(0.2);
		// Health drops from 5 to about 4.5 after one bite.
		Near(4.5, Wolf.mf_HealthAvaliable);
		Assert.True(Obj("PlayerHitIndicator").guiTexture.color.a > 0.1f);
		bear.transform.position = w.position + new Vector3(40, 0, 0);
		// the claws: a third of the sheep's health a strike, its points and cry; then Food
		Collider claws = F<Collider>(Wolf, "mc_StandAttack");
		sheep.transform.position = w.position + w.forward * 1.6f;
		Do("press Attack");
		Assert.True(claws.enabled);
		// After one strike the sheep keeps two thirds of its maximum health and gives 19 points.
		// Three strikes therefore make 57.
		Near(sheep.mf_HealthMax * 2 / 3, sheep.mf_HealthAvaliable);
		Near(0.75 + 0.1, sheep._followSpeed, 0.001); // capped at 0.75 this close, then 0.1 faster for the hit
		Assert.Equal("19", Text("PlayScore"));
		Assert.Equal(19, Pref("TotalScoreInGame"));
		Assert.True(Saw("one-shot: _Sheep"));
		// The claw collider is still on 0.65 seconds after the press and off by 0.8 seconds. That
		// bounds when the strike window closes.
		Wait(0.65);
		Assert.True(claws.enabled);
		Wait(0.15);
		Assert.False(claws.enabled);
		Assert.True(Wolf.m_Animation.IsPlaying("IdleAnimation"));
		for (int i = 0; i < 2; i++)
		{
			sheep.transform.position = w.position + w.forward * 1.6f;
			Do("press Attack");
			Wait(0.8);
		}
		// A finished sheep becomes Food: its collider turns into a trigger, its AI is disabled and
		// its Rigidbody is gone.
		Assert.Equal("Food", sheep.tag);
		Assert.True(sheep.GetComponent<Collider>().isTrigger);
		Assert.False(sheep.enabled || sheep.GetComponent<Rigidbody>());
		Assert.Equal("57", Text("PlayScore"));
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void PreyFleesWithin10Units()
	{
		StartGame();
		EnemyAI hen = Enemies()[0];
		hen.transform.position = Wolf.transform.position + new Vector3(2, 0, 6);
		Wait(1);
		// The hen starts about 6.3 units away and must be past 7.3 after one second, so it has
		// fled by at least a unit.
		Assert.True(Vector3.Distance(hen.transform.position, Wolf.transform.position) > 7.3f);
		hen.transform.position = Wolf.transform.position + new Vector3(0, 0, 2);
		for (int i = 0; i < 2; i++) { Frame(); Near(0.75, hen._followSpeed); } // capped within 3 units
	}

	/// <summary>
	/// Each 1.2-second hold on Eat is one bite of a carcass, which allows three.
	/// </summary>
	[Fact]
	public void Eating_HoldOver1sBitesThirdBiteRemovesTheCarcass()
	{
		StartGame();
		float before = Wolf.mf_HungryAvaliable;
		// Holding Eat with nothing in reach still lets hunger fall over the held time.
		Do("hold Eat 1.2"); // the hidden button, nothing in reach
		Assert.True(Wolf.mf_HungryAvaliable < before);
		EnemyAI hen = Enemies()[0];
		Kill(hen);
		Wait(11);
		Assert.Equal(eGAME_STATE.Play, Game.mGameState);
		// Two drinks with waits between them, then a third, fill thirst exactly as the carcass
		// arrives. With thirst full, the eat control is the one offered.
		for (int i = 0; i < 2; i++) { Do("press DrinkWater"); Wait(1.1); }
		hen.transform.position = Wolf.transform.position;
		Do("press DrinkWater"); // thirst full as the carcass comes in reach: hunger decides
		Assert.Equal(Wolf.mf_ThirstyMax, Wolf.mf_ThirstyAvaliable);
		Assert.True(Shown("EatUI") && Obj("Eat").guiTexture.enabled);
		Wait(1.1);
		Do("press EnableRun");
		Do("hold Eat 0.3");
		Assert.True(Bar("EatProgressBar") > 50);
		EnemyRespawnController carcass = hen.GetComponent<EnemyRespawnController>();
		Assert.Equal(3, carcass.mi_EatCount);
		float hunger = Wolf.mf_HungryAvaliable, energy = Wolf.mf_EnergyAvaliable;
		Do("hold Eat 1.2");
		// Each bite adds an eighth of maximum hunger and a sixteenth of maximum energy, and lowers
		// mi_EatCount by one.
		Near(hunger + Wolf.mf_HungryMax / 8, Wolf.mf_HungryAvaliable);
		Near(energy + Wolf.mf_EnergyMax / 16, Wolf.mf_EnergyAvaliable, 0.1);
		Wait(1.1);
		Assert.Equal(2, carcass.mi_EatCount);
		Do("press Howl", "hold Eat 1.2"); // a bite while the howl's timer runs
		Wait(1.1);
		Assert.False(F<bool>(Wolf, "mb_IsHowling"));
		Do("hold Eat 1.2");
		Wait(1.1);
		// After the third bite the hen object is destroyed, which Unity's bool conversion reports
		// as false.
		Assert.False(hen);
		Assert.False(Shown("EatUI") || Obj("Eat").guiTexture.enabled);
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void TimeTrialTargets_KillsCountDownToLevelComplete()
	{
		StartGame();
		LevelDataManager level = Level;
		// Each kill lowers mi_TotalEnemyCount. With two hens, the second kill completes the level
		// directly, skipping the cinematic.
		Assert.Equal(2, level.mi_TotalEnemyCount);
		var hens = Enemies();
		Kill(hens[0]);
		Assert.Equal(1, level.i_HenCount);
		Assert.Equal(1, level.mi_TotalEnemyCount);
		Wait(11);
		Kill(hens[1]);
		Assert.Equal(eGAME_STATE.LevelComplete, Game.mGameState);
		Assert.True(Shown("LevelComplete") && !Shown("GamePlayUI"));
		Assert.Equal(2, Pref("TotalLevelInTheme1"));
		// Each hen hit is worth 8 points and a hen takes 3 hits, so two hens give 48.
		Assert.Equal("48", Text("LevelScore")); // 8 a hit, 3 hits a hen
		Assert.Equal("48", Text("TotalScore"));
		Assert.Equal(48, Pref("TotalScoreInGame"));
		Near(new Vector3(0.56f, 0.5f, 0), Vector3.Scale(Obj("LevelScore").transform.position, new Vector3(1, 1, 0)));
		Assert.Equal(0, Pref("CurrentLevleUpValue")); // time trial leaves level-up progress alone
		Wait(1.5);
		// The ad popup appears about 1.5 seconds after completion.
		IntegerPopupAd popup = Find<IntegerPopupAd>(); // LEVEL_COMPLETE (3): popup with the left icon
		Assert.True(popup.LeftIcon.activeSelf && !popup.RightIcon.activeSelf);
		Tap("Share");
		Assert.True(Saw("Share: share dialog shown"));
		Tap("LevelComplete/MoreGames");
		Assert.True(Saw("OpenURL market://search"));
		Assert.False(Shown("RatePopUp"));
		Tap("NextLevel", 2.6);
		Assert.Equal("Snow_Theme", StandIn.Scene);
		Assert.Equal(2, GlobalVariables.g_iSelectedLevelForGamePlay);
		Assert.Equal(2, Level.i_LevelNo);
		Assert.Equal(0, StandIn.Errors);
	}

	/// <summary>
	/// The rate popup appears only after level 2 is complete, and each answer is stored in its own
	/// pref.
	/// </summary>
	[Theory]
	[InlineData("Rate", 1, 0)]
	[InlineData("Cancel", 0, 1)]
	[InlineData("Later", 0, 0)]
	public void RatePopUpAfterLevel2_RecordsTheAnswer(string button, int rated, int cancelled)
	{
		PlayerPrefs.SetInt("TotalLevelInTheme1", 2);
		StartGame(level: 2);
		Game.EnableLevelCompleteUI();
		// The popup must still be hidden at 1.3 seconds and shown by 1.7, which brackets its
		// delay.
		Wait(1.3);
		Assert.False(Shown("RatePopUp"));
		Wait(0.4);
		Assert.Equal(eGAME_STATE.RatePopUp, Game.mGameState);
		Assert.True(Shown("RatePopUp"));
		Tap(button, 1);
		Assert.Equal(rated, Pref("OnRateGameSuccess"));
		Assert.Equal(cancelled, Pref("OnRateCancelClic"));
		Assert.Equal(rated == 1, Saw("OpenURL market://details"));
		Assert.Equal(eGAME_STATE.LevelComplete, Game.mGameState);
		Assert.False(Shown("RatePopUp"));
	}

	[Fact]
	public void GameOver_FailPageAdsAndWaterCollidersRemoved()
	{
		StartGame(theme: "Water");
		int mark = Lines.Count;
		// With hunger at zero, health goes from 5 into the range 0.1 to 4 within half a second and
		// reaches exactly 0 by two seconds.
		Wolf.mf_HungryAvaliable = 0; // an empty belly drains health each frame
		Wait(0.5);
		Assert.InRange(Wolf.mf_HealthAvaliable, 0.1f, 4f);
		Wait(1.5);
		Assert.Equal(0f, Wolf.mf_HealthAvaliable);
		Assert.Equal(eGAME_STATE.GameOver, Game.mGameState);
		Assert.True(Shown("GameOver") && !Shown("GamePlayUI"));
		Assert.True(Saw("one-shot: _LevelFail", mark));
		Wait(2.2);
		// About 2.2 seconds after game over, the Quad and Terrain colliders are removed.
		Assert.False(Obj("Quad").GetComponent<Collider>() || Obj("Terrain").GetComponent<Collider>());
		IntegerPopupAd popup = Find<IntegerPopupAd>(); // LEVEL_FAIL (4): popup with the right icon
		Assert.True(!popup.LeftIcon.activeSelf && popup.RightIcon.activeSelf);
		Tap("GameOver/MoreGames");
		Assert.True(Saw("OpenURL market://search", mark));
		Tap("GameOver/Retry", 2.6);
		Assert.Equal("Water_Theme", StandIn.Scene);
		Assert.Equal(1, Level.i_LevelNo);
		// Retry reloads the level straight into Mission, skipping the Instruction help page a
		// fresh start shows.
		Assert.Equal(eGAME_STATE.Mission, Game.mGameState);
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void Pause_PageMissionSoundAndResumeAfterAQuarterSecond()
	{
		StartGame();
		Kill(Enemies()[0]);
		Wait(11);
		Tap("Pause");
		Assert.Equal(eGAME_STATE.Pause, Game.mGameState);
		Assert.True(Shown("PauseMenu") && Shown("Missions") && !Shown("GamePlayUI"));
		// The pause page shows the hens still needed; one of two is dead, so it reads X1.
		Assert.Equal("X1", Level.transform.Find("Missions/TargetHen/Count").guiText.text); // the remaining count
		Tap("PauseMenu/Sound");
		Assert.Equal(0, Pref("IsSoundEnabled"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SoundOffTextures", Obj("PauseMenu/Sound").guiTexture.texture.name);
		Tap("PauseMenu/Sound");
		Assert.Equal(1f, AudioListener.volume);
		Tap("PauseMenu/MoreGames");
		Assert.True(Saw("OpenURL market://search"));
		// Resuming is delayed: the state is still Pause 0.2 seconds after the tap and Play by 0.6.
		Tap("ClosePause", 0.2);
		Assert.Equal(eGAME_STATE.Pause, Game.mGameState);
		Wait(0.4);
		Assert.Equal(eGAME_STATE.Play, Game.mGameState);
		Assert.True(Shown("GamePlayUI") && !Shown("PauseMenu") && !Shown("Missions"));
		// One dead hen kept its 24 points, three hits at 8, through the pause.
		Assert.Equal("24", Text("PlayScore")); // the points from before the pause
		Tap("Pause");
		Tap("PauseMenu/Retry", 2.6);
		Assert.Equal("Snow_Theme", StandIn.Scene);
		Assert.Equal(eGAME_STATE.Mission, Game.mGameState);
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void FreeRoamLevelling_PointsAddToProgressAndTheHud()
	{
		StartGame(freeRoam: true);
		Assert.Equal("0/100", Text("LevelUpScore"));
		Assert.Equal("1", Text("LevelPlayer"));
		EnemyAI prey = FreeRoamAnimals()[0];
		// Free-roam prey is a Hen worth 8 points a hit or a Rabbit worth 14. The level-up bar
		// shows the points out of 100, so 8 points reads 8.
		int points = prey.mEnemyType == Hen ? 8 : 14;
		Hit(prey);
		Assert.Equal(points, Pref("CurrentLevleUpValue"));
		Assert.Equal(points, Pref("TotalScoreInGame"));
		Assert.Equal(points + "/100", Text("LevelUpScore"));
		Near(points, Bar("LevelUpBar"));
		Assert.Equal(1, Pref("CurrentLevelOfPlayer"));
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void FreeRoamSpawning_OneAnimalAtEachUnseenFarPointAndBackAfterDeath()
	{
		StartGame(freeRoam: true);
		var animals = FreeRoamAnimals();
		// the camera looks along +z from behind the wolf: points 4-6 lie behind it, 12 units off
		GameObject Point(EnemyAI a) { return a.GetComponent<EnemyRespawnController>().mg_RefGameObjectForRespawnAfterrDetah; }
		Assert.Equal(new[] { "SpawnPoint4", "SpawnPoint5", "SpawnPoint6" }, animals.Select(a => Point(a).name).OrderBy(n => n));
		Assert.All(animals, a => Near(Point(a).transform.position, a.transform.position));
		Assert.All(animals, a => Assert.Contains(a.mEnemyType, new[] { Hen, Rabbit }));
		EnemyAI first = animals[0];
		GameObject point = Point(first);
		Kill(first);
		var now = FreeRoamAnimals();
		Assert.Equal(3, now.Count);
		Assert.DoesNotContain(first, now);
		Assert.Contains(now, a => Point(a) == point);
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void MiniMap_NearEnemiesAtTheirOffsetOthersParkedPlayerTurns()
	{
		StartGame();
		MiniMapHandler map = Find<MiniMapHandler>();
		var marks = F<ArrayList>(map, "_arrEnemyIndicator").Cast<GameObject>().ToList();
		var hens = Enemies();
		Transform w = Wolf.transform;
		hens[0].transform.position = w.position + new Vector3(10, 0, 0);
		hens[1].transform.position = w.position + new Vector3(0, 0, 30);
		Frame();
		Vector3 d = hens[0].transform.position - w.position;
		// Indicators map a world offset (x, z) to local (x / 20, z / 20, -0.5). A hen 10 units
		// along x lands at (0.5, 0, -0.5).
		Near(new Vector3(d.x / 20, d.z / 20, -0.5f), marks[0].transform.localPosition, 0.001f);
		Near(new Vector3(0.5f, 0, -0.5f), marks[0].transform.localPosition, 0.02f);
		// A hen 30 units away is out of map range, so its indicator is parked far off at (10000,
		// 100000, 1).
		Near(new Vector3(10000, 100000, 1), marks[1].transform.localPosition);
		Do("axis Horizontal 1");
		Wait(0.5);
		Do("axis Horizontal 0");
		Frame();
		// The player indicator's z rotation tracks 10 minus the wolf's yaw. Half a second of
		// turning at about 30 degrees a second leaves the yaw between 10 and 20.
		Near(0, Turn(10 - w.localEulerAngles.y, map.mg_PlayerIndicator.transform.localEulerAngles.z), 0.1);
		Assert.InRange(Turn(0, w.localEulerAngles.y), 10f, 20f);
	}

	[Fact]
	public void KillCinematic_OrbitsFor10Point5sButNotAfterTheLastKill()
	{
		StartGame();
		var hens = Enemies();
		GameObject orbit = F<GameObject>(Game, "CinematicCameraObject");
		Hit(hens[0]);
		Wait(0.6);
		Hit(hens[0]);
		Wait(0.6);
		Hit(hens[0]);
		Assert.Equal(eGAME_STATE.CinematicEffect, Game.mGameState);
		Assert.True(orbit.activeSelf);
		float yaw = orbit.transform.eulerAngles.y;
		Wait(1);
		// The orbit camera turns about 35 degrees in its first second. The game stays in
		// CinematicEffect at 10 seconds and is back in Play by 11.
		Near(35, Turn(yaw, orbit.transform.eulerAngles.y), 1.5);
		Wait(9);
		Assert.Equal(eGAME_STATE.CinematicEffect, Game.mGameState);
		Wait(1);
		Assert.Equal(eGAME_STATE.Play, Game.mGameState);
		Assert.False(orbit.activeSelf);
		Kill(hens[1]);
		Assert.Equal(eGAME_STATE.LevelComplete, Game.mGameState);
		Assert.False(orbit.activeSelf);
		Assert.Equal(0, StandIn.Errors);
	}
}
