/*
 * Logs the level number, parsed from the object's name, when selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelView : MonoBehaviour
{
    private int levelNumber;

    // Use this for initialization
    void Start()
    {
        // Throws if the name isn't an integer.
        levelNumber = System.Int32.Parse(this.transform.name);
    }

    public void OnLevelSelected()
    {
        Debug.Log("Level: " + levelNumber + " is selected.");
    }
}
