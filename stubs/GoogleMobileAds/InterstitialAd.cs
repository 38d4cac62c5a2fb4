// Stand-in for the ad service's plug-in (InterstitialAd, AdRequest and its Builder,
// AdFailedToLoadEventArgs, AdSize). No ad network is reached: an ad loads at once, showing it
// opens and closes it, and no in-app purchase is ever made.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdSize
	{
	}

	public class AdRequest
	{
		private List<string> m_testDevices = new List<string> ();
		private List<string> m_keywords = new List<string> ();
		private Dictionary<string, string> m_extras = new Dictionary<string, string> ();
		private Gender m_gender;
		private DateTime m_birthday;
		private bool m_childDirected;

		public class Builder
		{
			private AdRequest m_request = new AdRequest ();

			public Builder AddTestDevice (string deviceId)
			{
				m_request.m_testDevices.Add (deviceId);
				return this;
			}

			public Builder AddKeyword (string keyword)
			{
				m_request.m_keywords.Add (keyword);
				return this;
			}

			public Builder SetGender (Gender gender)
			{
				m_request.m_gender = gender;
				return this;
			}

			public Builder SetBirthday (DateTime birthday)
			{
				m_request.m_birthday = birthday;
				return this;
			}

			public Builder TagForChildDirectedTreatment (bool tagForChildDirectedTreatment)
			{
				m_request.m_childDirected = tagForChildDirectedTreatment;
				return this;
			}

			public Builder AddExtra (string key, string value)
			{
				m_request.m_extras [key] = value;
				return this;
			}

			public AdRequest Build ()
			{
				return m_request;
			}
		}
	}

	public class InterstitialAd
	{
		private bool m_loaded = false;
		private IInAppPurchaseHandler m_purchaseHandler;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd (string adUnitId)
		{
		}

		/// <summary>
		/// Loads at once and raises AdLoaded.
		/// </summary>
		public void LoadAd (AdRequest request)
		{
			m_loaded = true;
			Raise (AdLoaded);
		}

		public bool IsLoaded ()
		{
			return m_loaded;
		}

		/// <summary>
		/// A loaded ad is shown and closed: AdOpened, AdClosing, then AdClosed.
		/// </summary>
		public void Show ()
		{
			if (!m_loaded) {
				return;
			}
			m_loaded = false;
			Raise (AdOpened);
			Raise (AdClosing);
			Raise (AdClosed);
		}

		public void Destroy ()
		{
			m_loaded = false;
		}

		/// <summary>
		/// Kept, but no purchase is ever offered, so it is never called.
		/// </summary>
		public void SetInAppPurchaseHandler (IInAppPurchaseHandler handler)
		{
			m_purchaseHandler = handler;
		}

		private void Raise (EventHandler<EventArgs> handler)
		{
			if (handler != null) {
				handler (this, EventArgs.Empty);
			}
		}
	}
}
