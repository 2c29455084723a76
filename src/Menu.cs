using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using EasyJSON;

/// <summary>
/// Main menu controller. Settings live in PlayerPrefs as 0/1 integers under the keys used below.
/// </summary>
public class Menu : MonoBehaviour 
{
	#region Showing Objects
	[Header("Texts")]
	public Text coin;

	[Header("Panels")]
	public GameObject mainPanel;
	public GameObject storePanel;
	public GameObject settingsPanel;
	public GameObject exitPanel;

	[Header("Music")]
	public GameObject sound;

	[Header("All Toggles for Settings Panel")]
	public Toggle btn;
	public Toggle tilt;
	public Toggle soundON;
	public Toggle soundOFF;
	#endregion

	#region JSON Variables
	public string thisgame;
	#endregion

	#region Class to access jsonObject Variables
	public class Reklam
	{
		public string invisibleIn;
		public string playerprefs;
		public List<Content> reklamlar = new List<Content> ();

		public int quantity
		{
			get{ return reklamlar.Count;
			}
		}
	}

	public class Content
	{
		public string image;
		public string link;
	}

	private Reklam wwwReklam;
	#endregion

	#region JSON Variables
	private bool isReady;
	private bool showOwnAd;
	private int randomAd;
	#endregion

	[Header("Texture2D.png for Choose Ads")]
	public Image adImage;
	public Image adImageExit;

	#region AdMob-IAP Variables
	[HideInInspector]
	public BannerView bannerView;
	public static Menu instance;
	private bool removeads;
	#endregion

	void Awake ()
	{
		// Unity Ads is set up in Awake so it is ready before any Start code or button runs.
		UnityAdsInit ();
	}

	// Use this for initialization
	void Start ()
	{
		instance = this;

		// removeads must be set before JsonInit finishes, because its final check reads it.
		RemoveAdsInit ();
		ControlsInit ();

		CreateMusic ();
		CoinsInit ();
		SoundSettingsInit ();

		AdMobBannerInit ();

		// Started by name, so StopCoroutine("JsonInit") can stop it.
		StartCoroutine ("JsonInit");
	}

	/// <summary>
	/// Initialize UnityAds
	/// </summary>
	void UnityAdsInit()
	{
		if (Advertisement.isSupported)
		{
			// Must include your AppID's that assigned by UnityAds
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		} 
		else 
		{
			Debug.Log ("Platform not supported");
		}
	}

	/// <summary>
	/// Shows the rewarded ad.
	/// </summary>
	public void ShowRewardedAd()
	{
		// Coins are added only when an ad is ready. "n0" groups thousands with no decimals, e.g.
		// 12500 becomes "12,500" in an English culture.
		if (Advertisement.IsReady ()) 
		{
			Advertisement.Show ();
			PlayerPrefs.SetInt ("Coin", PlayerPrefs.GetInt ("Coin") + 5000);
			coin.text = PlayerPrefs.GetInt ("Coin").ToString ("n0");
		}
	}

	/// <summary>
	/// This method can allow to buy coin with your sku ID.
	/// </summary>
	/// <param name="sku">Sku.</param>
	public void BuyCoins(string sku)
	{
		GoogleIAB.Instance ().Purchase (sku);
	}

