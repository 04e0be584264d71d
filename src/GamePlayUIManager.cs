/*
 * Runs the gameplay screen. It shows the cash counter, enables the shield button while saved
 * shields remain, and switches between the game, pause and lose panels. Pausing and death freeze
 * time by setting timeScale to 0. Restart resets shared static counters before reloading the
 * scene. The shield spends one saved shield and lasts sheildTime seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayUIManager : MonoBehaviour {
	public GameObject pauseMenu;
	public GameObject gameUI;
	public GameObject sheildBtn;
	public GameObject loseMenu;
	public AudioClip btnPress;
	public AudioClip bgMusic;
	public AudioClip deadMusic;
	public static bool sheild;
	public float sheildTime;
	public ParticleSystem sheildPart;
	// Use this for initialization
	void Start () {
		// Needs an object tagged Sheild that has a ParticleSystem; the effect is stopped so it
		// starts hidden.
		sheildPart = GameObject.FindWithTag ("Sheild").GetComponent<ParticleSystem> ();
		sheildPart.Stop ();
		pauseMenu.SetActive (false);
		loseMenu.SetActive (false);
		gameUI.SetActive (true);
	}
	public int Killed;
	public Text killedText;
	// Update is called once per frame
	void Update () {
		killedText.text = "CASH : " + Killed;
		if (PlayerPrefs.GetInt ("Sheilds") == 0) {
			sheildBtn.GetComponent<Button> ().interactable = false;
		} else {
			sheildBtn.GetComponent<Button> ().interactable = true;
		}
	}
	public void Dead(){
		GetComponent<AudioSource> ().PlayOneShot (deadMusic);
		loseMenu.SetActive (true);
		gameUI.SetActive (false);
		Time.timeScale = 0;
		RateUs.SharedInstance.gameplayNumber += 1;
		// An ad is shown only when ShowRateUsAtLevel(2) returns false.
		if (!RateUs.SharedInstance.ShowRateUsAtLevel(2)) {
			ConsoliAds.Instance.ShowAd (0);
		}
	}
	public void OnPause(){
		GetComponent<AudioSource> ().PlayOneShot (btnPress);
		gameUI.SetActive (false);
		pauseMenu.SetActive (true);
		Time.timeScale = 0;	
		ConsoliAds.Instance.ShowAd (2);
	}
	public void OnResume(){
		GetComponent<AudioSource> ().PlayOneShot (btnPress);
		Time.timeScale = 1;
		gameUI.SetActive (true);
		pauseMenu.SetActive (false);	
	}
	/// <summary>
	/// Static fields survive scene loads, so they are reset here. timeScale must go back to 1, or
	/// the reloaded scene stays frozen.
	/// </summary>
	public void Restart(){
		sheild = false;
		AnimatorForRobot.isDead = false;
		EnemyAI.totalEnemies = 0;
		PickUps.totalPickUps = 0;
		Time.timeScale = 1;
		SceneManager.LoadScene ("GamePlay");
	}
	public void MainMenu(){
		Time.timeScale = 1;
		GetComponent<AudioSource> ().PlayOneShot (btnPress);
		UIManager.SharedInstance.Starter ();
		UIManager.SharedInstance.gamePausedMenu.SetActive (false);
		UIManager.SharedInstance.levelClearMenu.SetActive (false);
		UIManager.SharedInstance.gameOverMenu.SetActive (false);
		UIManager.SharedInstance.LoadScene ();
		ConsoliAds.Instance.ShowAd (2);
	}
	public void Sheild(){
		if (PlayerPrefs.GetInt ("Sheilds") != 0) {
			print (sheild);
			// The static flag stops shields from stacking, so a press while one is active spends
			// nothing.
			if (!sheild) {
				sheildPart.Play ();
				PlayerPrefs.SetInt ("Sheilds", PlayerPrefs.GetInt ("Sheilds") - 1);
				sheild = true;
				StartCoroutine ("OffShield");  
			}
		}
	}
	/// <summary>
	/// Clears the flag after sheildTime of scaled time, so the countdown halts while timeScale is
	/// 0.
	/// </summary>
	IEnumerator OffShield(){
		yield return new WaitForSeconds (sheildTime);
		print (sheildTime);
		sheildPart.Stop ();
		sheild = false;
	}
}
