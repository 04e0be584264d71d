/*
 * Drives one spawned enemy. It switches between walking toward a random heading and idling. It
 * fires its weapon controller when its forward ray hits a Player or Enemy collider. During the
 * idle phase it also fires when the player's distance falls inside one of several narrow bands.
 * Projectile triggers lower its health by damage values read from PlayerPrefs for the current
 * vehicle. On death it plays a fall animation, lowers the spawner's shared count, may award 50
 * cash and coins, then removes itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Enemy: MonoBehaviour {
	public HWRWeaponSystem.WeaponController wpn;
	private bool check;
	private GameObject[] totalEnemies;
	private bool flagForInvoke;
	private bool isDead;
	private float rotationTime=7f;
	private float rotationY;
	private float distance;
	private float minDisEnemies;
	public GameObject player;
	private int count;
	private Vector3 forward;
	private Vector3 down;
	private RaycastHit hit;
	private RaycastHit hit2;
	private int health;
	public Image healthBar;
	private int bulletDamage;
	private int missileDamage;
	private int curPlayer;
	private bool shouldCheck=true;
	// Use this for initialization
	void Start ()
	{
		Starter ();
	}

	void FixedUpdate ()
	{
		down = -transform.up;
		Debug.DrawRay (transform.position, down, Color.red);
		// A downward ray of up to 100 units toggles root motion: more than 0.5 above the hit turns
		// it off, closer turns it on, and a miss leaves it unchanged.
		if (Physics.Raycast (transform.position, down, out hit2, 100)) {
			
			if (hit2.distance > 0.5) {
				GetComponent<Animator> ().applyRootMotion = false;

			} else {
				GetComponent<Animator> ().applyRootMotion = true;

			}
		}
	}
	void Starter(){
		healthBar = transform.GetChild (0).GetChild (0).GetChild (0).gameObject.GetComponent<Image> ();
		isDead = false;
		health = 100;
		wpn = GetComponent<HWRWeaponSystem.WeaponController> ();
		flagForInvoke = true;
		minDisEnemies = 25;
		// Damage is stored per vehicle; for example, VehicleNo 2 reads BulletDamage2 and
		// MissileDamage2, and each defaults to 0 when unset.
		curPlayer = PlayerPrefs.GetInt ("VehicleNo");
		bulletDamage=PlayerPrefs.GetInt("BulletDamage"+curPlayer,0);
		missileDamage=PlayerPrefs.GetInt("MissileDamage"+curPlayer,0);
		player = GameObject.FindWithTag ("Player");
		// changeRotation first runs after 3 seconds and then every 7 seconds.
		InvokeRepeating ("changeRotation", 3, rotationTime);
	}
	void Update ()
	{
		player = GameObject.FindWithTag ("Player");
		// Full health of 100 fills the bar completely, while 60 gives a fill of 0.6.
		healthBar.fillAmount = health / 100f;
		if (!isDead) {
			forward = transform.forward;
			if (Physics.Raycast (transform.position, forward, out hit, 1000)) {
				// On each frame the ray hits anything, the weapon index flips between 0 and 1, so
				// successive launches alternate weapons.
				wpn.CurrentWeapon = (wpn.CurrentWeapon + 1) % 2;
				if (hit.collider.tag == "Player" || hit.collider.tag == "Enemy") {
					wpn.LaunchWeapon ();
				}
			}
			CalculateDistance ();
			// Aiming at the player and firing only happen while check is true. The bands don't
			// overlap, so a distance of 48 fires through the first band, while 30 matches none and
			// falls through to turning toward rotationY.
			if (distance < 50 && distance > 47 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (distance < 27 && distance > 25 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (distance < 10 && distance > 7 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (distance < 18 && distance > 15 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (distance < 70 && distance > 65 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (distance < 100 && distance > 95 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (distance < 130 && distance > 125 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (distance < 150 && distance > 145 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (distance < 180 && distance > 170 && check) {
				transform.LookAt (player.transform);
				wpn.LaunchWeapon ();
			} else if (check) {
				transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (0, rotationY, 0), 4 * Time.deltaTime);
			}
		}
	}
	void CalculateDistance ()
	{
		distance = Vector3.Distance (player.transform.position, transform.position);
		totalEnemies = GameObject.FindGameObjectsWithTag ("Enemy");
		for (int i = 0; i < totalEnemies.Length; i++) {
			float d = Vector3.Distance (transform.position, totalEnemies [i].transform.position);
			// minDisEnemies starts at 25 and is only ever lowered, never raised again.
			if (d < minDisEnemies) {
				minDisEnemies = d;
			}
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if (isDead) {
			return;
		}
		if (col.gameObject.tag == "Bullet" || col.gameObject.tag=="BullerPlayer") {
			print ("onTriggerEnter");
			Destroy (col.gameObject,.001f);
			health = health - bulletDamage;
			StartCoroutine(IfDead (col.gameObject.tag));
		} else if (col.gameObject.tag == "Rocket") {
			print ("onTriggerEnter");
			Destroy (col.gameObject,.001f);
			health = health - missileDamage;
			StartCoroutine(IfDead (col.gameObject.tag));
		}
	}
	IEnumerator IfDead (string tag)
	{if (isDead) {
			yield break;
		}
		if (health <= 0) {
			// Disabling the collider and setting isDead stop later triggers from dealing damage or
			// counting this death twice. The 1.5 second wait lets Fall_back play before the object
			// is destroyed.
			GetComponent<Collider> ().enabled = false;
			isDead = true;
			GetComponent<Animator> ().Play ("Fall_back");
			EnemyAI.totalEnemies--;
			// Only the player-fired tags pay the reward, and shouldCheck limits it to a single
			// payout.
			if (tag.Equals ("BullerPlayer") || tag.Equals ("Rocket")) {
				if(shouldCheck){
					shouldCheck = false;
				GameObject.Find ("GameManager").GetComponent<GamePlayUIManager> ().Killed += 50;
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + 50);
				}
			}
			yield return new WaitForSeconds (1.5f);
			Destroy (gameObject);
		}
	}

	void changeRotation ()
	{
		if (check) {
			gameObject.GetComponent<Animator> ().Play ("Walk");
			rotationY = Random.Range (0, 360);
			check = false;
		} else if (!check && count % 3 == 0) {
			check = true;
			gameObject.GetComponent<Animator> ().Play ("Idle");
		}
	}
}
