using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game sells nothing: no purchase is valid and none is finished.
/// </summary>
public class AdsHandler : IInAppPurchaseHandler
{
	public string AndroidPublicKey {
		get { return string.Empty; }
	}

	public bool IsValidPurchase (string sku)
	{
		return false;
	}

	public void OnInAppPurchaseFinished (IInAppPurchaseResult result)
	{
		Debug.Log ("In-app purchase not finished: " + result.ProductId);
	}
}
