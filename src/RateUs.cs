/*
 * Keeps one RateUs object alive across scene loads and shows a native rate dialog, storing 1 under
 * the PlayerPrefs key "isRated" once the player rates or declines so the dialog is not offered
 * again. Callers reach it through SharedInstance and call ShowRateUsAtLevel with the current
 * level, which shows the dialog only when that level equals gameplayNumber.
 */
using UnityEngine;

public class RateUs : MonoBehaviour
{
    [SerializeField]
    private string iOSAppID = string.Empty;

    [SerializeField]
    private string androidAppID = string.Empty;

    [HideInInspector]
    public int gameplayNumber;

    private static RateUs _instance;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;

            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // A second copy, such as one from reloading the scene that holds it, is destroyed so
            // only the first stays.
            DestroyImmediate(this.gameObject);
        }
    }

    public static RateUs SharedInstance
    {
        get
        {
            return _instance;
        }
    }

    public bool ShowRateUsAtLevel(int levelNumber)
    {
        if(gameplayNumber == levelNumber && PlayerPrefs.GetInt("isRated", 0) == 0)
        {
            ShowRateUs();
            return true;
        }
        return false;
    }

    public void ShowRateUs()
    {
        if (PlayerPrefs.GetInt("isRated", 0) == 1)
        {
            // Direct calls after rating show only a thank-you message.
            new MobileNativeMessage("Thanks for Support!", "You already have rated.");
            return;
        }

        var rateDialog = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");
        rateDialog.SetAppleId(iOSAppID);
        rateDialog.SetAndroidAppUrl("market://details?id=" + androidAppID);

        rateDialog.OnComplete += OnRatePopUpClose;

        rateDialog.Start();
    }

    void OnRatePopUpClose(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.RATED:
                Debug.Log("Rate Option picked");

                PlayerPrefs.SetInt("isRated", 1);
                break;
            // Remind leaves isRated at 0, so the dialog can appear again.
            case MNDialogResult.REMIND:
                Debug.Log("Remind Option picked");
                break;
            case MNDialogResult.DECLINED:
                Debug.Log("Declined Option picked");

                PlayerPrefs.SetInt("isRated", 1);
                break;
        }
    }
}
