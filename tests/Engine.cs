/*
 * Gives each test class a fresh start. xUnit makes a new instance per test, and the constructor
 * clears the prefs file, the scene list and static flags, empties the folder served as WWW_ORIGIN
 * and captures console output. Run and Step drive Program and return the captured text. Parallel
 * runs are off because all of this state is static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// A fresh run of the start: no prefs, no objects, an empty folder as WWW_ORIGIN, and its output kept.
public abstract class Engine
{
	protected readonly string folder = Path.Combine (Path.GetTempPath (), "menu-tests");
	readonly StringWriter output = new StringWriter ();

	protected Engine ()
	{
		File.Delete ("PlayerPrefs.txt");
		GameObject.sceneObjects.Clear ();
		AudioListener.pause = false;
		Application.quitting = false;
		if (Directory.Exists (folder))
		{
			Directory.Delete (folder, true);
		}
		Directory.CreateDirectory (folder);
		// A file URI, so WWW reads from disk.
		Environment.SetEnvironmentVariable ("WWW_ORIGIN", new Uri (folder).AbsoluteUri);
		Console.SetOut (output);
	}

	// Returns what this start printed.
	protected string Run (string scene, params string[] commands)
	{
		// Run returns only this start's output. Step returns everything since the last Run.
		output.GetStringBuilder ().Clear ();
		Program.Start (scene);
		Step (commands);
		return output.ToString ();
	}

	protected string Step (params string[] commands)
	{
		foreach (var command in commands)
		{
			Program.Step (command);
		}
		return output.ToString ();
	}

	protected static bool Shown (string name)
	{
		return GameObject.Find (name).activeSelf;
	}

	protected static T Get<T> (string name)
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static bool On (string name)
	{
		return Get<Toggle> (name).isOn;
	}
}
