// The loading screen and the menu, driven by the host's taps.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test begins at a fresh launch built by World's constructor, so Time.time counts from the
/// loading screen. The absolute waits below, such as 9.9 - Time.time, therefore land at fixed
/// moments of the intro.
/// </summary>
public class MenuTests : World
{
	[Fact]
	public void LoadingScreen_CyclesTheTextAndLoadsTheMenuAfter2s()
	{
		// Seeded to 1 so that the later check for 0 shows the loading screen clears this key.
		PlayerPrefs.SetInt("OnRateCancelClic", 1);
		// The text object is reached only through the loading script's mg_Text field, which F
		// reads by name.
		GUIText text = F<GameObject>(Find<LoadingPageScript>(), "mg_Text").guiText;
		// At 0.5 s the text has no dot yet. At 1.2 s it has one, so the cycle steps between those
		// two moments.
		Wait(0.5);
		Assert.Equal("Loading", text.text);
		Assert.Equal(0, Pref("OnRateCancelClic"));
		Wait(0.7);
		Assert.Equal("Loading.", text.text);
		Wait(0.7);
		// At 1.9 s the scene is still LoadingScene, and by 2.2 s it is MenuScene, so the switch
		// falls inside that 0.3 s window.
		Assert.Equal("LoadingScene", StandIn.Scene);
		Wait(0.3);
		Assert.Equal("MenuScene", StandIn.Scene);
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void FirstMenuLoad_SeedsDefaultsAndRunsTheIntroTimeline()
	{
		// 2.2 s is just past the menu load, so the defaults read below are the ones a first load
		// writes.
		Wait(2.2);
		Assert.Equal("MenuScene", StandIn.Scene);
		// TotalThemeEnabled starts at 2, and every other seeded key starts at 1.
		foreach (var (key, value) in new[] { ("TotalLevelInTheme1", 1), ("TotalLevelInTheme2", 1), ("CurrentLevelOfPlayer", 1),
			("TotalWolfEnabled", 1), ("TotalThemeEnabled", 2), ("IsSoundEnabled", 1) })
			Assert.Equal(value, Pref(key));
		GameObject wolf = Menu.mg_MenuWolf;
		Animation anim = wolf.GetComponent<Animation>();
		// The starting positions let the check after 3 s show that both the wolf and the camera
		// moved more than one unit along their splines.
		Vector3 wolfAt = wolf.transform.position, camAt = Camera.main.transform.position;
		Wait(3);
		Assert.True((wolf.transform.position - wolfAt).magnitude > 1 && (Camera.main.transform.position - camAt).magnitude > 1, "splines");
		// the menu starts at 2.1 s: camera handed over at +8, jump at +11.5, menu page at +12, touch at +13.2
		Wait(9.9 - Time.time);
		Assert.False(MenuPageCameraScript.Instance.mb_StartCameraAnimation);
		Wait(0.4);
		Assert.True(MenuPageCameraScript.Instance.mb_StartCameraAnimation);
		// 13.4 s is 0.2 s before the jump at 2.1 + 11.5 = 13.6 s, and 13.8 s is after it.
		Wait(13.4 - Time.time);
		Assert.False(anim.IsPlaying("c_JumpAniamtion"));
		Wait(0.4);
		Assert.True(anim.IsPlaying("c_JumpAniamtion"));
		// The jump clip plays slowed down, at speed 0.23.
		Near(0.23, anim["c_JumpAniamtion"].speed);
		// At 13.8 s the menu page is not up yet. At 14.2 s it has passed 2.1 + 12 = 14.1 s and is
		// shown.
		Assert.False(Shown("MenuPage"));
		Wait(0.4);
		Assert.True(Shown("MenuPage"));
		// touch is taken only once the intro hands the menu page over
		Wait(14.9 - Time.time);
		// At 14.9 s touch is still off until 15.3 s, so this Play tap is dropped: no mode page
		// appears and the page is not Menu yet.
		Tap("Play", 0.1);
		Assert.False(Shown("ModePage"));
		Assert.NotEqual(ePAGE.Menu, Menu.mPageSelected);
		// At 15.4 s the intro has handed over, so the page is Menu and menu touch is on.
		Wait(15.4 - Time.time);
		Assert.Equal(ePAGE.Menu, Menu.mPageSelected);
		Assert.True(GlobalVariables.g_bMenuTouch);
		Assert.True(wolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
		// This is the same resting point that a later menu load places the wolf at directly.
		Near(new Vector3(556.29f, 5.175189f, 322.6224f), wolf.transform.position);
		// MENU (1) is in the interstitial and popup lists, with both icons
		Assert.Equal(1, Count("AdMob: interstitial shown"));
		IntegerPopupAd popup = Find<IntegerPopupAd>();
		// The menu popup has both icons active, while the level-complete popup in ServiceTests has
		// only the left one.
		Assert.True(popup.LeftIcon.activeSelf && popup.RightIcon.activeSelf);
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void LaterMenuLoad_SkipsTheIntroAndTakesTouchAtOnce()
	{
		// Starting free roam and going home through the pause menu makes the next menu load a
		// later one, not the first.
		StartGame(freeRoam: true);
		Tap("Pause");
		// mark is the number of output lines so far, so Saw below looks only at lines written
		// after the return.
		int mark = Lines.Count;
		// 2.6 s covers the roughly 2 s spent in the loading scene.
		Tap("PauseMenu/Home", 2.6);
		Assert.Equal("MenuScene", StandIn.Scene);
		GameObject wolf = Menu.mg_MenuWolf;
		Assert.True(GlobalVariables.g_bMenuTouch);
		Assert.Equal(ePAGE.Menu, Menu.mPageSelected);
		Assert.True(Shown("MenuPage"));
		// Neither spline controller is enabled, so the intro does not replay.
		Assert.False(wolf.GetComponent<SplineController>().enabled || Camera.main.GetComponent<SplineController>().enabled);
		Near(new Vector3(556.29f, 5.175189f, 322.6224f), wolf.transform.position);
		Near(130, wolf.transform.eulerAngles.y);
		// The camera starts at the title page anchor, with no move toward it.
		Near(Obj("TitlePageAnchor").transform.position, Camera.main.transform.position);
		Assert.True(wolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
		// No pending Invoke remains for the jump steps either.
		Assert.False(Menu.IsInvoking("JumpAfterMovement") || Menu.IsInvoking("OnJumpAnimationComplete"));
		Assert.True(Saw("sound play: _BG1", mark));
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void Settings_SoundPromoMoreGamesAndHome()
	{
		// ToMenu waits to 16 s, which is past the 15.3 s moment when touch comes on.
		ToMenu();
		// The 3 s wait gives the camera time to reach the settings anchor that is checked below.
		Tap("SettingsButton", 3);
		Assert.Equal(ePAGE.Settings, Menu.mPageSelected);
		Assert.True(Shown("SettingsPage") && !Shown("MenuPage") && !GlobalVariables.g_bMenuTouch);
		Near(Obj("SettingsPageAnchor").transform.position, Camera.main.transform.position);
		GUITexture icon = Obj("SettingsPage/Sound").guiTexture;
		// Each Sound tap toggles three things together: the stored pref, AudioListener.volume and
		// the icon texture.
		Tap("Sound");
		Assert.Equal(0, Pref("IsSoundEnabled"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SoundOffTextures", icon.texture.name);
		Tap("Sound");
		Assert.Equal(1, Pref("IsSoundEnabled"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("SoundOnTextures", icon.texture.name);
		Tap("Promo");
		Assert.True(Saw("Promo popup: "));
		// The host command stands for the ad manager's promo callback with a wrong code. The toast
		// appears and the unlock prefs stay at 1.
		Do("send IntegerAdsManager PromoCallBack abc");
		Assert.True(Saw("Toast: PromoCode is incorrect.."));
		Assert.Equal(1, Pref("TotalWolfEnabled"));
		Assert.Equal(1, Pref("TotalLevelInTheme1"));
		Tap("SettingsPage/MoreGames");
		Assert.True(Saw("OpenURL market://search?q=pub:Example+Games"));
		Tap("SettingsPage/Home", 1);
		Assert.Equal(ePAGE.Menu, Menu.mPageSelected);
		Assert.True(Shown("MenuPage") && !Shown("SettingsPage"));
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void Store_HidesWhatIsOwnedAndRequestsUnpaid()
	{
		ToMenu();
		// NoAds is set as owned before the store opens, so Buy1 is hidden and the other two offers
		// remain.
		PlayerPrefs.SetString("NoAds", "true");
		Tap("StoreButton", 3);
		Assert.Equal(ePAGE.Store, Menu.mPageSelected);
		Assert.True(Shown("StorePage") && !Shown("MenuPage"));
		Assert.False(Shown("StorePage/Buy1"));
		Assert.True(Shown("StorePage/Buy2") && Shown("StorePage/Buy3"));
		Tap("Buy2");
		Tap("Buy3");
		Assert.True(Requested("unlockallwolves") && Requested("unlockallwolvesandlevels"));
		// Billing starts unpaid from World's constructor, so both requests end as not paid and
		// nothing is unlocked.
		Assert.Equal(2, Count("purchase not paid"));
		Assert.Equal(1, Pref("TotalWolfEnabled"));
		Assert.Equal(1, Pref("TotalLevelInTheme1"));
		Tap("StorePage/Home", 1);
		Assert.Equal(ePAGE.Menu, Menu.mPageSelected);
		Assert.True(Shown("MenuPage") && !Shown("StorePage"));
	}

	[Fact]
	public void NoAds_RequestsItsProductAndHidesOnceOwned()
	{
		ToMenu();
		// With billing unpaid, the product is requested, but the NoAds pref stays empty and the
		// button stays visible.
		Tap("NoAds");
		Assert.True(Requested("noads"));
		Assert.Equal("", PlayerPrefs.GetString("NoAds"));
		Assert.True(Obj("NoAds").guiTexture.enabled);
		// Marking billing paid makes the next tap succeed. It writes "true" under both NoAds and
		// noads and hides the button.
		GoogleIAB.paid = true;
		Tap("NoAds");
		Assert.Equal("true", PlayerPrefs.GetString("NoAds"));
		Assert.Equal("true", PlayerPrefs.GetString("noads"));
		Assert.False(Obj("NoAds").guiTexture.enabled);
	}

	[Fact]
	public void TimeTrialPath_ModeThemeLevelPagesAndBack()
	{
		// Three snow levels and two water levels are open, so the two themes show different lock
		// patterns.
		PlayerPrefs.SetInt("TotalLevelInTheme1", 3);
		PlayerPrefs.SetInt("TotalLevelInTheme2", 2);
		ToMenu();
		Tap("Play", 1);
		Assert.Equal(ePAGE.ModeSelection, Menu.mPageSelected);
		Assert.True(Shown("ModePage") && !Shown("MenuPage"));
		Tap("TimeTrail", 1);
		Assert.Equal(eGAMEPLAY_MODE.TIMETRAIL, GlobalVariables.mGamePlayMode);
		Assert.Equal(ePAGE.ThemeSelection, Menu.mPageSelected);
		Assert.True(Shown("ThemePage") && !Shown("ModePage"));
		// Back from the theme page returns to the menu page, not to mode selection.
		Tap("ThemePage/Back", 3);
		Assert.Equal(ePAGE.Menu, Menu.mPageSelected);
		Assert.True(Shown("MenuPage") && !Shown("ThemePage"));
		ToLevelPage("Snow");
		Assert.Equal(ePAGE.LevelSelection, Menu.mPageSelected);
		Assert.True(Shown("LevelPage"));
		// With three snow levels open, locks 1 to 3 are hidden and locks 4 and 15 are shown.
		Assert.Equal(new[] { false, false, false, true, true }, new[] { 1, 2, 3, 4, 15 }.Select(i => Obj("Lock" + i).guiTexture.enabled));
		Assert.True(Obj("UnlockAllLevels").guiTexture.enabled);
		// Back from the level page returns to mode selection and skips the theme page.
		Tap("LevelPage/Back", 1);
		Assert.Equal(ePAGE.ModeSelection, Menu.mPageSelected);
		Assert.True(Shown("ModePage") && !Shown("LevelPage"));
		Tap("TimeTrail", 1);
		Tap("Water", 1); // fewer open levels than snow: their locks shown again
		Assert.Equal(new[] { false, false, true, true }, new[] { 1, 2, 3, 4 }.Select(i => Obj("Lock" + i).guiTexture.enabled));
		// Level 3 is locked in water, so the tap leaves the page and the selected level unchanged.
		Tap("3", 1);
		Assert.Equal(ePAGE.LevelSelection, Menu.mPageSelected);
		Assert.Equal(1, GlobalVariables.g_iSelectedLevelForGamePlay);
		// Level 2 is open, so it is selected, and after 3 s the wolf page is showing.
		Tap("2", 3);
		Assert.Equal(2, GlobalVariables.g_iSelectedLevelForGamePlay);
		Assert.Equal(ePAGE.WolfSelection, Menu.mPageSelected);
		Assert.True(Shown("WolfPage") && !Shown("LevelPage"));
		// Two level-page visits from the default count of 0 stay below the third visit, which is
		// the one that opens the pop-up.
		Assert.False(Shown("LevelUnlockPopUp"));
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void FreeRoamPath_WolfPageDirectlyAndAlwaysSnow()
	{
		ToMenu();
		Tap("Play", 1);
		// Free roam skips the theme and level pages, lands on the wolf page, and leaves touch on.
		Tap("FreeRoam", 3);
		Assert.Equal(eGAMEPLAY_MODE.FREE_ROAM, GlobalVariables.mGamePlayMode);
		Assert.Equal(ePAGE.WolfSelection, Menu.mPageSelected);
		Assert.True(Shown("WolfPage") && !Shown("ModePage") && !Shown("ThemePage") && GlobalVariables.g_bMenuTouch);
		// In free roam, Back from the wolf page returns to mode selection.
		Tap("WolfPage/Back", 1);
		Assert.Equal(ePAGE.ModeSelection, Menu.mPageSelected);
		Assert.True(Shown("ModePage") && !Shown("WolfPage"));
		Tap("FreeRoam", 3);
		// Selecting a wolf in free roam loads Snow_Theme even though no theme was chosen.
		Tap("SelectWolfCollider", 0.1);
		Assert.Equal("LoadingScene", StandIn.Scene);
		Wait(2.1);
		Assert.Equal("Snow_Theme", StandIn.Scene);
	}

	[Fact]
	public void WolfPage_ArrowsNamesLocksUnlockAndSelection()
	{
		ToMenu();
		ToWolfPage(theme: "Water");
		GUITexture next = Obj("Next").guiTexture, prev = Obj("Prev").guiTexture, title = Obj("WolfTitle").guiTexture;
		Assert.True(Obj("Wolf1").GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
		Assert.False(prev.enabled);
		// The title texture index is one below the wolf number, so wolf 1 shows g_WolfName[0].
		Assert.Equal("g_WolfName[0]", title.texture.name);
		// Wolf 1 is already open, so no buy base is shown.
		Assert.False(Shown("BuyBase"));
		Tap("Next", 0.2);
		Tap("Next", 0.2); // within the 2 s walk: ignored
		// Only the first of the two taps counted, so the selection moved from wolf 1 to wolf 2.
		Assert.Equal(2, GlobalVariables.g_iCurrentWolfSelected);
		Assert.True(prev.enabled && next.enabled);
		Assert.Equal("g_WolfName[1]", title.texture.name);
		// The unlock texture index is two below the wolf number: wolf 2 shows g_WolfUnlock[0], and
		// wolf 4 shows g_WolfUnlock[2].
		Assert.Equal("g_WolfUnlock[0]", Obj("BuyBase").guiTexture.texture.name);
		Wait(3);
		Tap("SelectWolfCollider"); // locked
		// A locked wolf does not start loading, so the scene stays MenuScene.
		Assert.Equal("MenuScene", StandIn.Scene);
		Tap("Next", 2);
		Tap("Next", 2); // wolf 3 sent out before its walk-in ends: that walk-in is over
		Assert.Equal(4, GlobalVariables.g_iCurrentWolfSelected);
		// The Next arrow hides on the last wolf, wolf 4.
		Assert.False(next.enabled);
		Assert.Equal("g_WolfName[3]", title.texture.name);
		Assert.Equal("g_WolfUnlock[2]", Obj("BuyBase").guiTexture.texture.name);
		Wait(1.5);
		// 1.5 s after the second tap, wolf 3 has reached the end of the exit path and has stopped
		// idling, while wolf 4 has entered and idles.
		Near(iTweenPath.GetPath("WolfExit").Last(), Obj("Wolf3").transform.position);
		Assert.False(Obj("Wolf3").GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
		Near(iTweenPath.GetPath("WolfEntry").Last(), Obj("Wolf4").transform.position);
		Assert.True(Obj("Wolf4").GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
		Tap("UnlockAllWolf");
		Assert.True(Requested("unlockallwolves"));
		Tap("Prev", 2);
		Tap("Prev", 2);
		// Three Prev taps return to wolf 1, where the Prev arrow and the buy base are both hidden.
		Tap("Prev", 3);
		Assert.Equal(1, GlobalVariables.g_iCurrentWolfSelected);
		Assert.False(prev.enabled || Shown("BuyBase"));
		// In time trial, Back from the wolf page returns to the level page rather than to mode
		// selection.
		Tap("WolfPage/Back", 1);
		Assert.Equal(ePAGE.LevelSelection, Menu.mPageSelected);
		Assert.True(Shown("LevelPage") && !Shown("WolfPage"));
		Tap("1", 3);
		Tap("SelectWolfCollider", 0.1);
		Assert.Equal("LoadingScene", StandIn.Scene);
		Wait(2.1);
		Assert.Equal("Water_Theme", StandIn.Scene);
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void MenuWolves_IdleAndHowlAlternateAndWalkTheNamedPaths()
	{
		ToMenu();
		Animation anim = Menu.mg_MenuWolf.GetComponent<Animation>();
		// howls is the baseline count, so only howls made during the sampling loop are counted.
		int howls = Count("one-shot: _WolfHowling");
		bool idled = false, howled = false;
		// Forty samples 0.5 s apart cover 20 s, which is long enough to catch both the idle clip
		// and the howl clip.
		for (int i = 0; i < 40; i++)
		{
			Wait(0.5);
			idled |= anim.IsPlaying("IdleAniamtion");
			howled |= anim.IsPlaying("HowlingAnimation");
		}
		Assert.True(idled && howled);
		Assert.True(Count("one-shot: _WolfHowling") > howls);
		Tap("Play", 1);
		Tap("FreeRoam", 3);
		GameObject w1 = Obj("Wolf1"), w2 = Obj("Wolf2");
		// Next starts wolf 1 walking toward the exit, and its idle handler is off while it walks.
		Tap("Next", 1);
		Assert.True(w1.GetComponent<Animation>().IsPlaying("WalkAniamtion"));
		Assert.False(w1.GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
		// 2.5 s is past the 2 s walk, so both wolves have reached the far ends of their paths.
		Wait(2.5);
		Near(iTweenPath.GetPath("WolfExit").Last(), w1.transform.position);
		Near(iTweenPath.GetPath("WolfEntry").Last(), w2.transform.position);
		Assert.True(w2.GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
		Assert.False(w1.GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
		// Prev reverses the exchange: both wolves return to the first points of their paths, and
		// wolf 1 idles again.
		Tap("Prev", 3.5);
		Near(iTweenPath.GetPath("WolfExit").First(), w1.transform.position);
		Near(iTweenPath.GetPath("WolfEntry").First(), w2.transform.position);
		Assert.True(w1.GetComponent<MenuchanracterIdleAnimationHandler>().enabled);
	}
}
