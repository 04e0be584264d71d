using UnityEngine;

/// <summary>
/// The loading panel. The first instance persists across scenes; later copies destroy themselves.
/// </summary>
public class Loader : MonoBehaviour
{
    public GameObject loadingPanel;

    private static Loader _instance;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;

            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    public static void Show()
    {
        _instance.loadingPanel.SetActive(true);
    }

    public static void Hide()
    {
        _instance.loadingPanel.SetActive(false);
    }
}
