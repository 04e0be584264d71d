using System.Linq;
using Sdkbox;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void CatalogueListsTheStoreProducts ()
	{
		IAPManager store = IAPManager.Instance;
		Assert.Equal (9, store.GetAllProducts ().Count);
		IAPPackage noAds = store.GetPackage ("NoAds");
		Assert.Equal ("com.example.robots.noads", noAds.productID);
		Assert.False (noAds.isConsumable);
		Assert.True (store.GetPackage ("Bag_of_Coins").isConsumable);
		Assert.Null (store.GetPackage ("Robo9"));

		IAPPackage reported = null;
		bool? status = null;
		store.OnProductPurchased += (package, ok, error) => { reported = package; status = ok; };
		store.PurchaseProduct ("Robo2");
		Assert.Equal ("Robo2", reported.name);
		Assert.False (status);
	}
}
