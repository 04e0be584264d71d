/// <summary>
/// One store product as IAPManager lists it.
/// </summary>
public class IAPPackage {

	public string name;
	public string productID;
	public bool isConsumable;
}
