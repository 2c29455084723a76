/*
 * Checks the Menu scene against the prefs file: defaults on a first start and their display on
 * later starts, sound values, rewarded ads, unpaid coin purchases, the settings toggles, the back
 * key order, links and quitting through Program.Main, and resuming from a pause. Each test starts
 * from Engine's clean state and mixes Run and Step, so prefs set between them are seen by the next
 * start or frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Engine
{
	[Fact]
	public void FirstStartWritesDefaultsAndLaterStartsReadThem ()
	{
		Run ("Menu");
		// Expected values pair by position: Removeads 0, Buttons 1, Tilt 0, Coin 0, Sound Settings
		// 1.
		Assert.Equal (new[] { 0, 1, 0, 0, 1 }, new[] { "Removeads", "Buttons", "Tilt", "Coin", "Sound Settings" }.Select (PlayerPrefs.GetInt));
		Assert.Equal ("0", Get<Text> ("coin").text);
		Assert.True (On ("btn") && !On ("tilt") && On ("soundON") && !On ("soundOFF") && !AudioListener.pause);
		var music = GameObject.sceneObjects.Single (o => o.tag == "Music").GetComponent<AudioSource> ();
		Assert.True (music.isPlaying && music.loop && music.volume == 1 && music.clip.name == "music");
		Assert.True (Menu.instance.bannerView.loaded && !Menu.instance.bannerView.hidden);
		PlayerPrefs.SetInt ("Removeads", 1);
		// A blank command only runs a frame, which is enough for the changed Removeads pref to
		// hide the banner.
		Step ("");
		Assert.True (Menu.instance.bannerView.hidden);

		PlayerPrefs.SetInt ("Coin", 12500);
		PlayerPrefs.SetInt ("Tilt", 1);
		PlayerPrefs.SetInt ("Sound Settings", 0);
		Run ("Menu");
		// Coins show with a thousands separator: 12500 reads 12,500.
		Assert.Equal ("12,500", Get<Text> ("coin").text);
		Assert.True (!On ("btn") && On ("tilt") && !On ("soundON") && On ("soundOFF") && AudioListener.pause);
		Assert.True (Menu.instance.bannerView.hidden && Menu.instance.bannerView.destroyed && !Menu.instance.bannerView.loaded);
		// A second Menu start must not leave two music objects.
		Assert.Single (GameObject.sceneObjects, o => o.tag == "Music");
	}

	[Fact]
	public void UnknownSoundSettingLeavesTogglesAndAudio ()
	{
		// 2 is neither setting, so no toggle turns on and audio stays unpaused.
		PlayerPrefs.SetInt ("Sound Settings", 2);
		Run ("Menu");
		Assert.True (!On ("soundON") && !On ("soundOFF") && !AudioListener.pause);
	}

	[Fact]
	public void EachRewardedAdAddsFiveThousandCoins ()
	{
		var output = Run ("Menu", "ShowRewardedAd", "ShowRewardedAd");
		Assert.Equal ("10,000", Get<Text> ("coin").text);
		// Splitting on n matches gives n + 1 parts, so two ads means two "ad shown" lines and 2 ×
		// 5000 = 10,000 coins.
		Assert.Equal (2, output.Split ("ad shown").Length - 1);
	}

	[Fact]
	public void BuyingCoinsIsNotPaid ()
	{
		var output = Run ("Menu", "BuyCoins coins_5000");
		Assert.Contains ("purchase coins_5000 not paid", output);
		Assert.Equal ("0", Get<Text> ("coin").text);
		Assert.Equal (0, PlayerPrefs.GetInt ("Coin"));
	}

	[Fact]
	public void SettingsAreStoredAndShownNextStart ()
	{
		Run ("Menu", "SetON true");
		Assert.True (PlayerPrefs.GetInt ("Sound Settings") == 1 && !AudioListener.pause);
		Step ("SetON false");
		Assert.True (PlayerPrefs.GetInt ("Sound Settings") == 0 && AudioListener.pause);
		// SetOFF false means sound on, so the stored value goes back to 1.
		Step ("SetOFF false");
		Assert.True (PlayerPrefs.GetInt ("Sound Settings") == 1 && !AudioListener.pause);
		Step ("SetOFF true", "SetButtons true", "SetTilt false");
		Assert.True (PlayerPrefs.GetInt ("Sound Settings") == 0 && AudioListener.pause);
		Assert.Equal (new[] { 1, 0 }, new[] { PlayerPrefs.GetInt ("Buttons"), PlayerPrefs.GetInt ("Tilt") });
		Run ("Menu");
		Assert.True (On ("btn") && !On ("tilt") && On ("soundOFF") && AudioListener.pause);
		Step ("SetButtons false", "SetTilt true", "SetOFF false", "SetON true");
		Assert.Equal (new[] { 0, 1 }, new[] { PlayerPrefs.GetInt ("Buttons"), PlayerPrefs.GetInt ("Tilt") });
		Run ("Menu");
		Assert.True (!On ("btn") && On ("tilt") && On ("soundON") && !AudioListener.pause);
	}

	[Fact]
	public void BackKeyClosesStoreThenSettingsThenExitElseOpensExit ()
	{
		// Escape closes the store first and leaves settings open.
		Run ("Menu", "show storePanel", "show settingsPanel", "key Escape");
		Assert.True (!Shown ("storePanel") && Shown ("settingsPanel") && Shown ("mainPanel"));
		Step ("key Escape");
		Assert.True (!Shown ("settingsPanel") && !Shown ("exitPanel"));
		Step ("key Escape");
		Assert.True (Shown ("exitPanel") && !Shown ("mainPanel"));
		Step ("key Escape");
		Assert.True (!Shown ("exitPanel") && Shown ("mainPanel"));
	}

	[Fact]
	public void LinksOpenAndExitQuits ()
	{
		var output = Run ("Menu", "Rate", "show exitPanel", "MoreGames");
		Assert.Contains ("OpenURL market://details?id=com.example.driftincar", output);
		Assert.Contains ("Analytics: Rate / ", output);
		Assert.Contains ("OpenURL market://search?q=pub:Example+Studio", output);
		Assert.True (!Shown ("exitPanel") && Shown ("mainPanel"));

		// Main loads Menu when given no arguments. The test expects ExitGame to end the loop, so
		// ShowRewardedAd is never read and coins stay 0.
		System.Console.SetIn (new StringReader ("ExitGame\nShowRewardedAd\n"));
		Program.Main (new string[0]);
		Assert.Equal (1, PlayerPrefs.GetInt ("AtTheBegin"));
		Assert.Equal ("0", Get<Text> ("coin").text);
	}

	[Fact]
	public void ResumeAppliesStoredSound ()
	{
		Run ("Menu");
		PlayerPrefs.SetInt ("Sound Settings", 0);
		// Pausing leaves audio alone; resuming applies the stored 0 and pauses it.
		Step ("OnApplicationPause true");
		Assert.False (AudioListener.pause);
		Step ("OnApplicationPause false");
		Assert.True (AudioListener.pause);
		Assert.Equal (0, PlayerPrefs.GetInt ("AtTheBegin"));
	}
}