	/// <summary>
	/// Intalize AdMob and can allow to play your video for show your advertisement.
	/// </summary>
	void AdMobBannerInit()
	{
		// Must add yur banner id for banner advertisement.
		bannerView = new BannerView ("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);

		// "Removeads" 1 means ads are removed, so the banner is destroyed instead of loaded. A
		// missing key reads as 0.
		if (PlayerPrefs.GetInt ("Removeads") == 0) 
		{
			AdRequest request = new AdRequest.Builder (). Build ();
			bannerView.LoadAd(request);
		} 
		else 
		{
			bannerView.Hide ();
			bannerView.Destroy ();
		}
	}

	/// <summary>
	/// A method to can allow to remove banner advertisement.
	/// </summary>
	void RemoveAdsInit()
	{
		// A missing key is written as 0. Any value other than 0 or 1 leaves removeads at its
		// default false.
		if (!PlayerPrefs.HasKey ("Removeads")) 
		{
			PlayerPrefs.SetInt ("Removeads", 0);
			removeads = false;
		} 
		else if (PlayerPrefs.GetInt ("Removeads") == 0) 
		{
			removeads = false;
		} 
		else if (PlayerPrefs.GetInt ("Removeads") == 1) 
		{
			removeads = true;
		}
	}

	#region JSON Data

	/// <summary>
	/// This method is to show your own advertisement in Texture2D using the fucntion available on EasyJSON.Serializer.Deserialize<your class>(your WWW).
	/// </summary>
	/// <returns>The init.</returns>
	IEnumerator JsonInit()
	{
		// Your .json file approaches here.
		WWW www = new WWW(("https://www.adlist.example/LandscapeAndroid.json"));
		yield return www;

		wwwReklam = EasyJSON.Serializer.Deserialize<Reklam> (www);

		// Stops on a failed parse or an empty list, so reklamlar[0] below always exists.
		if (wwwReklam == null || wwwReklam.reklamlar == null || wwwReklam.quantity == 0) 
		{
			yield break;
		}

		// The ad is fetched only when "AtTheBegin" is missing or 1. The quit handler sets it to 1,
		// and it is set back to 0 after a fetch.
		if (!PlayerPrefs.HasKey ("AtTheBegin")) 
		{
			PlayerPrefs.SetInt ("AtTheBegin", 1);

			// The key named by the list's playerprefs field marks that the first entry was already
			// shown. First time shows entry 0, later times a random entry.
			if (!PlayerPrefs.HasKey (wwwReklam.playerprefs)) 
			{
				PlayerPrefs.SetInt (wwwReklam.playerprefs, 1);

				// Your resource URL approach.
				WWW adimg = new WWW (wwwReklam.reklamlar [0].image);
				yield return adimg;
				if (!string.IsNullOrEmpty (adimg.error))
				{
					yield break;
				}

				// Both flags are set only after the image download has succeeded.
				isReady = true;
				showOwnAd = true;

				Texture2D texture = adimg.texture;

				// Getting all texture avaibles 
				Rect rec = new Rect (0, 0, texture.width, texture.height);
				Sprite.Create (texture, rec, new Vector2 (0, 0), 1);
				// Pivot at the bottom-left corner with 0.01 pixels per unit. The same sprite goes
				// to both ad images.
				adImage.sprite = Sprite.Create (texture, rec, new Vector2 (0, 0), 0.01f);
				adImageExit.sprite = Sprite.Create (texture, rec, new Vector2 (0, 0), 0.01f);
			} 
			else 
			{
				// The integer overload excludes the upper bound, so randomAd is 0..quantity-1,
				// e.g. 0, 1 or 2 for three entries.
				randomAd = Random.Range (0, wwwReklam.quantity);

				// Your resource URL approach.
				WWW adimg = new WWW (wwwReklam.reklamlar [randomAd].image);

				yield return adimg;
				if (!string.IsNullOrEmpty (adimg.error))
				{
					yield break;
				}

				isReady = true;
				showOwnAd = true;

				Texture2D texture = adimg.texture;

				// Getting all texture avaibles 
				Rect rec = new Rect (0, 0, texture.width, texture.height);
				Sprite.Create (texture, rec, new Vector2 (0, 0), 1);
				adImage.sprite = Sprite.Create (texture, rec, new Vector2 (0, 0), 0.01f);
				adImageExit.sprite = Sprite.Create (texture, rec, new Vector2 (0, 0), 0.01f);
			}

			PlayerPrefs.SetInt ("AtTheBegin", 0);
		} 
		else if (PlayerPrefs.GetInt ("AtTheBegin") == 1) 
		{
			if (!PlayerPrefs.HasKey (wwwReklam.playerprefs)) 
			{
				PlayerPrefs.SetInt (wwwReklam.playerprefs, 1);

				// Your resource URL approach.
				WWW adimg = new WWW (wwwReklam.reklamlar [0].image);
				yield return adimg;
				if (!string.IsNullOrEmpty (adimg.error))
				{
					yield break;
				}

				isReady = true;
				showOwnAd = true;

				Texture2D texture = adimg.texture;

				// Getting all texture avaibles 
				Rect rec = new Rect (0, 0, texture.width, texture.height);
				Sprite.Create (texture, rec, new Vector2 (0, 0), 1);
				adImage.sprite = Sprite.Create (texture, rec, new Vector2 (0, 0), 0.01f);
				adImageExit.sprite = Sprite.Create (texture, rec, new Vector2 (0, 0), 0.01f);
			} 
			else 
			{
				randomAd = Random.Range (0, wwwReklam.quantity);

				// Your resource URL approach.
				WWW adimg = new WWW (wwwReklam.reklamlar [randomAd].image);

				yield return adimg;
				if (!string.IsNullOrEmpty (adimg.error))
				{
					yield break;
				}

				isReady = true;
				showOwnAd = true;

				Texture2D texture = adimg.texture;

				// Getting all texture avaibles 
				Rect rec = new Rect (0, 0, texture.width, texture.height);
				Sprite.Create (texture, rec, new Vector2 (0, 0), 1);
				adImage.sprite = Sprite.Create (texture, rec, new Vector2 (0, 0), 0.01f);
				adImageExit.sprite = Sprite.Create (texture, rec, new Vector2 (0, 0), 0.01f);
			}

			PlayerPrefs.SetInt ("AtTheBegin", 0);
		}

		// Shown only when an image loaded, the list's invisibleIn differs from thisgame, and ads
		// are not removed. Every other panel is hidden so the ad stands alone.
		if (isReady && wwwReklam.invisibleIn != thisgame && showOwnAd && !removeads) 
		{
			adImage.gameObject.SetActive (true);
			mainPanel.SetActive (false);
			exitPanel.SetActive (false);
			settingsPanel.SetActive (false);
			storePanel.SetActive (false);
		}
	}

	/// <summary>
	/// This method is to open links and send to GA.
	/// </summary>
	public void JsonAdOnExit()
	{
		// Open your link to Application.OpenURL (your link).
		Application.OpenURL (wwwReklam.reklamlar [randomAd].link);
		// Valid only after JsonInit loaded the list. randomAd stays 0 when the first entry was
		// shown, so the link matches the image.
		exitPanel.gameObject.SetActive (false);
		mainPanel.SetActive (true);

		// Pass to Google Analytics
		Analytics.gua.sendEventHit ("Json Clicks", wwwReklam.reklamlar [randomAd].link);
	}

	/// <summary>
	/// Functions to accept user in order to select advertisement.
	/// </summary>
	public void AcceptJsonAd()
	{
		// Open your link to Application.OpenURL (your link).
		Application.OpenURL (wwwReklam.reklamlar [randomAd].link);
		adImage.gameObject.SetActive (false);
		mainPanel.SetActive (true);

		// Pass to Google Analytics
		Analytics.gua.sendEventHit ("Json Clicks", wwwReklam.reklamlar [randomAd].link);
	}

	/// <summary>
	/// A method to can allow to reject your advertisement.
	/// </summary>
	public void RejectJsonAd()
	{
		adImage.gameObject.SetActive (false);
		mainPanel.SetActive (true);

		// Pass to Google Analytics
		Analytics.gua.sendEventHit ("Json Clicks", "Rejected");
	}
	#endregion

	/// <summary>
	/// You can create your setting in order to stop or play your music on your app.
	/// </summary>
	void SoundSettingsInit()
	{
		// "Sound Settings" 1 plays and 0 pauses. AudioListener.pause silences all audio, including
		// the persistent music.
		if (!PlayerPrefs.HasKey ("Sound Settings"))
		{
			PlayerPrefs.SetInt ("Sound Settings", 1);
			AudioListener.pause = false;

			soundON.isOn = true;
			soundOFF.isOn = false;
		} 
		else if (PlayerPrefs.GetInt ("Sound Settings") == 1) 
		{
			AudioListener.pause = false;

			soundON.isOn = true;
			soundOFF.isOn = false;
		} 
		else if (PlayerPrefs.GetInt ("Sound Settings") == 0) 
		{
			AudioListener.pause = true;

			soundON.isOn = false;
			soundOFF.isOn = true;
		}
	}

	void OnApplicationPause()
	{
		PlayerPrefs.SetInt ("AtTheBegin", 1);
	}

	void OnApplicationQuit()
	{
		// Quitting marks the next launch to fetch the promotional ad again.
		PlayerPrefs.SetInt ("AtTheBegin", 1);
	}

	void OnApplicationPause (bool pause)
	{
		if (!pause) 
		{
			if (PlayerPrefs.GetInt ("Sound Settings") == 1) 
			{
				AudioListener.pause = false;
			}
			else if (PlayerPrefs.GetInt ("Sound Settings") == 0) 
			{
				AudioListener.pause = true;
			}

			// Resuming clears the flag, so returning to the menu in the same session does not
			// fetch again.
			PlayerPrefs.SetInt ("AtTheBegin", 0);
		}
	}

	/// <summary>
	/// Checks to play music.
	/// </summary>
	/// <param name="isChecked">If set to <c>true</c> is checked.</param>
	public void SetON(bool isChecked)
	{
		if (isChecked) 
		{
			PlayerPrefs.SetInt ("Sound Settings", 1);
			AudioListener.pause = false;
		} 
		else 
		{
			PlayerPrefs.SetInt ("Sound Settings", 0);
			AudioListener.pause = true;
		}
	}

	/// <summary>
	/// Checks to pause music.
	/// </summary>
	/// <param name="isChecked">If set to <c>true</c> is checked.</param>
	public void SetOFF(bool isChecked)
	{
		if (isChecked) 
		{
			PlayerPrefs.SetInt("Sound Settings", 0);
			AudioListener.pause = true;
		}
		else 
		{
			PlayerPrefs.SetInt ("Sound Settings", 1);
			AudioListener.pause = false;
		}
	}

	/// <summary>
	/// Checks to change control to button.
	/// </summary>
	/// <param name="isChecked">If set to <c>true</c> is checked.</param>
	public void SetButtons(bool isChecked)
	{
		if (isChecked) 
		{
			PlayerPrefs.SetInt ("Buttons", 1);
		} 
		else 
		{
			PlayerPrefs.SetInt ("Buttons", 0);
		}
	}

	/// <summary>
	/// Checks to change control to tilt.
	/// </summary>
	/// <param name="isChecked">If set to <c>true</c> is checked.</param>
	public void SetTilt(bool isChecked)
	{
		if (isChecked) 
		{
			PlayerPrefs.SetInt ("Tilt", 1);
		} 
		else 
		{
			PlayerPrefs.SetInt ("Tilt", 0);
		}
	}

	/// <summary>
	/// A method can allow to show coin with your app.
	/// </summary>
	void CoinsInit()
	{
		if (!PlayerPrefs.HasKey ("Coin")) 
		{
			PlayerPrefs.SetInt ("Coin", 0);
			coin.text = PlayerPrefs.GetInt ("Coin").ToString ("n0");
		} 
		else 
		{
			coin.text = PlayerPrefs.GetInt ("Coin").ToString ("n0");
		}
	}

	/// <summary>
	/// A method to can allow to show your control setting.
	/// </summary>
	void ControlsInit()
	{
		// First run defaults to buttons. Tilt is checked before Buttons, so Tilt 1 wins if both
		// are 1.
		if (!PlayerPrefs.HasKey ("Buttons") && !PlayerPrefs.HasKey ("Tilt")) 
		{
			PlayerPrefs.SetInt ("Buttons", 1);
			PlayerPrefs.SetInt ("Tilt", 0);

			btn.isOn = true;
			tilt.isOn = false;
		}
		else if (PlayerPrefs.GetInt ("Tilt") == 1) 
		{
			btn.isOn = false;
			tilt.isOn = true;
		} 
		else if (PlayerPrefs.GetInt ("Buttons") == 1) 
		{
			btn.isOn = true;
			tilt.isOn = false;
		}
	}

	/// <summary>
	/// A method to can allow to create your background audio clip.
	/// </summary>
	void CreateMusic()
	{
		// The music object survives scene loads, so returning to the menu reuses it instead of
		// adding a second player.
		if (!GameObject.FindGameObjectWithTag("Music"))
		{
			Instantiate (sound, new Vector3 (0, 0, 0), Quaternion.identity);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		HandleBackButton ();

		// Checked every frame, so a change to "Removeads" during the session hides the banner
		// without reloading the scene.
		if (PlayerPrefs.GetInt ("Removeads") == 1) 
		{
			bannerView.Hide ();
		}
	}

	/// <summary>
	/// Handles the back button.
	/// </summary>
	void HandleBackButton()
	{
		// The back key is handled only on Android. It closes the open panel in store, settings,
		// exit order, otherwise it opens the exit panel.
		if (Application.platform == RuntimePlatform.Android) 
		{
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				if (storePanel.activeInHierarchy) 
				{
					storePanel.SetActive (false);
					mainPanel.SetActive (true);
				} 
				else if (settingsPanel.activeInHierarchy) 
				{
					settingsPanel.SetActive (false);
					mainPanel.SetActive (true);
				} 
				else if (exitPanel.activeInHierarchy) 
				{
					exitPanel.SetActive (false);
					mainPanel.SetActive (true);
				} 
				else 
				{
					exitPanel.SetActive (true);
					mainPanel.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Exits the game.
	/// </summary>
	public void ExitGame()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Mores the games.
	/// </summary>
	public void MoreGames()
	{
		exitPanel.gameObject.SetActive (false);
		mainPanel.SetActive (true);
		Application.OpenURL ("market://search?q=pub:Example+Studio");
	}

	/// <summary>
	/// Rate this instance.
	/// </summary>
	public void Rate()
	{
		Application.OpenURL ("market://details?id=com.example.driftincar");

		Analytics.gua.sendEventHit ("Rate", "My rate button from Main Menu");
	}
}
