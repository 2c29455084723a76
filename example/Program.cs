// The engine's part: builds each scene in code, runs the scripts' frames and turns typed commands into taps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Scripts whose Start has run. It is never cleared, so a script on an object kept across a
	/// load is not started again.
	/// </summary>
	static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

	public static void Main (string[] args)
	{
		// Lines are read until input ends or Application.Quit sets quitting, so commands after a
		// quitting one are never read.
		Start (args.Length > 0 ? args[0] : "Menu");
		for (string line; !Application.quitting && (line = Console.ReadLine ()) != null; )
		{
			Step (line);
		}
		Send ("OnApplicationQuit");
	}

	public static void Start (string scene)
	{
		// Must be set before LoadLevel, which calls it after dropping the old objects.
		Application.buildScene = Build;
		Application.LoadLevel (scene);
		Frame ();
		Print ();
	}

	public static void Step (string line)
	{
		// Splits off the first word only, so an argument keeps its spaces. A blank line gives no
		// words and just runs a frame.
		var words = line.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		var arg = words.Length > 1 ? words[1] : null;
		switch (words.FirstOrDefault ())
		{
			case null:
				break;
			case "show":
			case "hide":
				GameObject.Find (arg)?.SetActive (words[0] == "show");
				break;
			case "key":
				// A name that is not a KeyCode leaves None, since a failed TryParse writes the
				// default.
				Enum.TryParse (arg, out Input.down);
				break;
			case "load":
				Application.LoadLevel (arg);
				break;
			default:
				// Other words go to every object as messages. "true" and "false" become bools
				// because Call finds the method by argument types, so "SetON true" reaches a
				// method taking a bool.
				Send (words[0], arg == null ? new object[0] : arg == "true" || arg == "false" ? new object[] { arg == "true" } : new object[] { arg });
				break;
		}
		Frame ();
		Print ();
	}

	static void Send (string methodName, params object[] args)
	{
		// Iterates a copy, since a handler that loads a level empties and refills sceneObjects.
		foreach (var o in GameObject.sceneObjects.ToArray ())
		{
			o.SendMessage (methodName, args);
		}
	}

	static MonoBehaviour[] Scripts ()
	{
		return GameObject.sceneObjects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
	}

	// Start once before a script's first Update, also for scripts that a Start instantiates.
	static void Frame ()
	{
		MonoBehaviour[] fresh;
		// started.Add is true only for unseen scripts, so rounds repeat until a round of Start
		// adds no script.
		while ((fresh = Scripts ().Where (started.Add).ToArray ()).Length > 0)
		{
			foreach (var script in fresh)
			{
				script.Call ("Start");
			}
		}
		foreach (var script in Scripts ())
		{
			script.Call ("Update");
		}
		// A key from the key command counts for this one frame.
		Input.down = KeyCode.None;
	}

	static GameObject Add (string name, bool shown = true)
	{
		var o = new GameObject (name);
		o.SetActive (shown);
		GameObject.sceneObjects.Add (o);
		return o;
	}

	// Builds the scene as its scene file would, naming each object after the field that holds it; any other name is an empty game level.
	static void Build (string scene)
	{
		// Objects still listed survived the load as kept. Counting them lets Awake below reach
		// only the new ones.
		var before = GameObject.sceneObjects.Count;
		switch (scene)
		{
			case "Menu":
				var menu = Add ("Menu").AddComponent<Menu> ();
				menu.coin = Add ("coin").AddComponent<Text> ();
				menu.mainPanel = Add ("mainPanel");
				menu.storePanel = Add ("storePanel", false);
				menu.settingsPanel = Add ("settingsPanel", false);
				menu.exitPanel = Add ("exitPanel", false);
				menu.btn = Add ("btn").AddComponent<Toggle> ();
				menu.tilt = Add ("tilt").AddComponent<Toggle> ();
				menu.soundON = Add ("soundON").AddComponent<Toggle> ();
				menu.soundOFF = Add ("soundOFF").AddComponent<Toggle> ();
				menu.adImage = Add ("adImage", false).AddComponent<Image> ();
				menu.adImageExit = Add ("adImageExit").AddComponent<Image> ();
				menu.thisgame = "ThisGame";
				// Made without Add, so it is not in sceneObjects and misses the Awake loop below
				// until it is added there.
				menu.sound = new GameObject ("Music") { tag = "Music" };
				menu.sound.AddComponent<AudioSource> ();
				menu.sound.AddComponent<Music> ().music = new AudioClip { name = "music" };
				break;
			case "LevelSelect":
				Add ("LevelSelect").AddComponent<LevelSelect> ().unlockPanel = Add ("unlockPanel", false);
				break;
			case "Loading":
				var loading = Add ("Loading").AddComponent<Loading> ();
				loading.currentImage = Add ("currentImage").AddComponent<Image> ();
				loading.loadingImages = new[] { new Sprite { name = "loading1" }, new Sprite { name = "loading2" }, new Sprite { name = "loading3" } };
				break;
		}
		// The copy lets an Awake add objects without breaking this loop.
		foreach (var o in GameObject.sceneObjects.Skip (before).ToArray ())
		{
			o.SendMessage ("Awake");
		}
	}

	static void Print ()
	{
		foreach (var o in GameObject.sceneObjects)
		{
			var line = "  " + o.name + (o.activeSelf ? " shown" : " hidden");
			foreach (var c in o.components)
			{
				// An image prints its texture size once downloaded, else its sprite name, e.g.
				// "sprite 64x10" or "sprite loading2".
				line += c switch
				{
					Text t => ", text " + t.text,
					Toggle t => t.isOn ? ", on" : ", off",
					Image i => ", sprite " + (i.sprite == null ? "none" : i.sprite.texture == null ? i.sprite.name : i.sprite.texture.width + "x" + i.sprite.texture.height),
					AudioSource a => ", clip " + a.clip?.name + (a.isPlaying ? ", playing" : ", stopped"),
					_ => ""
				};
			}
			Console.WriteLine (line);
		}
		var banner = Menu.instance?.bannerView;
		Console.WriteLine ("audio " + (AudioListener.pause ? "paused" : "not paused") + (banner == null ? "" : ", banner" + (banner.loaded ? " loaded" : "") + (banner.hidden ? " hidden" : "") + (banner.destroyed ? " destroyed" : "")) + "; scene " + Application.loadedLevelName);
	}
}
