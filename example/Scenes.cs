using System.Collections.Generic;
using System.Reflection;
using HWRWeaponSystem;
using Sdkbox;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes as the editor would save them: the project's real classes, wired with
/// made-up values. UI_Scene is build index 0, GamePlay 1.
/// </summary>
public static class Scenes
{
	/// <summary>The menus and vehicles that the summary reports when active.</summary>
	public static readonly List<GameObject> Shown = new List<GameObject> ();

	static readonly string[] products = { "Robo2", "Robo3", "NoAds", "Pack_of_Coins", "Bag_of_Coins", "Chest_of_Coins", "Pack_of_Shields", "Bag_of_Shields", "Chest_of_Shields" };

	public static void Register ()
	{
		Shown.Clear ();
		Host.AddScene ("UI_Scene", BuildMenu);
		Host.AddScene ("GamePlay", BuildGamePlay);
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged", float x = 0f, float z = 0f)
	{
		var go = new GameObject (name) { tag = tag };
		go.transform.SetParent (parent?.transform, false);
		go.transform.localPosition = new Vector3 (x, parent == null ? 0.1f : 0f, z);
		return go;
	}

	static GameObject Menu (string name, GameObject parent, bool active = true)
	{
		GameObject menu = Make (name, parent);
		menu.SetActive (active);
		Shown.Add (menu);
		return menu;
	}

	static T Add<T> (GameObject parent, string name) where T : Component, new()
	{
		return Make (name, parent).AddComponent<T> ();
	}

	/// <summary>Sets a serialized field, private or not, as the editor does.</summary>
	static void Set (object target, string field, object value)
	{
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
	}

	static void BuildMenu ()
	{
		GameObject camera = Make ("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		camera.AddComponent<VehicleCamera> ().enabled = false;

		IAP iap = Make ("IAP").AddComponent<IAP> ();
		foreach (string product in products)
			iap.androidProducts.Add (new ProductDescription { name = product, id = "com.example.robots." + product.ToLower (), consumable = product.Contains ("_of_") });
		iap.gameObject.AddComponent<IAPManager> ();

		RateUs rateUs = Make ("RateUs").AddComponent<RateUs> ();
		Set (rateUs, "iOSAppID", "1000000001");
		Set (rateUs, "androidAppID", "com.example.robots");

		Loader loader = Make ("Loader").AddComponent<Loader> ();
		loader.loadingPanel = Menu ("LoadingPanel", loader.gameObject, false);

		GameObject canvas = Make ("UIManager");
		UIManager ui = canvas.AddComponent<UIManager> ();
		ui.btnPress = new AudioClip ("btnPress");
		ui.bgMusic = new AudioClip ("bgMusic");
		ui.fireRate = new float[] { 0.5f, 0.4f, 0.3f, 0.45f, 0.35f, 0.25f, 0.4f, 0.3f, 0.2f };
		ui.missileNo = new int[] { 2, 3, 4, 3, 4, 5, 4, 5, 6 };
		ui.bulletDamage = new int[] { 10, 15, 20, 15, 20, 25, 20, 25, 30 };
		ui.missileDamage = new int[] { 30, 40, 50, 40, 50, 60, 50, 60, 70 };
		ui.playerHealth = new int[] { 10, 8, 6, 9, 7, 5, 8, 6, 4 };

		Set (ui, "mainMenu", Menu ("MainMenu", canvas));

		GameObject selection = Menu ("VehicleSelection", canvas);
		Set (ui, "vehiclSelectionMenu", selection);
		VehicleSelection vehicles = selection.AddComponent<VehicleSelection> ();
		vehicles.ui = ui;
		vehicles.nextBtn = Menu ("NextButton", selection);
		vehicles.buyBtn = Menu ("BuyButton", selection);
		Set (vehicles, "unlockButton", vehicles.buyBtn);
		vehicles.buyPopUp = Menu ("BuyPopUp", selection, false);
		vehicles.bcTxt = Add<Text> (vehicles.buyPopUp, "CoinsPrice");
		vehicles.bmTxt = Add<Text> (vehicles.buyPopUp, "MoneyPrice");

		GameObject levels = Menu ("LevelsMenu", canvas);
		Set (ui, "levelsMenu", levels);
		Set (ui, "levelsParent", Make ("Levels", levels).transform);
		Set (ui, "numberOfLevels", 3);
		GameObject level = Host.Prefab (Make ("Level"));
		level.AddComponent<LevelView> ();
		Set (ui, "levelPrefab", level);

		GameObject shop = Menu ("ShopMenu", canvas, false);
		Set (ui, "shopMenu", shop);
		ui.coinShop = Menu ("CoinShop", shop);
		ui.sheildShop = Menu ("SheildShop", shop, false);
		ui.totalCoins = Add<Text> (shop, "TotalCoins");
		ui.sheildText = Add<Text> (shop, "Sheilds");
		ui.frTxt = Add<Text> (shop, "FireRatePrice");
		ui.mnTxt = Add<Text> (shop, "MissileNumPrice");
		ui.bdTxt = Add<Text> (shop, "BulletDamagePrice");
		ui.mdTxt = Add<Text> (shop, "MissileDamagePrice");
		ui.phTxt = Add<Text> (shop, "PlayerHealthPrice");
		ui.fireRateImg = Add<Image> (shop, "FireRateBar");
		ui.missileNoImg = Add<Image> (shop, "MissileNumBar");
		ui.bulletDamageImg = Add<Image> (shop, "BulletDamageBar");
		ui.missileDamageImg = Add<Image> (shop, "MissileDamageBar");
		ui.playerHealthImg = Add<Image> (shop, "PlayerHealthBar");
		ui.fireBtn = Add<Button> (shop, "FireRateButton").gameObject;
		ui.missileBtn = Add<Button> (shop, "MissileNumButton").gameObject;
		ui.bulletBtn = Add<Button> (shop, "BulletDamageButton").gameObject;
		ui.missileDmgBtn = Add<Button> (shop, "MissileDamageButton").gameObject;
		ui.healthBtn = Add<Button> (shop, "PlayerHealthButton").gameObject;

		ui.gamePausedMenu = Menu ("PausedMenu", canvas);
		ui.levelClearMenu = Menu ("LevelClearMenu", canvas);
		ui.gameOverMenu = Menu ("GameOverMenu", canvas);

		GameObject repo = Make ("VehiclesRepo", null, "VehiclesRepo");
		for (int i = 1; i <= 3; i++)
			Menu ("Vehicle" + i, repo);
	}

	static void BuildGamePlay ()
	{
		GameObject manager = Make ("GameManager");
		GamePlayUIManager game = manager.AddComponent<GamePlayUIManager> ();
		manager.AddComponent<AudioSource> ();
		game.btnPress = new AudioClip ("btnPress");
		game.bgMusic = new AudioClip ("bgMusic");
		game.deadMusic = new AudioClip ("deadMusic");
		game.sheildTime = 5f;
		game.pauseMenu = Menu ("PauseMenu", manager);
		game.loseMenu = Menu ("LoseMenu", manager);
		game.gameUI = Menu ("GameUI", manager);
		game.sheildBtn = Add<Button> (game.gameUI, "SheildButton").gameObject;
		game.killedText = Add<Text> (game.gameUI, "CashText");
		Add<Image> (game.gameUI, "HealthBar").tag = "HealthBar";
		Add<Image> (game.gameUI, "PowerBar").tag = "PowerBar";
		Make ("Sheild", null, "Sheild").AddComponent<ParticleSystem> ();

		Collider ground = Make ("Ground").AddComponent<Collider> ();
		ground.transform.position = new Vector3 (0f, -1000f, 0f);
		ground.radius = 1000f;

		GameObject bullet = Shot ("BullerPlayer", 40f), rocket = Shot ("Rocket", 25f), enemyBullet = Shot ("Bullet", 30f);
		PlayerSelection selection = Make ("PlayerSelection").AddComponent<PlayerSelection> ();
		selection.inst = Make ("RobotStart", selection.gameObject).transform;
		selection.players = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject robot = Host.Prefab (Make ("Robot" + (i + 1), null, "Player"));
			robot.AddComponent<Collider> ().radius = 1f;
			WeaponController weapons = robot.AddComponent<WeaponController> ();
			weapons.projectiles = new GameObject[] { bullet, rocket, bullet };
			AnimatorForRobot control = robot.AddComponent<AnimatorForRobot> ();
			control.player = Make ("Body", robot);
			control.anim = control.player.AddComponent<Animator> ();
			control.pla = Make ("Shoulder", control.player, "Shoulder");
			control.pla.transform.localPosition = new Vector3 (0f, 2f, 0f);
			control.offsetRotation = 10f;
			selection.players [i] = robot;
		}

		GameObject enemy = Host.Prefab (Make ("Enemy", null, "Enemy"));
		GameObject billboard = Make ("HealthBillboard", enemy);
		billboard.transform.localPosition = new Vector3 (0f, 3f, 0f);
		billboard.AddComponent<CameraFacingBillboard> ();
		Add<Image> (Make ("Canvas", billboard), "Health");
		enemy.AddComponent<Animator> ();
		enemy.AddComponent<Collider> ().radius = 1f;
		enemy.AddComponent<WeaponController> ().projectiles = new GameObject[] { enemyBullet, enemyBullet };
		enemy.GetComponent<WeaponController> ().reloadDelay = 0.5f;
		enemy.AddComponent<Enemy> ();
		EnemyAI spawner = Make ("EnemyAI").AddComponent<EnemyAI> ();
		spawner.enemy = enemy;
		spawner.spawnTime = 2f;
		spawner.parent = Make ("EnemySpawnPoints", spawner.gameObject, "Untagged", 20f);
		Make ("EnemySpawnPoint", spawner.parent, "Untagged", 10f);
		Make ("EnemySpawnPoint", spawner.parent, "Untagged", 20f);

		PickUpSpawner ("PowerPickUps", "PickUp", -6f);
		PickUpSpawner ("HealthPickUps", "Health", 6f);

		GameObject camera = Make ("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<SmoothFollow> ();
	}

	static GameObject Shot (string tag, float speed)
	{
		GameObject shot = Host.Prefab (Make (tag, null, tag));
		shot.AddComponent<Collider> ().radius = 0.2f;
		shot.AddComponent<Projectile> ().speed = speed;
		return shot;
	}

	static void PickUpSpawner (string name, string tag, float x)
	{
		PickUps spawner = Make (name).AddComponent<PickUps> ();
		spawner.pickUp = Host.Prefab (Make (tag, null, tag));
		spawner.pickUp.AddComponent<Collider> ();
		spawner.spawnTime = 6f;
		spawner.endTime = 5f;
		spawner.spawnPoints = new Transform[] { Make ("PickUpPoint", spawner.gameObject, "Untagged", x, 6f).transform, Make ("PickUpPoint", spawner.gameObject, "Untagged", x, -6f).transform };
	}
}
