/*
 * Checks the LevelSelect and Loading scenes and moves between scenes: the level pack lock against
 * the LevelPack1 pref, an unpaid unlock, the music object kept across loads, sound applied on
 * resume and a random loading picture.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Engine
{
	[Fact]
	public void LevelPackLockShowsUnlockPanelUntilBought ()
	{
		Run ("LevelSelect");
		Assert.True (Shown ("unlockPanel") && PlayerPrefs.GetInt ("LevelPack1") == 0);
		// Stored 1 and 2 both hide the panel; only 0 shows it.
		foreach (var (stored, shown) in new[] { (1, false), (2, false), (0, true) })
		{
			PlayerPrefs.SetInt ("LevelPack1", stored);
			Run ("LevelSelect");
			Assert.Equal (shown, Shown ("unlockPanel"));
		}
	}

	[Fact]
	public void UnlockingIsNotPaid ()
	{
		var output = Run ("LevelSelect", "UnlockLevels levelpack1");
		Assert.Contains ("purchase levelpack1 not paid", output);
		Assert.True (Shown ("unlockPanel") && PlayerPrefs.GetInt ("LevelPack1") == 0);
	}

	[Fact]
	public void OpeningLevelsKeepsTheMenuMusicPlaying ()
	{
		// Menu goes first because only its build creates the Music object.
		Run ("Menu", "load LevelSelect");
		var music = GameObject.FindGameObjectWithTag ("Music");
		Step ("OpenLevel Level1");
		Assert.Null (GameObject.Find ("LevelSelect"));
		// Level1 has no case in Build, so only the kept music is left.
		Assert.Equal (new[] { music }, GameObject.sceneObjects);
		Assert.True (music.GetComponent<AudioSource> ().isPlaying && Application.loadedLevelName == "Level1");
		Step ("load LevelSelect", "OpenLevel Menu");
		Assert.True (GameObject.Find ("Menu") && Application.loadedLevelName == "Menu");
		// Rebuilding Menu makes another Music object, yet only the kept one may be in the scene
		// list.
		Assert.Equal (music, GameObject.sceneObjects.Single (o => o.tag == "Music"));
	}

	[Fact]
	public void ResumeOnLevelSelectAppliesStoredSound ()
	{
		PlayerPrefs.SetInt ("Sound Settings", 0);
		Run ("LevelSelect", "OnApplicationPause false");
		Assert.True (AudioListener.pause);
		PlayerPrefs.SetInt ("Sound Settings", 1);
		Step ("OnApplicationPause false");
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void LoadingShowsOneOfItsPictures ()
	{
		var seen = Enumerable.Range (0, 12).Select (_ =>
		{
			Run ("Loading");
			return Get<Image> ("currentImage").sprite.name;
		}).Distinct ().ToArray ();
		Assert.Subset (new[] { "loading1", "loading2", "loading3" }.ToHashSet (), seen.ToHashSet ());
		Assert.True (seen.Length > 1);
	}
}
