/*
 * Holds static strings for a service id, an app secret and a product name, with one set for a
 * general product and one each for small, medium and large. Being static, they are readable
 * without an instance. The per-frame Update body is empty.
 */
using UnityEngine;

public class FortumoAndroidScript : MonoBehaviour {

	/// <summary>
	/// Each set consists of three parallel static fields that every instance shares, and any code
	/// can reassign them at runtime.
	/// </summary>
	public static string serviceId = "YOUR_FORTUMO_SERVICE_ID";
	public static string appSecret = "YOUR_FORTUMO_APP_SECRET";
	public static string productName = "YOUR_FORTUMO_PRODUCT_NAME";
	
	public static string serviceIdSmall = "YOUR_FORTUMO_SERVICE_ID_SMALL";
	public static string appSecretSmall = "YOUR_FORTUMO_APP_SECRET_SMALL";
	public static string productNameSmall = "YOUR_FORTUMO_PRODUCT_NAME_SMALL";
	
	public static string serviceIdMedium = "YOUR_FORTUMO_SERVICE_ID_MEDIUM";
	public static string appSecretMedium = "YOUR_FORTUMO_APP_SECRET_MEDIUM";
	public static string productNameMedium = "YOUR_FORTUMO_PRODUCT_NAME_MEDIUM";
	
	public static string serviceIdLarge = "YOUR_FORTUMO_SERVICE_ID_LARGE";
	public static string appSecretLarge = "YOUR_FORTUMO_APP_SECRET_LARGE";
	public static string productNameLarge = "YOUR_FORTUMO_PRODUCT_NAME_LARGE";
	
	// Update is called once per frame
	void Update () {

	}


}
