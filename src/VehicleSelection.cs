/*
 * Drives a vehicle picker. It collects the children of the object tagged VehiclesRepo, shows only
 * the child at the selected index, and stores that index in PlayerPrefs under VehicleNo. Next and
 * previous wrap the index around the list. Each frame, Update reads VehicleNo to set the price
 * texts and to switch between the buy and next buttons using the buy1 and buy2 flags. Index 0
 * needs no purchase. The popup either spends TotalCoins or starts an in-app purchase through
 * IAPManager.
 */
using UnityEngine;
using UnityEngine.UI;



public class VehicleSelection : MonoBehaviour {

    [SerializeField]
    private GameObject unlockButton;
    public  Text bcTxt, bmTxt;
    
    public UIManager ui;

    GameObject[] vehicles;
    public GameObject buyPopUp;
    public GameObject nextBtn,buyBtn;
    /// <summary>
    /// Index into vehicles, mirrored in the PlayerPrefs key VehicleNo.
    /// </summary>
    int selectedVehicle;
	int buyCoins, buyCash;
	// Use this for initialization
	void Awake () {
		// Runs in Awake so the array exists before OnEnable and Start read vehicles[0].
		InitVehicleReferences ();
	}

	void Start()
	{
		// The selection always restarts at index 0 here and saves it as "VehicleNo".
		selectedVehicle = 0;
		PlayerPrefs.SetInt ("VehicleNo", selectedVehicle);
		 ShowSelectedVehicle ();

	}

	void OnEnable()
	{
		// Restores the saved index; GetInt returns 0 when the key is absent.
		selectedVehicle = PlayerPrefs.GetInt ("VehicleNo");
		ShowSelectedVehicle ();
		if (vehicles [0] != null) {
			// The parent is the repo object, so every vehicle preview shows only while this
			// component is enabled.
			vehicles [0].transform.parent.gameObject.SetActive (true);
		}
	}

	void OnDisable()
	{
		ShowSelectedVehicle();
		if (vehicles [0] != null) {
			vehicles [0].transform.parent.gameObject.SetActive (false);
		}
	}

	public void OnNextVehicleClicked (){

		selectedVehicle++;
		// Wraps past the last vehicle back to 0; with 3 vehicles, index 2 becomes 0.
		if (selectedVehicle >= vehicles.Length)
			selectedVehicle = 0;

		PlayerPrefs.SetInt ("VehicleNo", selectedVehicle);
	
		ShowSelectedVehicle ();
		Debug.Log ("OnNextVehicleClicked: check if vehicle is locked/unlocked and show/hide unockButton.");
	}

	public void OnPreviousVehicleClicked(){

		selectedVehicle--;
		// Wraps below 0 to the last index; with 3 vehicles, 0 becomes 2.
		if (selectedVehicle < 0)
			selectedVehicle = vehicles.Length - 1;
		
		PlayerPrefs.SetInt ("VehicleNo", selectedVehicle);

		print(PlayerPrefs.GetInt("VehicleNo"));

		ShowSelectedVehicle ();
		Debug.Log ("OnPreviousVehicleClicked: check if vehicle is locked/unlocked and show/hide unockButton.");

	}


	public void OnVehicleUnlockClicked(){

		buyPopUp.SetActive (true);
	}

	void InitVehicleReferences () {
		GameObject obj = GameObject.FindGameObjectWithTag ("VehiclesRepo");

		if (obj != null) {
			Transform t = obj.transform;
			vehicles = new GameObject[t.childCount];
			for (int i = 0; i < vehicles.Length; i++) {
				vehicles [i] = t.GetChild (i).gameObject;
			}
		}
	}
	public void OnCross()
	{
		buyPopUp.SetActive (false);
	}
	public void OnCoins()
	{
		// With 12000 coins and VehicleNo 1, buy1 becomes 1, 7000 coins remain and the popup
		// closes.
		if (PlayerPrefs.GetInt ("TotalCoins") >= 5000 && PlayerPrefs.GetInt ("VehicleNo") == 1) {
			PlayerPrefs.SetInt ("buy1", 1);
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 5000);
			buyPopUp.SetActive (false);

		}
		if (PlayerPrefs.GetInt ("TotalCoins") >= 10000 && PlayerPrefs.GetInt ("VehicleNo") == 2) {
			PlayerPrefs.SetInt ("buy2", 1);
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 10000);
			buyPopUp.SetActive (false);

		}

	}
    
	public void OnMoney()
	{
		// Picks the product by the saved index; at index 0 no purchase starts, but the popup still
		// closes.
		if(PlayerPrefs.GetInt("VehicleNo")==1)
			IAPManager.Instance.PurchaseProduct ("Robo2");
		else if(PlayerPrefs.GetInt("VehicleNo")==2)
			IAPManager.Instance.PurchaseProduct ("Robo3");
		buyPopUp.SetActive (false);

	}
    
	void Update()
	{
		// State comes only from PlayerPrefs, so flags written by OnCoins show on the next frame.
		if (PlayerPrefs.GetInt ("VehicleNo") == 1) {
			buyCoins = 10000; 
			bcTxt.text = "Unlock in " + buyCoins.ToString () + " coins";
			bmTxt.text = "Unlock in $4.99";
		}
		if (PlayerPrefs.GetInt ("VehicleNo") == 2) {
			buyCoins = 20000;  
			bcTxt.text = "Unlock in " + buyCoins.ToString () + " coins";
			bmTxt.text = "Unlock in $9.99";
		}


		if (PlayerPrefs.GetInt ("VehicleNo") == 1 && PlayerPrefs.GetInt ("buy1", 0) == 1) {

			buyBtn.SetActive (false);
			nextBtn.SetActive (true);
		} else if (PlayerPrefs.GetInt ("VehicleNo") == 1 && PlayerPrefs.GetInt ("buy1", 0) != 1) {
			buyBtn.SetActive (true);
			nextBtn.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("VehicleNo") == 2 && PlayerPrefs.GetInt ("buy2", 0) == 1) {
			buyBtn.SetActive (false);
			nextBtn.SetActive (true);
		} else if (PlayerPrefs.GetInt ("VehicleNo") == 2 && PlayerPrefs.GetInt ("buy2", 0) != 1) {
			buyBtn.SetActive (true);
			nextBtn.SetActive (false);
		}
		// Index 0 is always free: next is shown and buy is hidden.
		if(PlayerPrefs.GetInt("VehicleNo")==0){
			buyBtn.SetActive (false);
			nextBtn.SetActive (true);

		}
	}
	void ShowSelectedVehicle () {
		// Re-collects the vehicles if the first reference is gone, such as a destroyed child.
		if (vehicles[0] == null) {
			InitVehicleReferences ();
		}

		// Leaves only the child at selectedVehicle active; an out-of-range index hides them all.
		for(int i=0;i<vehicles.Length;i++){
			if (selectedVehicle == i) {
				vehicles [i].SetActive (true);
			} else {
				vehicles [i].SetActive (false);
			}
		}
	}

	void ShowSelectedVehicleWithAnimation (bool isNext) {
	}
}
