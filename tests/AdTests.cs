/*
 * Tests the ad components through what they print and what they change in the shared GameStats.
 * Output swaps Console.Out for a string writer around the given action and one more simulation
 * step, so text that behaviours log during that step is caught as well. The real writer comes back
 * in the finally block even when the action throws.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdTests
{
	static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
			Simulation.Step();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static int Money()
	{
		int money;
		// TryGetValue leaves money at 0 when there is no entry, so a missing money stat reads as 0
		// rather than throwing.
		GameStats.Instance.StateValues.TryGetValue(GameStats.E_Stats.IN_Money, out money);
		return money;
	}

	[Fact]
	public void RewardedVideoPaysItsRewardAndOpensTheMessageWindow()
	{
		int before = Money();
		rewardBasedVideoCompoent video = rewardBasedVideoCompoent.InterstitialAd;
		string output = Output(() => {
			video.RequestRewardBasedVideo();
			video.ShowInterstitial();
			video.ShowInterstitial();
		});
		// Two shows after one request must pay twice, 2 × 500 = 1000, matching the 500 gold named
		// in the message.
		Assert.Equal(before + 1000, Money());
		Assert.Contains("Window_MessageInfo: Thanks for watching: you get 500 gold!", output);
	}

	[Fact]
	public void InterstitialShowsOnceThenRemovesItself()
	{
		// A show asked for before any ad was requested waits for nothing and blocks no later show.
		GameObject.Destroy(InterstitialAdCompoement.InterstitialAd.gameObject);
		Simulation.Step();
		InterstitialAdCompoement ad = InterstitialAdCompoement.InterstitialAd;
		string output = Output(() => {
			ad.ShowInterstitial();
			Simulation.Step();
			ad.RequestInterstitial();
			ad.ShowInterstitial();
		});
		Assert.Contains("HandleInterstitialOpened", output);
		Assert.True(ad == null);
		Assert.NotSame(ad, InterstitialAdCompoement.InterstitialAd);
	}

	[Fact]
	public void NoInterstitialOnceAdsWereRemoved()
	{
		// RemoveADS is shared static state, so it is reset in finally and later tests still see
		// ads.
		GameStats.Instance.RemoveADS = true;
		try {
			InterstitialAdCompoement ad = InterstitialAdCompoement.InterstitialAd;
			string output = Output(() => {
				ad.RequestInterstitial();
				ad.ShowInterstitial();
			});
			Assert.DoesNotContain("HandleInterstitialOpened", output);
		} finally {
			GameStats.Instance.RemoveADS = false;
		}
	}
}
