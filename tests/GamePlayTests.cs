using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test runs against a freshly started game, because the constructor calls StartGame.
/// </summary>
public class GamePlayTests : GameTest
{
	public GamePlayTests () { StartGame (); }

	static GameObject Robot { get { return GameObject.FindWithTag ("Player"); } }

	static Animator Body { get { return Robot.GetComponent<AnimatorForRobot> ().anim; } }

	static float Bar (string tag) { return GameObject.FindWithTag (tag).GetComponent<Image> ().fillAmount; }

	static GameObject EnemyPrefab { get { return Get<EnemyAI> ("EnemyAI").enemy; } }

	static GameObject Shot (GameObject owner, int slot) { return owner.GetComponent<WeaponController> ().projectiles [slot]; }

	static GameObject Spawn (GameObject prefab, Vector3 at) { return Object.Instantiate (prefab, at, Quaternion.identity); }

	[Theory]
	[InlineData ("0", "0", "")]
	[InlineData ("0", "1", "Walk")]
	[InlineData ("-1", "0", "RotateLeft")]
	[InlineData ("0", "-1", "RotateRight")]
	public void StickHeadingPicksWalkOrTurn (string horizontal, string vertical, string state)
	{
		// The stick is pushed forward first so the robot is already walking. The all-zero row then
		// proves that releasing the stick clears every movement flag.
		Do ("axis:Vertical:1", "wait:0.1", "axis:Horizontal:" + horizontal, "axis:Vertical:" + vertical, "wait:0.1");
		foreach (string s in new[] { "Walk", "RotateLeft", "RotateRight" })
			Assert.Equal (s == state, Body.GetBool (s));
	}

	[Fact]
	public void ShoulderTurnShiftsTheStickHeading ()
	{
		// After the shoulder is turned to about 90 degrees, the same forward stick asks for a
		// right turn instead of a walk. So the stick heading is read relative to the shoulder.
		Do ("axis:HorizontalRotation:30", "wait:0.05", "axis:HorizontalRotation:0", "axis:Vertical:1", "wait:0.1");
		Assert.Equal (90f, GameObject.FindWithTag ("Shoulder").transform.localEulerAngles.y, 1);
		Assert.True (Body.GetBool ("RotateRight"));
	}

	[Fact]
	public void JumpAndJetPackFlight ()
	{
		Do ("hold:Jump:0.1");
		Assert.Equal ("Jump_simple", Body.state);
		// Jet flight with the stick forward for one second should carry the robot to an x between
		// 7 and 9, without setting Walk.
		Do ("Player.Jump_JetPack", "axis:Vertical:1", "wait:1");
		Assert.Equal ("Jump_jet_start", Body.state);
		Assert.InRange (Robot.transform.position.x, 7f, 9f);
		Assert.False (Body.GetBool ("Walk"));
		Do ("Player.Jump_JetPack");
		Assert.Equal ("Jump_jet_land", Body.state);
	}

	[Fact]
	public void GroundRaySwitchesRootMotion ()
	{
		Assert.True (Body.applyRootMotion);
		// Lifting the robot 5 units makes the ground ray miss, and root motion must switch off
		// within one short wait.
		Robot.transform.position = new Vector3 (0f, 5f, 0f);
		Do ("wait:0.1");
		Assert.False (Body.applyRootMotion);
	}

	[Fact]
	public void FireButtonsLaunchTheirWeapons ()
	{
		Do ("hold:Fire1:0.05");
		Assert.Equal (2, Tagged ("BullerPlayer").Length);
		Assert.Empty (Tagged ("Rocket"));
		Do ("hold:Fire2:0.05");
		Assert.Single (Tagged ("Rocket"));
	}

	[Fact]
	public void PowerDrainsEachSecondButNotWhileShielded ()
	{
		Assert.Equal (1f, Bar ("PowerBar"));
		Do ("wait:2");
		// Power starts at 300 and loses 10 per drain: after two seconds 300 - 2 * 10 = 280, so the
		// bar reads 280 / 300.
		Assert.Equal (280f / 300f, Bar ("PowerBar"), 4);
		// Two more seconds under the shield must leave the bar at 280 / 300.
		Do ("GameManager.Sheild", "wait:2");
		Assert.Equal (280f / 300f, Bar ("PowerBar"), 4);
	}

