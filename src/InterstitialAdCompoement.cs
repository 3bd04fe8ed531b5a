using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

public class InterstitialAdCompoement : MonoBehaviour
{
	protected static InterstitialAdCompoement m_InterstitialAd;

	public static InterstitialAdCompoement InterstitialAd
	{
		get
		{
			if (m_InterstitialAd == null)
			{
				GameObject Obj = new GameObject("InterstitialAd");
				DontDestroyOnLoad(Obj);
				m_InterstitialAd = Obj.AddComponent<InterstitialAdCompoement>();
			}

			return m_InterstitialAd;
		}
	}
	
	public bool LoadOver{
		get {
			if (interstitial == null) return false;
			return interstitial.IsLoaded ();
		}
	}

	private InterstitialAd interstitial;

	private bool _isWaitLoad;

	// Set by a load request, cleared when that load fails: a show waits only while a load can still come.
	private bool _isLoading;
	
	void OnDestroy()
	{
		DestroyInsertAds ();
	}

	public void DestroyInsertAds(){
		if (interstitial != null) {
			interstitial.Destroy ();
		} 
	}

	public void RequestInterstitial()
	{
		#if UNITY_ANDROID
		string adUnitId = "ANDROID_INTERSTITIAL_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "IOS_INTERSTITIAL_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif
		if(interstitial != null)
			interstitial.Destroy();
		interstitial = new InterstitialAd(adUnitId);

		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		_isLoading = true;
		interstitial.LoadAd(CreateAdRequest());

	}
	
	IEnumerator WillShowAds()
	{
		_isWaitLoad = true;
		
		while( _isLoading && ! interstitial.IsLoaded() ) 
		{
			yield return null;
		}

		_isWaitLoad = false;

		if (LoadOver)
			interstitial.Show();
	}
	
	public void ShowInterstitial()
	{
		if (GameStats.Instance != null && GameStats.Instance.RemoveADS) {
			return;
		}

		if (_isWaitLoad)
						return;
		StartCoroutine (WillShowAds());
	}

	private AdRequest CreateAdRequest()
	{
		Debug.Log ("Load Request InsertAds");
		return new AdRequest.Builder()
			.Build();
	}

	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received");

		if (GameStats.Instance != null && GameStats.Instance.RemoveADS) {
			DestroyInsertAds();
		}
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		_isLoading = false;
	}

	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		print("HandleInterstitialOpened event received");

		if (GameStats.Instance != null && GameStats.Instance.RemoveADS) {
			DestroyInsertAds();
		}
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		Destroy (gameObject);
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

}
