using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

public class rewardBasedVideoCompoent : MonoBehaviour
{
	protected static rewardBasedVideoCompoent m_InterstitialAd;
	
	public static rewardBasedVideoCompoent InterstitialAd
	{
		get
		{
			if (m_InterstitialAd == null)
			{
				GameObject Obj = new GameObject("InterstitialAd");
				DontDestroyOnLoad(Obj);
				m_InterstitialAd = Obj.AddComponent<rewardBasedVideoCompoent>();
				m_InterstitialAd.Init();
			}
			
			return m_InterstitialAd;
		}
	}
	
	public bool LoadOver{
		get;
		private set;
	}

	void Init()
	{
		rewardBasedVideo =  RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

	}

	private RewardBasedVideoAd rewardBasedVideo;
	
	public void RequestRewardBasedVideo()
	{
		#if UNITY_ANDROID
		string adUnitId = "ANDROID_REWARDED_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "IOS_REWARDED_AD_UNIT_ID";
		#else
		string adUnitId = "";
		#endif
		_isLoading = true;
		rewardBasedVideo.LoadAd(CreateAdRequest(), adUnitId);
	}

	private bool _isWaitLoad;

	// Set by a load request, cleared when that load fails: a show waits only while a load can still come.
	private bool _isLoading;

	
	IEnumerator WillShowAds()
	{
		_isWaitLoad = true;
		LoadOver = false;
		while( _isLoading && ! rewardBasedVideo.IsLoaded() ) 
		{
			yield return null;
		}

		_isWaitLoad = false;
		LoadOver = rewardBasedVideo.IsLoaded ();
		if (LoadOver)
			rewardBasedVideo.Show();
	}
	
	public void ShowInterstitial()
	{
		if (_isWaitLoad)
			return;
		StartCoroutine (WillShowAds());
	}
	
	private AdRequest CreateAdRequest()
	{
		Debug.Log ("Load Request Reward Ads");
		return new AdRequest.Builder()
			.Build();
	}

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
		_isLoading = false;
	}

	
	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}
	
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
		RequestRewardBasedVideo ();
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);

		GameStats.Instance.SetStateValue (GameStats.E_Stats.IN_Money,(int)args.Amount);

		LobbyControl.Instance.OpenLobbyWindow<MessageInfoWin>(EnumClass.WindowPrefabName.Window_MessageInfo, EnumClass.CloseUIEvent.None, (MessageInfoWin win)=>{
			win.OpenWindow (EnumClass.TipsKey.Alert_AdsGet500Gold);
		});

	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}
}
