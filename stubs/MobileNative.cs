// Stand-in for the mobile native pop-ups plug-in (MobileNativeMessage, MobileNativeRateUs): a dialog
// is printed and stays open until the person answers it through MobileNativeRateUs.Answer.
using System;
using UnityEngine;

public enum MNDialogResult
{
	RATED,
	REMIND,
	DECLINED
}

public class MobileNativeMessage
{
	public MobileNativeMessage (string title, string message) { Debug.Log ("Message: " + title + " " + message); }
}

public class MobileNativeRateUs
{
	/// <summary>The dialog on screen, if any.</summary>
	public static MobileNativeRateUs Open { get; private set; }

	public event Action<MNDialogResult> OnComplete;

	readonly string title, message;
	string appleId, androidAppUrl;

	public MobileNativeRateUs (string title, string message)
	{
		this.title = title;
		this.message = message;
	}

	public void SetAppleId (string id) { appleId = id; }

	public void SetAndroidAppUrl (string url) { androidAppUrl = url; }

	public void Start ()
	{
		Debug.Log ("Rate dialog: " + title + " " + message + " [RATED / REMIND / DECLINED]");
		Open = this;
	}

	/// <summary>The person's answer to the open dialog; false when none is open. RATED opens the store.</summary>
	public static bool Answer (MNDialogResult result)
	{
		MobileNativeRateUs dialog = Open;
		if (dialog == null)
			return false;
		Open = null;
		if (result == MNDialogResult.RATED)
			Application.OpenURL (dialog.androidAppUrl);
		dialog.OnComplete?.Invoke (result);
		return true;
	}
}
