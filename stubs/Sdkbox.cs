// Stand-in for the Sdkbox IAP plug-in (the app store). No store is reached and nothing is paid: a
// purchase fails and a restore finds nothing. Only a test's own call to SetPaid lets purchases
// succeed; then non-consumables are remembered and a restore reports them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Sdkbox
{
	public class Product
	{
		public string name;
	}

	public class IAPCallbacks
	{
		public UnityEvent<Product[]> onProductRequestSuccess = new UnityEvent<Product[]> ();
		public UnityEvent<Product> onSuccess = new UnityEvent<Product> ();
		public UnityEvent<Product, string> onFailure = new UnityEvent<Product, string> ();
		public UnityEvent<Product> onRestored = new UnityEvent<Product> ();
	}

	public class IAP : MonoBehaviour
	{
		static bool paid;
		static readonly List<string> owned = new List<string> ();

		public IAPCallbacks callbacks = new IAPCallbacks ();
		public List<ProductDescription> androidProducts = new List<ProductDescription> ();

		/// <summary>For tests only: lets purchases succeed, or, with false, forgets every purchase.</summary>
		public static void SetPaid (bool value)
		{
			paid = value;
			if (!value)
				owned.Clear ();
		}

		void Start ()
		{
			var products = new List<Product> ();
			foreach (ProductDescription p in androidProducts)
				products.Add (new Product { name = p.name });
			callbacks.onProductRequestSuccess.Invoke (products.ToArray ());
		}

		public void purchase (string name)
		{
			var product = new Product { name = name };
			if (!paid) {
				callbacks.onFailure.Invoke (product, "Payment declined");
				return;
			}
			if (androidProducts.Exists (p => p.name == name && !p.consumable) && !owned.Contains (name))
				owned.Add (name);
			callbacks.onSuccess.Invoke (product);
		}

		public void restore ()
		{
			foreach (string name in owned.ToArray ())
				callbacks.onRestored.Invoke (new Product { name = name });
		}
	}
}
