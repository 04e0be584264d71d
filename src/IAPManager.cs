using UnityEngine;
using Sdkbox;
using System.Collections.Generic;
using System;

/// <summary>
/// A simple wrapper around Sdkbox.IAP, SDKBox's in-app purchase plugin.
/// </summary>
public class IAPManager : MonoBehaviour {

	// PUBLIC ACTIONS
	public Action<IAPPackage, bool, string> OnProductPurchased;
	public Action<IAPPackage> OnProductRestored;

	// STATIC
	private static IAPManager _instance;
	private Sdkbox.IAP iap;

	// PRIVATE VARIABLES
	private List<IAPPackage> allProducts;

	// LIFECYCLE
	void Awake ()
	{
		// The first instance persists across scenes. Later copies are destroyed at once, so only
		// one holds SDK listeners.
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);

			// get the Sdkbox.IAP singleton
			iap = GetComponent<Sdkbox.IAP> ();
		} else {
			DestroyImmediate (gameObject);
		}
	}

	/// <summary>
	/// Awake has already run, so iap is assigned by now.
	/// </summary>
	void OnEnable ()
	{
		iap.callbacks.onProductRequestSuccess.AddListener(OnProductRequestSuccess);
		iap.callbacks.onSuccess.AddListener (OnProductPurchasedSuccessfully);
		iap.callbacks.onFailure.AddListener (OnProductPurchasedFailed);
		iap.callbacks.onRestored.AddListener (OnProductRestoredSuccessfully);
	}

	void OnDisable() {
		// make sure to remove all your event listeners so you don't have your events firing
		// in other scenes or causing NullReferenceExceptions
		if (iap != null)
		{
			iap.callbacks.onProductRequestSuccess.RemoveAllListeners();
			iap.callbacks.onSuccess.RemoveAllListeners();
			iap.callbacks.onFailure.RemoveAllListeners();
			iap.callbacks.onRestored.RemoveAllListeners();
		}
	}

	// GETTERS
	/// <summary>
	/// Gets This singleton instance of this class
	/// </summary>
	public static IAPManager Instance{ 
		get{ return _instance; }
	}

	public List<IAPPackage> GetAllProducts() { return allProducts; }

	/// <summary>
	/// Needs OnProductRequestSuccess to have run first, because allProducts is null until then.
	/// Returns null when no name matches.
	/// </summary>
	public IAPPackage GetPackage(string name)
	{
		for (int i = 0; i < allProducts.Count; i++)
		{
			IAPPackage package = allProducts[i];
			if (name.Equals(package.name))
			{
				return package;
			}
		}
		return null;
	}

	/// <summary>
	/// Purchase the specified product.
	/// </summary>
	public void PurchaseProduct(string name)
	{
		iap.purchase (name);
	}

	/// <summary>
	/// Restores purchases.
	/// </summary>
	public void Restored()
	{
		iap.restore ();
	}

	// CALLBACKS
	public void OnProductRequestSuccess(Product[] prods) {
		// The list is built from the Android product configuration, not from the prods argument.
		List<ProductDescription> products = iap.androidProducts;

		// Replaced on each successful request, so earlier references keep the old list.
		allProducts = new List<IAPPackage> ();

		for (int i = 0; i < products.Count; i++)
		{
			IAPPackage newPackage = new IAPPackage ();
			ProductDescription product = products [i];

			newPackage.name = product.name;
			newPackage.productID = product.id;
			newPackage.isConsumable = product.consumable;

			allProducts.Add (newPackage);
		}
	}

	public void OnProductPurchasedSuccessfully(Product prod)
	{
		// package is null for an unknown name, and listeners receive it as is.
		IAPPackage package = GetPackage (prod.name);

		if (OnProductPurchased != null) {
			// On success the error string is empty.
			OnProductPurchased (package, true, string.Empty);
		}
	}

	public void OnProductPurchasedFailed(Product prod, string error)
	{
		IAPPackage package = GetPackage (prod.name);

		if (OnProductPurchased != null) {
			OnProductPurchased (package, false, error);
		}
	}

	public void OnProductRestoredSuccessfully(Product prod)
	{
		IAPPackage package = GetPackage (prod.name);

		if (OnProductRestored != null) {
			OnProductRestored (package);
		}
	}
}
