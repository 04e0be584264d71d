/*
 * Drives the menus, the upgrade shop and purchase handling, and keeps all progress in PlayerPrefs
 * rather than in fields. One instance survives scene loads. On first run Start seeds default stats
 * and prices. The upgrade handlers spend coins to move the selected vehicle's stat up one tier,
 * and Update redraws texts, fill bars and button states from the stored values every frame.
 * Purchase, restore and rewarded-ad callbacks write the same keys, so the shop, the store and the
 * ads share state only through PlayerPrefs. Per-vehicle keys are built by appending the vehicle
 * index, as in FireRate0 to FireRate2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using HWRWeaponSystem;

/// <summary>
/// Awake keeps only the first instance. The rest of the class reads and writes PlayerPrefs keys
/// such as TotalCoins, Sheilds, VehicleNo, buy1 and buy2.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Shows the TotalCoins balance. Update rewrites it each frame with a leading space.
    /// </summary>
    public Text totalCoins;
    /// <summary>
    /// Price labels for the five upgrades, written each frame from the FireRateCoins,
    /// MissileNumCoins, BulletDamageCoins, MissileDamageCoins and PlayerHealthCoins keys.
    /// </summary>
    public Text frTxt, mnTxt, bdTxt, mdTxt, phTxt;
    /// <summary>
    /// Shows the stored Sheilds count. The key uses this spelling everywhere, so renaming it in
    /// only one place would split the value into two keys.
    /// </summary>
    public Text sheildText;

    /// <summary>
    /// Most handlers play btnPress once on the AudioSource of the MainCamera-tagged object.
    /// </summary>
    public AudioClip bgMusic, btnPress;
    public WeaponController wpn;

    /// <summary>
    /// Each stat array is read at indices 0 to 8, so it needs nine entries: three tiers per
    /// vehicle, with vehicle v using indices 3v, 3v+1 and 3v+2. Start seeds from the first entry of
    /// each group, upgrades step through the group, and Update disables a button at the last entry.
    /// </summary>
    public int[] missileNo;
    public int[] bulletDamage;
    public int[] missileDamage;
    public int[] playerHealth;
    /// <summary>
    /// Fire rate is stored as a float and compared with exact equality. The comparison matches
    /// because the stored values are only ever copied from this array.
    /// </summary>
    public float[] fireRate;
    /// <summary>
    /// Update overwrites this from VehicleNo every frame, so any inspector value does not last and
    /// it can lag a vehicle change by one frame.
    /// </summary>
    public int currentPlayer;

    /// <summary>
    /// Update toggles the Button component on each of these every frame.
    /// </summary>
    public GameObject missileBtn;
    public GameObject bulletBtn;
    public GameObject missileDmgBtn;
    public GameObject healthBtn;
    public GameObject fireBtn;

    public GameObject[] players;
    /// <summary>
    /// These are two tabs of the shop. OnCoins and OnSheild show one and hide the other.
    /// </summary>
    public GameObject coinShop;
    public GameObject sheildShop;

    /// <summary>
    /// Update sets these fill bars each frame from the stored stat and a tier value; the formulas
    /// are in Update.
    /// </summary>
    public Image missileNoImg;
    public Image bulletDamageImg;
    public Image missileDamageImg;
    public Image playerHealthImg;
    public Image fireRateImg;


    [SerializeField]
    private GameObject mainMenu;
    [SerializeField]
    private GameObject vehiclSelectionMenu;
    [SerializeField]
    private GameObject levelsMenu;
    [SerializeField]
    private GameObject shopMenu;
    [SerializeField]
    public GameObject gamePausedMenu;
    [SerializeField]
    public GameObject levelClearMenu;
    [SerializeField]
    public GameObject gameOverMenu;
    /// <summary>
    /// Number of level entries InitLevels creates under levelsParent. Zero or less creates none.
    /// </summary>
    [SerializeField]
    private int numberOfLevels;
    [SerializeField]
    private GameObject levelPrefab;
    [SerializeField]
    private Transform levelsParent;

    /// <summary>
    /// Set by the first Awake and never cleared here, so it keeps pointing at the surviving object
    /// across scene loads.
    /// </summary>
    private static UIManager _instance;
    public static UIManager SharedInstance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Reads VehicleNo and falls back to 0 when the key has never been written.
    /// </summary>
    public int CurrentSelectedVehicle
    {
        get
        { 
            return PlayerPrefs.GetInt("VehicleNo", 0);
        }
    }

    void Awake()
    {

        // A later copy, for example one in a scene loaded again, finds _instance already set and
        // is destroyed at once. This way only one set of handlers and one Update loop run.
        if (_instance == null)
        {
            _instance = this;

            // The purchase and restore callbacks write noads as 1. Reading it here applies that
            // choice again on every later launch.
            if (PlayerPrefs.GetInt("noads", 0) == 1)
            {
                ConsoliAds.Instance.hideAds = true;
            }

            // CheckRate runs three seconds later through Invoke. DontDestroyOnLoad keeps this
            // object, and so the pending call, alive if the scene changes first.
            Invoke("CheckRate", 3f);
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// On the first launch the First key is missing, so it is only created and no prompt appears.
    /// On every later launch the rate prompt is shown for as long as isRated is still 0.
    /// </summary>
    public void CheckRate()
    {
        if (PlayerPrefs.HasKey("First"))
        {
            if (PlayerPrefs.GetInt("isRated", 0) == 0)
            {
                RateUs.SharedInstance.ShowRateUs();
            }
        }
        else
        {
            PlayerPrefs.SetInt("First", 0);
        }
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps each callback attached once per
        // enabled period, so one completed purchase reaches each handler once.
        IAPManager.Instance.OnProductRestored += ProductRestoredCallback;
        IAPManager.Instance.OnProductPurchased += ProductPurchasedCallback;
    }

    void OnDisable()
    {
        IAPManager.Instance.OnProductRestored -= ProductRestoredCallback;
        IAPManager.Instance.OnProductPurchased -= ProductPurchasedCallback;
    }

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing Check key, so this block runs on the first launch and
        // again only if PlayerPrefs are cleared.
        if (PlayerPrefs.GetInt("Check") != 1)
        {                       
            PlayerPrefs.SetInt("Check", 1);


            // Each vehicle starts at the first tier of its group: vehicle 0 at index 0, vehicle 1
            // at index 3, vehicle 2 at index 6. String concatenation turns the keys into
            // FireRate0, FireRate1 and FireRate2.
            PlayerPrefs.SetFloat("FireRate" + 0, fireRate[0]);
            PlayerPrefs.SetFloat("FireRate" + 1, fireRate[3]);
            PlayerPrefs.SetFloat("FireRate" + 2, fireRate[6]);

            PlayerPrefs.SetInt("MissileNum" + 0, missileNo[0]);
            PlayerPrefs.SetInt("MissileNum" + 1, missileNo[3]);
            PlayerPrefs.SetInt("MissileNum" + 2, missileNo[6]);

            PlayerPrefs.SetInt("BulletDamage" + 0, bulletDamage[0]);
            PlayerPrefs.SetInt("BulletDamage" + 1, bulletDamage[3]);
            PlayerPrefs.SetInt("BulletDamage" + 2, bulletDamage[6]);

            PlayerPrefs.SetInt("MissileDamage" + 0, missileDamage[0]);
            PlayerPrefs.SetInt("MissileDamage" + 1, missileDamage[3]);
            PlayerPrefs.SetInt("MissileDamage" + 2, missileDamage[6]);

            PlayerPrefs.SetInt("PlayerHealth" + 0, playerHealth[0]);
            PlayerPrefs.SetInt("PlayerHealth" + 1, playerHealth[3]);
            PlayerPrefs.SetInt("PlayerHealth" + 2, playerHealth[6]);

            // All five prices start at 500. The three vehicles share them, because these keys
            // carry no vehicle index.
            PlayerPrefs.SetInt("FireRateCoins", 500);
            PlayerPrefs.SetInt("MissileNumCoins", 500);
            PlayerPrefs.SetInt("BulletDamageCoins", 500);
            PlayerPrefs.SetInt("MissileDamageCoins", 500);
            PlayerPrefs.SetInt("PlayerHealthCoins", 500);

            // Two shields to start with, stored under the Sheilds spelling that Update and the
            // rewards also use.
            PlayerPrefs.SetInt("Sheilds", 2);
        }
        // Starter runs on every launch, not only after first-run seeding.
        Starter();
    }

    /// <summary>
    /// Shows the main menu and hides the level, vehicle-selection, pause, level-clear and game-over
    /// panels. shopMenu is left as it is.
    /// </summary>
    public void Starter()
    {
        mainMenu.SetActive(true);
        levelsMenu.SetActive(false);
        vehiclSelectionMenu.SetActive(false);
        gamePausedMenu.SetActive(false);
        levelClearMenu.SetActive(false);
        gameOverMenu.SetActive(false);       
    }
    public void OnFireRate()
    {
        // Vehicle 0 is always let through; vehicles 1 and 2 only once buy1 or buy2 is 1. Any other
        // value, such as 3, fails here and the click does nothing.
        if ((currentPlayer == 1 && PlayerPrefs.GetInt("buy1", 0) == 1) || (currentPlayer == 2 && PlayerPrefs.GetInt("buy2", 0) == 1) || currentPlayer == 0)
        {
            // Example: price 500, balance 800, vehicle 0 at fireRate[0]. The stat becomes
            // fireRate[1], the balance drops to 300 and the price rises to 1500.
            if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("FireRateCoins"))
            {

                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);

                // The chain tests the selected vehicle together with its current tier. A vehicle
                // already at its last tier, or a stored value equal to no tier, matches no branch
                // and the stat stays as it is.
                if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[0])
                {
                    PlayerPrefs.SetFloat("FireRate" + currentPlayer, fireRate[1]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[1])
                {
                    PlayerPrefs.SetFloat("FireRate" + currentPlayer, fireRate[2]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[3])
                {
                    PlayerPrefs.SetFloat("FireRate" + currentPlayer, fireRate[4]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[4])
                {
                    PlayerPrefs.SetFloat("FireRate" + currentPlayer, fireRate[5]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[6])
                {
                    PlayerPrefs.SetFloat("FireRate" + currentPlayer, fireRate[7]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[7])
                {
                    PlayerPrefs.SetFloat("FireRate" + currentPlayer, fireRate[8]);
                }
                // The charge and the price rise sit after the chain, so they run whenever the
                // balance check passes. The price grows by 1000 per purchase, 500 then 1500 then
                // 2500, for all vehicles together.
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("FireRateCoins"));
                PlayerPrefs.SetInt("FireRateCoins", PlayerPrefs.GetInt("FireRateCoins") + 1000);
            }
        }
    }

    public void OnMissileNum()
    {
        // Same gate, charge and three-tier step as OnFireRate, applied to the MissileNum keys and
        // the missileNo array with integer equality.
        if ((currentPlayer == 1 && PlayerPrefs.GetInt("buy1", 0) == 1) || (currentPlayer == 2 && PlayerPrefs.GetInt("buy2", 0) == 1) || currentPlayer == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("MissileNumCoins"))
            {

                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
                print("MissileNo");
                if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[0])
                {
                    PlayerPrefs.SetInt("MissileNum" + currentPlayer, missileNo[1]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[1])
                {
                    PlayerPrefs.SetInt("MissileNum" + currentPlayer, missileNo[2]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[3])
                {
                    PlayerPrefs.SetInt("MissileNum" + currentPlayer, missileNo[4]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[4])
                {
                    PlayerPrefs.SetInt("MissileNum" + currentPlayer, missileNo[5]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[6])
                {
                    PlayerPrefs.SetInt("MissileNum" + currentPlayer, missileNo[7]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[7])
                {
                    PlayerPrefs.SetInt("MissileNum" + currentPlayer, missileNo[8]);
                }

                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("MissileNumCoins"));
                PlayerPrefs.SetInt("MissileNumCoins", PlayerPrefs.GetInt("MissileNumCoins") + 1000);
            }
        }
    }

    public void OnBulletDamage()
    {
        // Same gate, charge and three-tier step as OnFireRate, applied to the BulletDamage keys
        // and the bulletDamage array.
        if ((currentPlayer == 1 && PlayerPrefs.GetInt("buy1", 0) == 1) || (currentPlayer == 2 && PlayerPrefs.GetInt("buy2", 0) == 1) || currentPlayer == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("BulletDamageCoins"))
            {

                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
                print("bullet");
                if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[0])
                {
                    PlayerPrefs.SetInt("BulletDamage" + currentPlayer, bulletDamage[1]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[1])
                {
                    PlayerPrefs.SetInt("BulletDamage" + currentPlayer, bulletDamage[2]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[3])
                {
                    PlayerPrefs.SetInt("BulletDamage" + currentPlayer, bulletDamage[4]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[4])
                {
                    PlayerPrefs.SetInt("BulletDamage" + currentPlayer, bulletDamage[5]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[6])
                {
                    PlayerPrefs.SetInt("BulletDamage" + currentPlayer, bulletDamage[7]);
                }
                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[7])
                {
                    PlayerPrefs.SetInt("BulletDamage" + currentPlayer, bulletDamage[8]);
                }

                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("BulletDamageCoins"));
                PlayerPrefs.SetInt("BulletDamageCoins", PlayerPrefs.GetInt("BulletDamageCoins") + 1000);
            }
        }
    }

    public void OnMissileDamage()
    {
        // Same gate, charge and three-tier step as OnFireRate, applied to the MissileDamage keys
        // and the missileDamage array.
        if ((currentPlayer == 1 && PlayerPrefs.GetInt("buy1", 0) == 1) || (currentPlayer == 2 && PlayerPrefs.GetInt("buy2", 0) == 1) || currentPlayer == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("MissileDamageCoins"))
            {

                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
                print("missile");
                if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[0])
                {
                    PlayerPrefs.SetInt("MissileDamage" + currentPlayer, missileDamage[1]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[1])
                {
                    PlayerPrefs.SetInt("MissileDamage" + currentPlayer, missileDamage[2]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[3])
                {
                    PlayerPrefs.SetInt("MissileDamage" + currentPlayer, missileDamage[4]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[4])
                {
                    PlayerPrefs.SetInt("MissileDamage" + currentPlayer, missileDamage[5]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[6])
                {
                    PlayerPrefs.SetInt("MissileDamage" + currentPlayer, missileDamage[7]);
                }
                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[7])
                {
                    PlayerPrefs.SetInt("MissileDamage" + currentPlayer, missileDamage[8]);
                }

                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("MissileDamageCoins"));
                PlayerPrefs.SetInt("MissileDamageCoins", PlayerPrefs.GetInt("MissileDamageCoins") + 1000);
            }
        }
    }

    public void OnHealth()
    {
        // Same gate, charge and three-tier step as OnFireRate, applied to the PlayerHealth keys
        // and the playerHealth array.
        if ((currentPlayer == 1 && PlayerPrefs.GetInt("buy1", 0) == 1) || (currentPlayer == 2 && PlayerPrefs.GetInt("buy2", 0) == 1) || currentPlayer == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("PlayerHealthCoins"))
            {

                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
                print("health");
                if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[0])
                {
                    PlayerPrefs.SetInt("PlayerHealth" + currentPlayer, playerHealth[1]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[1])
                {
                    PlayerPrefs.SetInt("PlayerHealth" + currentPlayer, playerHealth[2]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[3])
                {
                    PlayerPrefs.SetInt("PlayerHealth" + currentPlayer, playerHealth[4]);
                }

                else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[4])
                {
                    PlayerPrefs.SetInt("PlayerHealth" + currentPlayer, playerHealth[5]);
                }
                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[6])
                {
                    PlayerPrefs.SetInt("PlayerHealth" + currentPlayer, playerHealth[7]);
                }
                else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[7])
                {
                    PlayerPrefs.SetInt("PlayerHealth" + currentPlayer, playerHealth[8]);
                }
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("PlayerHealthCoins"));
                PlayerPrefs.SetInt("PlayerHealthCoins", PlayerPrefs.GetInt("PlayerHealthCoins") + 1000);
            }
        }
    }

    void Update()
    {

        Debug.Log(" - -- - "+PlayerPrefs.GetInt("PlayerHealth" + currentPlayer));
       
        // Everything here is reread from PlayerPrefs each frame. Changes made by a handler,
        // purchase or reward therefore appear on the next frame without any refresh call.
        totalCoins.text = " " + PlayerPrefs.GetInt("TotalCoins");

        sheildText.text = PlayerPrefs.GetInt("Sheilds").ToString();

        // The fill is 1 minus the stored rate, so a stored 0.25 gives a bar of 0.75 and lower
        // stored rates show as fuller bars. A stored value above 1 gives a negative fill, which
        // Image clamps to 0.
        fireRateImg.fillAmount = 1f - PlayerPrefs.GetFloat("FireRate" + currentPlayer);

        // Every vehicle divides by missileNo[8], the last tier of vehicle 2's group. With
        // missileNo[8] = 10, a stored 4 fills 0.4. The float cast prevents integer division, which
        // would give 0.
        missileNoImg.fillAmount = (float)PlayerPrefs.GetInt("MissileNum" + currentPlayer) / missileNo[8];

        bulletDamageImg.fillAmount = (float)PlayerPrefs.GetInt("BulletDamage" + currentPlayer) / bulletDamage[8];

        missileDamageImg.fillAmount = (float)PlayerPrefs.GetInt("MissileDamage" + currentPlayer) / missileDamage[8];

        // Health fill is 1 minus stored health divided by playerHealth[0], vehicle 0's first tier.
        // With playerHealth[0] = 200, a stored 150 gives 0.25 and a stored 200 gives 0.
        playerHealthImg.fillAmount = 1f - (float)PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) / playerHealth[0];

        frTxt.text = PlayerPrefs.GetInt("FireRateCoins", 0).ToString();

        mnTxt.text = PlayerPrefs.GetInt("MissileNumCoins", 0).ToString();

        bdTxt.text = PlayerPrefs.GetInt("BulletDamageCoins", 0).ToString();

        mdTxt.text = PlayerPrefs.GetInt("MissileDamageCoins", 0).ToString();

        phTxt.text = PlayerPrefs.GetInt("PlayerHealthCoins", 0).ToString();

        // This is refreshed after the bars above are drawn. On the frame VehicleNo changes, the
        // bars still use the previous vehicle's keys.
        currentPlayer = PlayerPrefs.GetInt("VehicleNo");

        // A button is disabled when the selected vehicle's stat sits at the last tier of its group
        // (index 2, 5 or 8), or when vehicle 1 or 2 is not bought. Because && binds tighter than
        // ||, each branch reads (vehicle matches and maxed) or (vehicle matches and not bought). A
        // VehicleNo outside 0 to 2 matches no branch and enables the button.
        if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[2])
        {
            fireBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[5] || PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("buy1") == 0)
        {

            fireBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetFloat("FireRate" + currentPlayer) == fireRate[8] || PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("buy2") == 0)
        {

            fireBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            fireBtn.GetComponent<Button>().interactable = true;
        }

        // Same rule as the fire-rate button, applied to the missile-count button.
        if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[2])
        {
            missileBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[5] || PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("buy1") == 0)
        {

            missileBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("MissileNum" + currentPlayer) == missileNo[8] || PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("buy2") == 0)
        {

            missileBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            missileBtn.GetComponent<Button>().interactable = true;
        }

        // Same rule as the fire-rate button, applied to the bullet-damage button.
        if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[2])
        {
            bulletBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[5] || PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("buy1") == 0)
        {
            bulletBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("BulletDamage" + currentPlayer) == bulletDamage[8] || PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("buy2") == 0)
        {
            bulletBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            bulletBtn.GetComponent<Button>().interactable = true;
        }

        // Same rule as the fire-rate button, applied to the missile-damage button.
        if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[2])
        {
            missileDmgBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[5] || PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("buy1") == 0)
        {

            missileDmgBtn.GetComponent<Button>().interactable = false;
        }
        else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("MissileDamage" + currentPlayer) == missileDamage[8] || PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("buy2") == 0)
        {

            missileDmgBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            missileDmgBtn.GetComponent<Button>().interactable = true;
        }

        // Same rule as the fire-rate button, applied to the health button.
        if (PlayerPrefs.GetInt("VehicleNo") == 0 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[2])
        {
            healthBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[5] || PlayerPrefs.GetInt("VehicleNo") == 1 && PlayerPrefs.GetInt("buy1") == 0)
        {

            healthBtn.GetComponent<Button>().interactable = false;
        }

        else if (PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("PlayerHealth" + currentPlayer) == playerHealth[8] || PlayerPrefs.GetInt("VehicleNo") == 2 && PlayerPrefs.GetInt("buy2") == 0)
        {

            healthBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            healthBtn.GetComponent<Button>().interactable = true;
        }
    }


    #region Main Menu
    public void OnMainMenuPlayNextClicked()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Selection resets to vehicle 0 each time the vehicle menu opens. The handler then enables
        // the VehicleCamera component on the main camera and calls ShowAd(0).
        PlayerPrefs.SetInt("VehicleNo", 0);
        mainMenu.SetActive(false);
        vehiclSelectionMenu.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<VehicleCamera>().enabled =true;
        ConsoliAds.Instance.ShowAd(0);
    }

    public void OnRemoveAdsClick()
    {

        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // The result arrives later through ProductPurchasedCallback, which stores noads.
        IAPManager.Instance.PurchaseProduct("NoAds");
    }

    public void OnRestoreClick()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Each restored product arrives through ProductRestoredCallback.
        IAPManager.Instance.Restored();
    }

    public void OnShopClicked()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Swaps the vehicle-selection panel for the shop panel. OnBackShop reverses the swap.
        vehiclSelectionMenu.SetActive(false);
        shopMenu.SetActive(true);
        ConsoliAds.Instance.ShowAd(0);
    }

    public void OnBackShop()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        vehiclSelectionMenu.SetActive(true);
        shopMenu.SetActive(false);
        ConsoliAds.Instance.ShowAd(0);
    }

    public void OnSheild()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        coinShop.SetActive(false);
        sheildShop.SetActive(true);
    }

    public void OnCoins()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        coinShop.SetActive(true);
        sheildShop.SetActive(false);
    }

    public void OnMainMenuMoreGamesClicked()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Opens whatever URL MoreFunURL returns.
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public void OnMainMenuEarnCashClicked()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Runs only when IsAdAvailable(1) is true. Removing both reward handlers before adding
        // RewardCoins leaves exactly one attached, so a finished ad grants coins and not shields,
        // and repeated clicks do not stack handlers. Removing a handler that was never added does
        // nothing on a C# event.
        if (ConsoliAds.Instance.IsAdAvailable(1))
        {
            ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardShields;
            ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardCoins;
            ConsoliAds.onRewardedVideoAdCompletedEvent += RewardCoins;
            ConsoliAds.Instance.ShowAd(1);
        }
    }

    public void RewardCoins()
    {
        Debug.Log("2000");
        // Detaches itself first, so one completed ad credits once. It then adds 50 coins to
        // TotalCoins.
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardCoins;
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 50);
    }

    public void RewardShields()
    {
        // Uses the same self-detaching pattern as RewardCoins, then adds one shield.
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardShields;
        PlayerPrefs.SetInt("Sheilds", PlayerPrefs.GetInt("Sheilds") + 1);
        Debug.Log("Add rewarded value to your cash!!!");
    }

    public void OnShopEarnShieldClicked()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Mirrors OnMainMenuEarnCashClicked, leaving RewardShields as the only reward handler
        // before the ad is shown.
        if (ConsoliAds.Instance.IsAdAvailable(1))
        {
            ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardCoins;
            ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardShields;
            ConsoliAds.onRewardedVideoAdCompletedEvent += RewardShields;
            ConsoliAds.Instance.ShowAd(1);
        }
    }

    public void OnMainMenuRateUsClicked()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Shows the same rate prompt that CheckRate can open at startup, but without checking
        // isRated.
        RateUs.SharedInstance.ShowRateUs();
    }

    public void OnMainMenuLikeUsClicked()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Opens a fixed external page.
        Application.OpenURL("https://www.facebook.com/samplegamestudio/");
    }
    #endregion Main Menu

    #region Levels Menu

    public void OnLevelsMenuNextClicked()
    {
        // Only logs; no level is loaded here.
        Debug.Log("OnLevelsMenuNextClicked: load selected level with loading screen (if required).");
    }

    public void OnLevelsMenuBackClicked()
    {
        // Returns from the levels panel to vehicle selection.
        vehiclSelectionMenu.SetActive(true);
        levelsMenu.SetActive(false);
    }

    #endregion Levels Menu

    #region Vehicle Selection menu

    public void OnVehicleSelectionNextClicked()
    {
        Debug.Log("OnVehicleSelectionNextClicked: check if selected vehicle is unlocked.");
        bool isVehicleUnlocked = true;
        if (isVehicleUnlocked)
        {
            // Hides the panel, loads the GamePlay scene by name and calls Loader.Show. This object
            // survives the load through DontDestroyOnLoad.
            vehiclSelectionMenu.SetActive(false);
            Application.LoadLevel("GamePlay");
            Loader.Show();
        }
    }

    public void OnVehicleSelectionBackClicked()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Writes 3, which is outside the 0 to 2 vehicle range. Update then enables all five
        // upgrade buttons, while the upgrade handlers' gate rejects player 3, so those clicks do
        // nothing until a vehicle is chosen again.
        PlayerPrefs.SetInt("VehicleNo", 3);
        mainMenu.SetActive(true);
        vehiclSelectionMenu.SetActive(false);
        ConsoliAds.Instance.ShowAd(0);
    }

    #endregion Vehicle Selection menu

    #region Game UI

    public void OnLevelRestartClicked()
    {
        // Hides the three in-game panels; the restart itself is only logged.
        gamePausedMenu.SetActive(false);
        levelClearMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        Debug.Log("OnLevelRestartClicked: restart level with loading screen (if required).");
    }

    public void OnMainMenuClicked()
    {

        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(btnPress);
        // Returns to the main menu panel without loading a scene, then calls ShowAd(0).
        gamePausedMenu.SetActive(false);
        levelClearMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        mainMenu.SetActive(true);

        ConsoliAds.Instance.ShowAd(0);

        //go back to main menu
        Debug.Log("OnMainMenuClicked: load menu scene with loading screen (if required).");
    }


    //paused menu
    public void OnPauseMenuResumeClicked()
    {
        // Hides the pause panel; nothing else is resumed here.
        gamePausedMenu.SetActive(false);
        Debug.Log("OnPauseMenuResumeClicked: resume level with loading screen (if required).");
    }

    //level clear menu
    public void OnLevelClearPlayNextClicked()
    {
        // Hides the level-clear panel; loading the next level is only logged.
        levelClearMenu.SetActive(false);
        Debug.Log("Show Loading Screen (if required) and load next level.");
    }

    #endregion Game UI

    /// <summary>
    /// Runs from the component's context menu in the editor. It creates numberOfLevels copies of
    /// levelPrefab under levelsParent, named 1 to n, and resets each local scale and position.
    /// Running it twice adds a second set, since nothing removes the old copies.
    /// </summary>
    [ContextMenu("Init Levels")]
    void InitLevels()
    {
        GameObject tempLevel;
        for (int i = 0; i < numberOfLevels; i++)
        {
            tempLevel = Instantiate(levelPrefab, levelsParent);
            tempLevel.name = (i + 1).ToString();
            tempLevel.transform.localScale = Vector3.one;
            tempLevel.transform.localPosition = Vector3.zero;
        }
    }
    public void OnShopForCoins(int amount)
    {
        // Maps a button index to a product ID: 0, 1 and 2 to the pack, bag and chest of coins. Any
        // other index does nothing. Coins are credited later in ProductPurchasedCallback, not
        // here.
        if (amount == 0)
        {
            IAPManager.Instance.PurchaseProduct("Pack_of_Coins");
        }
        else if (amount == 1)
        {
            IAPManager.Instance.PurchaseProduct("Bag_of_Coins");

        }
        else if (amount == 2)
        {
            IAPManager.Instance.PurchaseProduct("Chest_of_Coins");
        }
    }

    public void OnShopForSheilds(int amount)
    {
        // Same mapping for shield products: indices 0 to 2 pick the pack, bag and chest, and
        // shields are credited in ProductPurchasedCallback.
        if (amount == 0)
        {
            IAPManager.Instance.PurchaseProduct("Pack_of_Shields");
        }
        else if (amount == 1)
        {
            IAPManager.Instance.PurchaseProduct("Bag_of_Shields");

        }
        else if (amount == 2)
        {
            IAPManager.Instance.PurchaseProduct("Chest_of_Shields");
        }
    }

    public void ProductPurchasedCallback(IAPPackage product, bool status, string errorcode)
    {
        Debug.Log("Product : " + product.name + " Status = " + status);
        // Acts only when status is true; errorcode is not read. product.name is matched
        // case-sensitively with Equals, so a name that differs in any character grants nothing.
        if (status)
        {

            if (product.name.Equals("Robo2"))
            {
                // Robo2 unlocks vehicle 1 by setting buy1 and writing its stats at index 5, the
                // last tier of its group. Update therefore keeps that vehicle's upgrade buttons
                // disabled afterwards.
                PlayerPrefs.SetInt("buy1", 1);
                PlayerPrefs.SetFloat("FireRate" + 1, fireRate[5]);
                PlayerPrefs.SetInt("MissileNum" + 1, missileNo[5]);
                PlayerPrefs.SetInt("BulletDamage" + 1, bulletDamage[5]);
                PlayerPrefs.SetInt("MissileDamage" + 1, missileDamage[5]);
                PlayerPrefs.SetInt("PlayerHealth" + 1, playerHealth[5]);
            }
            else if (product.name.Equals("Robo3"))
            {
                // Robo3 does the same for vehicle 2, with buy2 and the top tier at index 8.
                PlayerPrefs.SetInt("buy2", 1);
                PlayerPrefs.SetFloat("FireRate" + 2, fireRate[8]);
                PlayerPrefs.SetInt("MissileNum" + 2, missileNo[8]);
                PlayerPrefs.SetInt("BulletDamage" + 2, bulletDamage[8]);
                PlayerPrefs.SetInt("MissileDamage" + 2, missileDamage[8]);
                PlayerPrefs.SetInt("PlayerHealth" + 2, playerHealth[8]);
            }
            else if (product.name.Equals("NoAds"))
            {
                Debug.Log("noads");

                // Stores noads as 1 so Awake applies it on later launches, and calls hideAllAds so
                // it applies now.
                PlayerPrefs.SetInt("noads", 1);
                ConsoliAds.Instance.hideAllAds();
            }
            else if (product.name.Equals("Pack_of_Coins"))
            {
                Debug.Log("Pack of Coins adding....");
                // Coin packs add 4000, 10000 or 18000. The shield packs below add 10, 25 or 50.
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 4000);
            }
            else if (product.name.Equals("Bag_of_Coins"))
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 10000);
            }
            else if (product.name.Equals("Chest_of_Coins"))
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 18000);
            }
            else if (product.name.Equals("Pack_of_Shields"))
            {
                PlayerPrefs.SetInt("Sheilds", PlayerPrefs.GetInt("Sheilds") + 10);
            }
            else if (product.name.Equals("Bag_of_Shields"))
            {
                PlayerPrefs.SetInt("Sheilds", PlayerPrefs.GetInt("Sheilds") + 25);
            }
            else if (product.name.Equals("Chest_of_Shields"))
            {
                PlayerPrefs.SetInt("Sheilds", PlayerPrefs.GetInt("Sheilds") + 50);
            }

        }

    }

    public void ProductRestoredCallback(IAPPackage product)
    {

        // Handles only Robo2, Robo3 and NoAds, writing the same keys as ProductPurchasedCallback.
        // Any other name, such as a coin or shield pack, is ignored, so those are not granted
        // again on restore.
        if (product.name.Equals("Robo2"))
        {
            PlayerPrefs.SetInt("buy1", 1);
            PlayerPrefs.SetFloat("FireRate" + 1, fireRate[5]);
            PlayerPrefs.SetInt("MissileNum" + 1, missileNo[5]);
            PlayerPrefs.SetInt("BulletDamage" + 1, bulletDamage[5]);
            PlayerPrefs.SetInt("MissileDamage" + 1, missileDamage[5]);
            PlayerPrefs.SetInt("PlayerHealth" + 1, playerHealth[5]);
        }
        else if (product.name.Equals("Robo3"))
        {
            PlayerPrefs.SetInt("buy2", 1);
            PlayerPrefs.SetFloat("FireRate" + 2, fireRate[8]);
            PlayerPrefs.SetInt("MissileNum" + 2, missileNo[8]);
            PlayerPrefs.SetInt("BulletDamage" + 2, bulletDamage[8]);
            PlayerPrefs.SetInt("MissileDamage" + 2, missileDamage[8]);
            PlayerPrefs.SetInt("PlayerHealth" + 2, playerHealth[8]);
        }
        else if (product.name.Equals("NoAds"))
        {
            PlayerPrefs.SetInt("noads", 1);
            ConsoliAds.Instance.hideAllAds();

        }
    }






    public void LoadScene()
    {
        // Runs the coroutine on this object. Because the object survives scene loads through
        // DontDestroyOnLoad, unloading the current scene does not stop the coroutine before
        // Loader.Hide runs.
        StartCoroutine(LoadUI());
    }

    IEnumerator LoadUI()
    {

        Loader.Show();
        // Yielding the AsyncOperation resumes the coroutine only after UI_Scene has finished
        // loading, so Loader.Hide runs after the load completes.
        yield return SceneManager.LoadSceneAsync("UI_Scene");
        Loader.Hide();
    }


}
