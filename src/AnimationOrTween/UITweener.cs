using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween will play in.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What action to take when the tween isn't playing.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What to do when the tween is finished playing.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Event that triggers the tween.
	/// </summary>

	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}

namespace GoogleMobileAds.Api
{
    // The position of an ad on the screen.
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
    }

    // The gender of the user for targeting.
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}

namespace GoogleMobileAds.Common
{
    using UnityEngine;

    /// <summary>
    /// This delegate mirrors the native callback interface.  It is a interface that allows a
    /// transition of IAdListener.
    /// </summary>
    internal interface IAdListener
    {
        // Callback when an ad is finished loading.
        void FireAdLoaded();

        // Callback when an ad request failed.
        void FireAdFailedToLoad(string message);

        // Callback when an ad opens an overlay.
        void FireAdOpened();

        // Callback when an ad is about to close.
        void FireAdClosing();

        // Callback when an ad is closed.
        void FireAdClosed();

        // Callback when an ad causes the user to leave the application.
        void FireAdLeftApplication();
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    /// <summary>
    /// This interface represents the low-level BannerAd interface.  This is the proxy
    /// that talks to the native code loaded onto the device by the App.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Create a ad banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads a new ad.
        void LoadAd(AdRequest request);

        // Shows a banner that has been loaded.
        void ShowBannerView();

        // Hides the currently visible banner.
        void HideBannerView();

        // Destroys the current banner.
        void DestroyBannerView();
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    /// <summary>
    /// This interface represents the low-level interface to an InterstitialAd.
    /// This interface ought to be implemented exactly once per platform.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Instructs the client to create an interstitial ad with the specified
        // ad unit id.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitial ad.
        void LoadAd(AdRequest request);

        // Returns whether or not an interstitial has been loaded.
        bool IsLoaded();

        // Shows a loaded interstitial.
        void ShowInterstitial();

        // Forcefully cleans up the native part of the plugin.
        void DestroyInterstitial();

        // Stores the in-app purchase related params.
        void SetInAppPurchaseParams(IInAppPurchaseListener listener,
                                  string androidPublicKey);
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    /// <summary>
    /// This delegate mirrors the native callback interface.  It is a interface that allows a
    /// transition of IAdListener.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        // Callback for when the user has finished the in-app purchase process
        // (i.e. the user is prompted to open in the app store).
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        // Callback for determining whether or not a purchase that has already completed
        // should be considered valid or not.
        bool FireIsValidPurchase(string sku);
    }
}

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;
    using UnityEngine;

    /// <summary>
    /// This delegate is invoked for certain in-app purchase products.  It is the developer's responsibility to implement
    /// this interface.  This delegate allows the developer to determine whether a purchase is valid (i.e.
    /// product is correctly subscribed via App Store), and to finish the final phases of the purchase.
    /// Must be implemented in a thread safe manner.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        // Called when an InAppPurchase was returned from the Google Mobile Ads Server.
        // It is the developer's responsibility to unmarshal the receiptData from Google
        // and verify whether a user has successfully purchased.  The handler is also responsible
        // for releasing the final purchase from queue, and start the purchase action.
        // These last two tasks are done by calling InAppPurchaseResult.FinishPurchase().
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        // Called when an InAppPurchase is completed and needs to determine whether the item
        // is a previous purchase and if it is still valid.
        // If the user cancels a non-consumable for any reason, this method will get called
        // until the transaction is finished.
        bool IsValidPurchase(string sku);

        // This value is Android specific.  Please define with the value from the developer console in
        // order to securely validate a purchase.  For more information see:
        // http://developer.android.com/guide/market/billing/billing_integrate.html
        string AndroidPublicKey
        {
            get;
        }
    }
}

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;
    using UnityEngine;
    /// <summary>
    /// The InAppPurchaseResult class encapsulates data describing the purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        // Call this method in order to finish the purchase.  Only call this method once
        // you have validated the product with your server.
        void FinishPurchase();

        // Product Id of the purchase.
        string ProductId
        {
            get;
        }
    }
}

namespace SimpleJson
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.CodeDom.Compiler;

    [GeneratedCodeAttribute("simple-json", "1.0.0")]
    public interface IJsonSerializerStrategy
    {
        [SuppressMessageAttribute("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Need to support .NET 2")]
        bool TrySerializeNonPrimitiveObject(object input, out object output);

        object DeserializeObject(object value, Type type);
    }
}
