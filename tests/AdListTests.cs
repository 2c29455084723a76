/*
 * Checks the menu's list ad. Each test writes an ad list and small PNG files into the Engine
 * folder that WWW_ORIGIN points at, starts the Menu scene, then asserts which panels show, which
 * image each ad picture got, which prefs were stored and which links and analytics lines were
 * printed. Distinct widths tell the entries apart, since WWW reads an image's size from its
 * header.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdListTests : Engine
{
	// Writes the list with entries i = 0.. whose PNG is widths[i] x 10, each served through WWW_ORIGIN.
	void Serve (string invisibleIn, params int[] widths)
	{
		// Only the path /ads/i.png matters: WWW swaps the scheme and host for the folder, so entry
		// 1 loads folder/ads/1.png.
		var entries = widths.Select ((w, i) => "{\"image\": \"https://cdn.adlist.example/ads/" + i + ".png\", \"link\": \"market://details?id=ad" + i + "\"}");
		// An invisibleIn of ThisGame equals the thisgame value Build gives the menu, which the
		// exclusion test uses.
		File.WriteAllText (Path.Combine (folder, "LandscapeAndroid.json"), "{\"invisibleIn\": \"" + invisibleIn + "\", \"playerprefs\": \"adlist1\", \"reklamlar\": [" + string.Join (",", entries) + "]}");
		Directory.CreateDirectory (Path.Combine (folder, "ads"));
		for (var i = 0; i < widths.Length; i++)
		{
			var png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 0, 0, 0, 0, 10, 8, 2, 0, 0, 0 };
			BinaryPrimitives.WriteInt32BigEndian (png.AsSpan (16), widths[i]);
			File.WriteAllBytes (Path.Combine (folder, "ads", i + ".png"), png);
		}
	}

	static int Width (string image)
	{
		return Get<Image> (image).sprite.texture.width;
	}

	[Fact]
	public void FirstStartShowsFirstEntryAlone ()
	{
		Serve ("OtherGame", 64, 48);
		Run ("Menu");
		Assert.True (Shown ("adImage") && Width ("adImage") == 64 && Width ("adImageExit") == 64);
		Assert.DoesNotContain (new[] { "mainPanel", "exitPanel", "settingsPanel", "storePanel" }, Shown);
		Assert.Equal (new[] { 1, 0 }, new[] { PlayerPrefs.GetInt ("adlist1"), PlayerPrefs.GetInt ("AtTheBegin") });
	}

	[Fact]
	public void AcceptRejectAndExitActOnTheAd ()
	{
		Serve ("OtherGame", 64, 48);
		var output = Run ("Menu", "AcceptJsonAd");
		Assert.Contains ("OpenURL market://details?id=ad0\nAnalytics: Json Clicks / market://details?id=ad0\n", output);
		Assert.True (!Shown ("adImage") && Shown ("mainPanel"));
		output = Run ("Menu", "show exitPanel", "JsonAdOnExit");
		Assert.Contains ("OpenURL market://details?id=ad0\nAnalytics: Json Clicks / market://details?id=ad0\n", output);
		Assert.True (!Shown ("exitPanel") && Shown ("mainPanel"));
		PlayerPrefs.SetInt ("AtTheBegin", 1);
		output = Run ("Menu", "RejectJsonAd");
		Assert.Contains ("Json Clicks / Rejected", output);
		Assert.True (!Shown ("adImage") && Shown ("mainPanel"));
	}

	[Fact]
	public void StartAfterQuitShowsRandomEntryAndOpensItsLink ()
	{
		Serve ("OtherGame", 30, 40, 50);
		PlayerPrefs.SetInt ("adlist1", 1);
		var seen = Enumerable.Range (0, 12).Select (_ =>
		{
			PlayerPrefs.SetInt ("AtTheBegin", 1);
			Run ("Menu");
			// Widths 30, 40 and 50 map back to entries 0, 1 and 2; 40 gives 40 / 10 - 3 = 1.
			var entry = Width ("adImage") / 10 - 3;
			Assert.Contains ("OpenURL market://details?id=ad" + entry + "\n", Step ("AcceptJsonAd"));
			return entry;
		}).Distinct ();
		// Select is lazy, so the twelve starts run inside Count. More than one distinct entry
		// means the pick varies.
		Assert.True (seen.Count () > 1);
	}

	[Fact]
	public void AdIsNotShownWhenExcludedRemovedResumedOrListUnusable ()
	{
		Serve ("ThisGame", 64);
		Run ("Menu");
		Assert.True (!Shown ("adImage") && Shown ("mainPanel"));
		Serve ("OtherGame", 64);
		PlayerPrefs.SetInt ("Removeads", 1);
		Run ("Menu");
		Assert.True (!Shown ("adImage") && Shown ("mainPanel"));
		PlayerPrefs.SetInt ("Removeads", 0);
		PlayerPrefs.SetInt ("AtTheBegin", 1);
		// Sent to the Menu left from the previous Run, before the next start.
		Step ("OnApplicationPause false");
		Run ("Menu");
		Assert.True (!Shown ("adImage") && Get<Image> ("adImage").sprite == null);
		// An empty list, text that is not JSON and a missing file (null) each leave the ad hidden
		// and AtTheBegin at 1.
		foreach (var list in new[] { "{\"reklamlar\": []}", "not json", null })
		{
			var file = Path.Combine (folder, "LandscapeAndroid.json");
			File.Delete (file);
			if (list != null)
			{
				File.WriteAllText (file, list);
			}
			PlayerPrefs.SetInt ("AtTheBegin", 1);
			Run ("Menu");
			Assert.True (!Shown ("adImage") && Shown ("mainPanel") && PlayerPrefs.GetInt ("AtTheBegin") == 1);
		}
	}
}