	[Fact]
	public void EnemyBulletsCostHealthAndPickUpsRefill ()
	{
		// One enemy bullet takes 1 of 2000 health, so the bar reads 1999 / 2000. The 1.1 second
		// wait also lets one power drain pass.
		Spawn (Shot (EnemyPrefab, 0), Robot.transform.position);
		Do ("wait:1.1");
		Assert.Equal (1999f / 2000f, Bar ("HealthBar"), 5);
		Assert.True (Bar ("PowerBar") < 1f);
		// Both pick-ups are spawned on the robot so they are collected at once and refill their
		// bars to full.
		Spawn (Get<PickUps> ("HealthPickUps").pickUp, Robot.transform.position);
		Spawn (Get<PickUps> ("PowerPickUps").pickUp, Robot.transform.position);
		Do ("wait:0.1");
		Assert.Equal (1f, Bar ("HealthBar"));
		Assert.Equal (1f, Bar ("PowerBar"));
	}

	[Fact]
	public void RobotFallsAndDiesWhenPowerRunsOut ()
	{
		// With PlayerHealth0 at 300, the first drain after a second already kills the robot.
		PlayerPrefs.SetInt ("PlayerHealth0", 300);
		Do ("wait:1.1");
		Assert.True (AnimatorForRobot.isDead);
		Do ("wait:0.2");
		Assert.Equal ("Fall_back", Body.state);
		// The next drain a second later does not start the fall again over a jump pressed meanwhile.
		Do ("hold:Jump:0.1", "wait:1.6");
		Assert.Equal ("Jump_simple", Body.state);
		Assert.True (Shown ("LoseMenu"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void EnemiesSpawnEverySpawnTimeUpToTen ()
	{
		// The first enemy appears by 3 seconds and the next one within 2 more seconds.
		Do ("wait:3");
		Assert.Single (Tagged ("Enemy"));
		Do ("wait:2");
		Assert.Equal (2, Tagged ("Enemy").Length);
		// The enemy counter is static; at 10 the spawner adds no more.
		EnemyAI.totalEnemies = 10;
		Do ("wait:2");
		Assert.Equal (2, Tagged ("Enemy").Length);
	}

	[Fact]
	public void PlayerShotsCostTheRobotsDamageAndAKillPaysOnce ()
	{
		GameObject enemy = Spawn (EnemyPrefab, new Vector3 (60f, 0.1f, 0f));
		Do ("wait:0.1");
		// The enemy's bar image sits three levels down under its first child.
		Image bar = enemy.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Image> ();
		Spawn (Shot (Robot, 0), enemy.transform.position);
		Do ("wait:0.1");
		// A slot 0 shot takes 0.1 of the enemy bar and a slot 1 shot takes 0.3: 1 - 0.1 = 0.9,
		// then 0.9 - 0.3 = 0.6.
		Assert.Equal (0.9f, bar.fillAmount, 4);
		Spawn (Shot (Robot, 1), enemy.transform.position);
		Do ("wait:0.1");
		Assert.Equal (0.6f, bar.fillAmount, 4);
		// Three more slot 1 shots overkill the enemy. Coins must still rise by only 50, so hits on
		// a dead enemy pay nothing more.
		Spawn (Shot (Robot, 1), enemy.transform.position);
		Spawn (Shot (Robot, 1), enemy.transform.position);
		Spawn (Shot (Robot, 1), enemy.transform.position);
		Do ("wait:0.1");
		Assert.False (enemy.GetComponent<Collider> ().enabled);
		Assert.Equal ("Fall_back", enemy.GetComponent<Animator> ().state);
		// This enemy was spawned directly rather than by the spawner, so the kill takes the
		// counter from 0 to -1.
		Assert.Equal (-1, EnemyAI.totalEnemies);
		Assert.Equal (50, Int ("TotalCoins"));
		Assert.Equal ("CASH : 50", Get<GamePlayUIManager> ("GameManager").killedText.text);
		Do ("wait:1.5");
		Assert.True (enemy == null);
	}

	[Fact]
	public void EnemyBulletKillsPayNothing ()
	{
		// At BulletDamage0 100 a single enemy bullet kills, and such a kill must leave TotalCoins
		// at 0.
		PlayerPrefs.SetInt ("BulletDamage0", 100);
		GameObject enemy = Spawn (EnemyPrefab, new Vector3 (60f, 0.1f, 0f));
		Do ("wait:0.1");
		Spawn (Shot (EnemyPrefab, 0), enemy.transform.position);
		Do ("wait:0.1");
		Assert.Equal ("Fall_back", enemy.GetComponent<Animator> ().state);
		Assert.Equal (0, Int ("TotalCoins"));
	}

	[Fact]
	public void EnemyWandersAndFiresAtThePlayerInItsBands ()
	{
		// Setting the counter to 10 stops the spawner, so the bullets seen here come only from
		// this enemy.
		EnemyAI.totalEnemies = 10;
		GameObject enemy = Spawn (EnemyPrefab, new Vector3 (16f, 0.1f, 0f));
		Do ("wait:2.9");
		Assert.Empty (Tagged ("Bullet"));
		Do ("wait:0.2");
		Assert.Equal ("Idle", enemy.GetComponent<Animator> ().state);
		// From x 16 the enemy turns to 270 degrees to face the robot, and fires only after about 3
		// seconds.
		Assert.Equal (270f, enemy.transform.eulerAngles.y, 1);
		Assert.NotEmpty (Tagged ("Bullet"));
		// About 7 seconds later it leaves its firing band and walks again.
		Do ("wait:7");
		Assert.Equal ("Walk", enemy.GetComponent<Animator> ().state);
	}

	[Fact]
	public void PickUpsSpawnExpireAndAreCapped ()
	{
		// One health pick-up exists at start. It expires within 5 seconds and the counter returns
		// to 0.
		Assert.Single (Tagged ("PickUp"));
		Assert.Single (Tagged ("Health"));
		Do ("wait:5");
		Assert.Empty (Tagged ("PickUp"));
		Assert.Equal (0, PickUps.totalPickUps);
		// A counter of 5 blocks any new pick-up.
		PickUps.totalPickUps = 5;
		Do ("wait:1");
		Assert.Empty (Tagged ("PickUp"));
		PickUps.totalPickUps = 0;
		// With endTime 8 the pick-up found at 6 seconds is gone 8 seconds later, and exactly one
		// replacement exists.
		Get<PickUps> ("PowerPickUps").endTime = 8f;
		Do ("wait:6");
		GameObject first = Tagged ("PickUp") [0];
		Do ("wait:8");
		Assert.True (first == null);
		Assert.Single (Tagged ("PickUp"));
		Do ("PowerPickUps.Restart");
		Assert.Equal ("UI_Scene", Host.SceneName);
	}

	[Fact]
	public void ShieldSpendsOneChargeAndEndsAfterItsTime ()
	{
		GamePlayUIManager game = Get<GamePlayUIManager> ("GameManager");
		Assert.True (game.sheildBtn.GetComponent<Button> ().interactable);
		// A second press while shielded spends nothing, so the charges go from 2 to 1, not 0.
		Do ("GameManager.Sheild", "GameManager.Sheild");
		Assert.Equal (1, Int ("Sheilds"));
		Assert.True (GamePlayUIManager.sheild);
		Assert.True (game.sheildPart.isPlaying);
		Do ("wait:5");
		Assert.False (GamePlayUIManager.sheild);
		Assert.False (game.sheildPart.isPlaying);
		// With no charges left the press does nothing and the button is disabled.
		PlayerPrefs.SetInt ("Sheilds", 0);
		Do ("GameManager.Sheild");
		Assert.False (GamePlayUIManager.sheild);
		Assert.False (game.sheildBtn.GetComponent<Button> ().interactable);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt ()
	{
		// Pausing shows the ad at placement 2.
		Assert.Contains ("ad shown at placement 2", Output ("GameManager.OnPause"));
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("PauseMenu"));
		Assert.False (Shown ("GameUI"));
		Do ("GameManager.OnResume");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Shown ("GameUI"));
		Assert.False (Shown ("PauseMenu"));
	}

	[Fact]
	public void DeathShowsAnAdFirstAndTheRatePromptOnTheSecondGame ()
	{
		// The first death shows an ad. The death in the second game shows the rate dialog instead
		// and no ad.
		Assert.Contains ("ad shown", Output ("GameManager.Dead"));
		Assert.True (Shown ("LoseMenu"));
		Assert.False (Shown ("GameUI"));
		Assert.Equal (0f, Time.timeScale);
		Do ("GameManager.Restart", "wait:0.1");
		string said = Output ("GameManager.Dead");
		Assert.Contains ("Rate dialog", said);
		Assert.DoesNotContain ("ad shown", said);
	}

	[Fact]
	public void RestartResetsTheCountersAndReloads ()
	{
		GameObject manager = GameObject.Find ("GameManager");
		// These counters are static and outlive a scene load, so Restart must reset each one and
		// restore the time scale.
		GamePlayUIManager.sheild = AnimatorForRobot.isDead = true;
		EnemyAI.totalEnemies = 7;
		PickUps.totalPickUps = 4;
		Time.timeScale = 0f;
		Do ("GameManager.Restart");
		Assert.False (GamePlayUIManager.sheild || AnimatorForRobot.isDead);
		Assert.Equal (0, EnemyAI.totalEnemies + PickUps.totalPickUps);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (manager == null);
		Assert.Equal ("GamePlay", Host.SceneName);
	}

	[Fact]
	public void MainMenuReturnsToTheMenuSceneAndVehiclesBrowseAgain ()
	{
		Do ("GameManager.MainMenu", "wait:0.1");
		Assert.Equal ("UI_Scene", Host.SceneName);
		Assert.True (Shown ("MainMenu"));
		Assert.False (Shown ("LoadingPanel"));
		Do ("UIManager.OnMainMenuPlayNextClicked", "VehicleSelection.OnNextVehicleClicked");
		// Browsing must still work after returning: Next from vehicle 0 selects only vehicle 1.
		Assert.Equal (new[] { false, true, false }, Vehicles ());
	}

	[Fact]
	public void CameraFollowsTheShoulderAndEnemyBarsFaceIt ()
	{
		// The wait lets the first enemy spawn, so a bar exists to check.
		Do ("wait:3.2");
		Transform camera = GameObject.FindWithTag ("MainCamera").transform, shoulder = GameObject.FindWithTag ("Shoulder").transform;
		// The camera sits 10 behind the shoulder on x and 5 above it, looking at it. Enemy bars
		// turn to face the camera.
		Assert.Equal (shoulder.position.x - 10f, camera.position.x, 1);
		Assert.Equal (shoulder.position.y + 5f, camera.position.y, 1);
		Assert.True (Vector3.Dot ((shoulder.position - camera.position).normalized, camera.forward) > 0.999f);
		Transform bar = Tagged ("Enemy") [0].transform.GetChild (0);
		Assert.True (Vector3.Dot ((camera.position - bar.position).normalized, bar.forward) > 0.999f);
	}
}

public class PrefabTests : GameTest
{
	/// <summary>
	/// Each prefab is tagged with its own name so Tagged can count its copies.
	/// </summary>
	static GameObject Prefab (string name) { return Host.Prefab (new GameObject (name) { tag = name }); }

	[Fact]
	public void JetVehicleFiresBothSlots ()
	{
		// Both weapon slots share one shot prefab, so one Fire1 press must make two shots.
		GameObject shot = Prefab ("Shot"), jet = Prefab ("Jet");
		shot.AddComponent<Projectile> ();
		jet.AddComponent<WeaponController> ().projectiles = new[] { shot, shot };
		jet.AddComponent<JetVehicle> ();
		Object.Instantiate (jet, Vector3.zero, Quaternion.identity);
		Do ("hold:Fire1:0.05");
		Assert.Equal (2, Tagged ("Shot").Length);
	}

	[Fact]
	public void PlayerAIWalksAndTurnsWithTheKeyboard ()
	{
		GameObject prefab = Prefab ("Walker"), body = new GameObject ("Body");
		body.transform.SetParent (prefab.transform);
		PlayerAI ai = prefab.AddComponent<PlayerAI> ();
		ai.player = body;
		ai.anim = body.AddComponent<Animator> ();
		ai.offsetRotation = 0.2f;
		PlayerAI walker = Object.Instantiate (prefab, Vector3.zero, Quaternion.identity).GetComponent<PlayerAI> ();
		Do ("axis:Horizontal:1", "wait:0.1");
		Assert.True (walker.anim.GetBool ("Walk"));
		Assert.Equal (6f, walker.player.transform.eulerAngles.y, 1);
		// Half a unit forward in 0.1 seconds, and a jump clears Walk.
		Do ("axis:Horizontal:0", "axis:Vertical:1", "wait:0.1", "axis:Vertical:0");
		Assert.Equal (0.5f, walker.player.transform.localPosition.magnitude, 1);
		Do ("hold:Jump:0.05");
		Assert.False (walker.anim.GetBool ("Walk"));
		Assert.Equal ("Jump_simple", walker.anim.state);
	}
}
