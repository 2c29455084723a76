using UnityEngine;

/// <summary>
/// Level selection screen. The static instance points to the most recently awakened copy.
/// </summary>
public class LevelSelect : MonoBehaviour 
{
	public static LevelSelect instance;

	public GameObject unlockPanel;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		UnlockPanelInit ();
	}

	/// <summary>
	/// Level Pack 1 has locked if user doesn't buy. This function makes that happen.
	/// </summary>
	void UnlockPanelInit()
	{
		// Level Pack 1 Locked: the unlock dialog is shown until the pack is bought.
		if (!PlayerPrefs.HasKey ("LevelPack1")) 
		{
			// First run: store 0 so the key exists. Any value other than 0 or 1 leaves the panel
			// as the scene set it.
			PlayerPrefs.SetInt ("LevelPack1", 0);
			unlockPanel.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("LevelPack1") == 0) 
		{
			unlockPanel.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("LevelPack1") == 1) 
		{
			unlockPanel.SetActive (false);
		}
	}

	/// <summary>
	/// This method can allow to buy other level with your sku ID
	/// </summary>
	/// <param name="sku">Sku.</param>
	public void UnlockLevels(string sku)
	{
		GoogleIAB.Instance ().Purchase (sku);
	}

	/// <summary>
	/// This method loads the level with the given name.
	/// </summary>
	/// <param name="levelname">Levelname.</param>
	public void OpenLevel(string levelname)
	{
		MadLevelManager.MadLevel.LoadLevelByName (levelname);
	}

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	void OnApplicationPause(bool pause)
	{
		// Reapplies the saved sound choice only on resume. 1 plays, 0 pauses.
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
		}
	}
}
