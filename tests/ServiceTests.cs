// Sound, ads, and the small components (in tiny scenes built through the stand-in).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Some tests here use the menu scene loaded at launch. Others register a tiny scene with
/// StandIn.Register and load it, so each component runs on its own.
/// </summary>
public class ServiceTests : World
{
	[Fact]
	public void SoundAndMute_ClipsPlayWolfSoundsDoNotStackMuteFollows()
	{
		// Sound is turned off before the menu loads, which shows the stored setting is applied at
		// load.
		PlayerPrefs.SetInt("IsSoundEnabled", 0);
		Wait(2.2);
		Assert.Equal("MenuScene", StandIn.Scene);
		Assert.Equal(0f, AudioListener.volume); // the stored setting applies on load
		Assert.True(Saw("sound play: _Envi in 4 s"));
		SoundManager s = SoundManager.mInstance;
		// Counts taken from mark cover only the sound calls below.
		int mark = Lines.Count;
		s.PlayBG2Sound(eSoundState.On);
		Assert.True(s._BGSound2.isPlaying);
		s.PlayBG2Sound(eSoundState.Off);
		Assert.False(s._BGSound2.isPlaying);
		// PlayEffects plays the hen sound but gives no line for Wolf_Howling.
		s.PlayEffects(eSounds.Hen);
		s.PlayEffects(eSounds.Wolf_Howling); // not an effect
		// Two howls in a row give a single line, while two attacks give two one-shots.
		s.PlayPlayerEffects(eSounds.Wolf_Howling);
		s.PlayPlayerEffects(eSounds.Wolf_Howling);
		s.PlayPlayerEffects(eSounds.Wolf_Attack);
		s.PlayPlayerEffects(eSounds.Wolf_Attack);
		Assert.True(Saw("sound play: _BG2", mark));
		Assert.Equal(1, Count("one-shot: _Hen", mark));
		Assert.Equal(1, Count("_WolfHowling", mark));
		Assert.Equal(2, Count("one-shot: _WolfAttacking", mark));
		// Each ChangeSound call flips both the volume and the pref, starting here from muted.
		mute m = Obj("MenuHandler").GetComponent<mute>();
		m.ChangeSound();
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(1, Pref("IsSoundEnabled"));
		m.ChangeSound();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, Pref("IsSoundEnabled"));
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void Ads_InterstitialForListedStatesPopupIconsHideAndShow()
	{
		IntegerAdsManager ads = Ads;
		// One frame lets the manager request its first interstitial.
		Frame();
		Assert.True(Saw("AdMob: interstitial requested for test-admob-id"));
		// OTHERS hides the Gplus button and shows no interstitial.
		ads.ShowAd(GameState.OTHERS);
		Assert.True(Saw("Gplus: button hidden"));
		Assert.False(Saw("interstitial shown"));
		ads.ShowAd(GameState.LEVEL_COMPLETE);
		Assert.Equal(1, Count("AdMob: interstitial shown"));
		Assert.False(Saw("Gplus: button shown")); // offline
		// GAME_PLAY creates no popup. LEVEL_COMPLETE then creates one with only the left icon
		// active.
		ads.ShowPopupAd(GameState.GAME_PLAY);
		Assert.Null(Find<IntegerPopupAd>());
		ads.ShowPopupAd(GameState.LEVEL_COMPLETE);
		IntegerPopupAd popup = Find<IntegerPopupAd>();
		Assert.True(popup.LeftIcon.activeSelf && !popup.RightIcon.activeSelf);
		Assert.Equal("Example+Games", popup.PublisherName);
		// Hiding keeps the popup's own renderer on but turns off the icon renderers and every
		// collider. ShowPopupAd with no argument turns all of them back on.
		ads.HidePopupAd();
		Assert.True(popup.GetComponent<Renderer>().enabled);
		Assert.False(popup.LeftIcon.GetComponent<Renderer>().enabled);
		Assert.All(popup.GetComponentsInChildren<BoxCollider>(), c => Assert.False(c.enabled));
		ads.ShowPopupAd();
		Assert.All(popup.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));
		Assert.All(popup.GetComponentsInChildren<BoxCollider>(), c => Assert.True(c.enabled));
		Assert.Equal(0, StandIn.Errors);
	}

	[Fact]
	public void ScrollUVOffsetIs2After4sAndTimedDestroyRemovesAfter5s()
	{
		// Both objects are declared outside the builder so the lambda can assign them and the test
		// can read them after Load.
		GameObject scroller = null, doomed = null;
		StandIn.Register("Tiny", () =>
		{
			scroller = new GameObject("Scroller");
			scroller.AddComponent<MeshRenderer>();
			scroller.AddComponent<ScrollUV>();
			doomed = new GameObject("Doomed");
			doomed.AddComponent<SM_destroyThisTimed>();
		});
		StandIn.Load("Tiny");
		Wait(4);
		Near(new Vector3(2, 2, 0), scroller.GetComponent<Renderer>().material.mainTextureOffset, 0.001f);
		// A destroyed UnityEngine.Object converts to false, so this check and the one after 1.1 s
		// more show the object is alive at 4 s and gone by 5.1 s.
		Assert.True(doomed);
		Wait(1.1);
		Assert.False(doomed);
		Assert.Null(Obj("Doomed"));
		Assert.Equal(0, StandIn.Errors);
	}

	/// <summary>
	/// Page receives the ButtonClickAnimationComplete message from the button's parent, and the
	/// test expects exactly one click counted.
	/// </summary>
	class Page : MonoBehaviour
	{
		public int clicks;
		void ButtonClickAnimationComplete() { clicks++; }
	}

	[Fact]
	public void SmallComponents_ScrollersSizeBarsButtonBodyAndLevel()
	{
		var g = new Dictionary<string, GameObject>();
		// Level 2 is chosen before the scene loads, so LevelEnableHandler activates L2 and leaves
		// L1 off.
		GlobalVariables.g_iSelectedLevelForGamePlay = 2;
		StandIn.Register("Tiny", () =>
		{
			// Make records each new object in g under its name.
			GameObject Make(string n) { return g[n] = new GameObject(n); }
			Make("UV").AddComponent<MeshRenderer>().materials = new[] { new Material("a"), new Material("b") };
			UVScroller uv = g["UV"].AddComponent<UVScroller>();
			uv.mf_SpeedX = 0.25f;
			uv.mf_SpeedY = 0.5f;
			// Slot 1 means only the second material scrolls, and materials[0] stays at zero.
			uv.mi_TargetMaterialSlot = 1;
			Make("SM").AddComponent<MeshRenderer>();
			g["SM"].AddComponent<SM_UVScroller>();
			GUITexture size = Make("Size").AddComponent<GUITexture>();
			// A 256x128 texture in a 1x1 inset shows that GUISizeHandler sets the inset size from
			// the texture and keeps the position at 10, 20.
			size.texture = new Texture { width = 256, height = 128 };
			size.pixelInset = new Rect(10, 20, 1, 1);
			g["Size"].AddComponent<GUISizeHandler>();
			Make("Bar").AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 20, 40);
			g["Bar"].AddComponent<GUITestProgressBar>();
			Make("Sprite").AddComponent<MeshRenderer>();
			g["Sprite"].AddComponent<SpriteProgressBarTestScript>();
			Make("Page").AddComponent<Page>();
			Make("Button").transform.parent = g["Page"].transform;
			g["Button"].AddComponent<ButtonScalingAnimation>();
			Make("Body").AddComponent<BoxCollider>();
			g["Body"].AddComponent<Rigidbody>();
			g["Body"].AddComponent<EnemyRespawnController>();
			Make("Player").tag = "Player";
			g["Player"].AddComponent<BoxCollider>();
			// The player starts 5 units away. Moving it to the origin beside the body makes the
			// body kinematic, and moving it back out clears that.
			g["Player"].transform.position = new Vector3(5, 0, 0);
			Make("L1").SetActive(false);
			Make("L2").SetActive(false);
			Make("Levels").AddComponent<LevelEnableHandler>()._Levels = new[] { g["L1"], g["L2"] };
		});
		StandIn.Load("Tiny");
		Assert.Equal(new Rect(10, 20, 256, 128), g["Size"].GetComponent<GUITexture>().pixelInset); // 1280x800 art on a 1280x800 screen
		Assert.True(!g["L1"].activeSelf && g["L2"].activeSelf);
		// The button is scaled up at 0.067 s and back to 1 by 0.467 s, and by then the page has
		// received one completion.
		g["Button"].GetComponent<ButtonScalingAnimation>().OnButtonClick(g["Page"]);
		Wait(0.067);
		Assert.True(g["Button"].transform.localScale.x > 1.001f);
		Wait(0.4);
		Near(Vector3.one, g["Button"].transform.localScale, 0.0001f);
		Assert.Equal(1, g["Page"].GetComponent<Page>().clicks);
		Rigidbody body = g["Body"].GetComponent<Rigidbody>();
		g["Player"].transform.position = Vector3.zero;
		Frame();
		Assert.True(body.isKinematic);
		g["Player"].transform.position = new Vector3(5, 0, 0);
		Frame();
		Assert.False(body.isKinematic);
		// The expected values depend on t. At about 1.1 s the bar width is 20 - 10 × 1.1 = 9. Two
		// seconds later the width is near zero and the height has started to shrink.
		Wait(1.1 - Time.time);
		float t = Time.time;
		Near(new Vector3(0, 0, 0), g["UV"].GetComponent<Renderer>().materials[0].mainTextureOffset, 0.0001f);
		Near(new Vector3(0.25f * t, 0.5f * t, 0), g["UV"].GetComponent<Renderer>().materials[1].mainTextureOffset, 0.001f);
		Near(new Vector3(0, 0.5f * t, 0), g["SM"].GetComponent<Renderer>().material.mainTextureOffset, 0.001f);
		Near(0.49, g["Sprite"].GetComponent<Renderer>().material.mainTextureOffset.x, 0.0001);
		Rect bar = g["Bar"].GetComponent<GUITexture>().pixelInset;
		Near(20 - 10 * t, bar.width, 0.5);
		Assert.Equal(40f, bar.height);
		Wait(2);
		bar = g["Bar"].GetComponent<GUITexture>().pixelInset;
		Assert.True(bar.width <= 0.01f && bar.height < 40 && bar.height > 0);
		Near(0.47, g["Sprite"].GetComponent<Renderer>().material.mainTextureOffset.x, 0.0001);
		Assert.Equal(0, StandIn.Errors);
	}
}
