using System;
using System.IO;
using System.Linq;
using Sdkbox;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts a new first launch of the game in the example's scenes.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		Host.Reset ();
		PlayerPrefs.DeleteAll ();
		IAP.SetPaid (false);
		ConsoliAds.Instance.hideAds = ConsoliAds.Instance.closeVideos = false;
		while (MobileNativeRateUs.Answer (MNDialogResult.REMIND)) { }
		Program.Start ();
	}

	public void Dispose () { Assert.Empty (Host.Errors); }

	/// <summary>A later launch: the same prefs, everything else new.</summary>
	protected static void Relaunch ()
	{
		Host.Reset ();
		Program.Start ();
	}

	protected static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Assert.True (Program.Run (command), command);
	}

	protected static string Output (params string[] commands)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			Do (commands);
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	protected static int Int (string key) { return PlayerPrefs.GetInt (key); }

	protected static bool Shown (string name) { return Scenes.Shown.Any (g => g != null && g.name == name && g.activeInHierarchy); }

	/// <summary>Which vehicles of the menu scene are shown.</summary>
	protected static bool[] Vehicles ()
	{
		Transform repo = GameObject.FindWithTag ("VehiclesRepo").transform;
		return Enumerable.Range (0, repo.childCount).Select (i => repo.GetChild (i).gameObject.activeSelf).ToArray ();
	}

	protected static GameObject[] Tagged (string tag) { return GameObject.FindGameObjectsWithTag (tag); }

	/// <summary>From the main menu into GamePlay with the given vehicle.</summary>
	protected static void StartGame (int vehicle = 0)
	{
		Do ("UIManager.OnMainMenuPlayNextClicked");
		for (int i = 0; i < vehicle; i++)
			Do ("VehicleSelection.OnNextVehicleClicked");
		Do ("UIManager.OnVehicleSelectionNextClicked", "wait:0.1");
	}
}
