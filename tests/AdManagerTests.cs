using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// One scene for every test, started as example/ starts it. Each AdManager's Start registers its
/// handlers on the one RewardBasedVideoAd.Instance, so a second scene would double them.
/// </summary>
public class Scene
{
    //Public
    public readonly string StartOutput;

    //Methods
    public Scene()
    {
        AdManager adManager = new AdManager();
        GarageController garage = new GarageController();
        Call(adManager, "Awake");
        Call(garage, "Awake");
        this.StartOutput = Capture(() => Call(adManager, "Start"));
    }

    /// <summary>
    /// print writes to the console, so what the scripts print is read from there.
    /// </summary>
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private static void Call(MonoBehaviour script, string message)
    {
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
    }
}

/// <summary>
/// The jobs of the ad hub, one after another in the one scene.
/// </summary>
public class AdManagerTests : IClassFixture<Scene>
{
    //Private
    private readonly Scene scene;

    //Methods
    public AdManagerTests(Scene scene)
    {
        this.scene = scene;
        // The motorbike is locked again before each test, since PlayerPrefs outlast a test.
        PlayerPrefs.SetString("MotorbikeUnlocked", "false");
    }

    private static int Count(string output, string line)
    {
        return Regex.Matches(output, Regex.Escape(line)).Count;
    }

    [Fact]
    public void StartLoadsTheInterstitialAndBothVideosWithEachHandlerRegisteredOnce()
    {
        Assert.NotNull(AdManager.mInstance);
        Assert.Equal(1, Count(this.scene.StartOutput, "HandleInterstitialLoaded event received"));
        // Two loads of the one rewarded video, each reaching the _Coins and the _Motorbike handler.
        Assert.Equal(4, Count(this.scene.StartOutput, "HandleRewardBasedVideoLoaded event received"));
    }

    [Fact]
    public void InterstitialIsShownAndANewOneLoadedWhenItCloses()
    {
        for (int i = 0; i < 2; i++)
        {
            string output = Scene.Capture(() => AdManager.mInstance.ShowInterstitial());
            Assert.Equal("HandleInterstitialOpened event received" + Environment.NewLine
                + "HandleInterstitialClosed event received" + Environment.NewLine
                + "HandleInterstitialLoaded event received" + Environment.NewLine, output);
        }
    }

    [Fact]
    public void InterstitialIsSkippedOnlyWhenNoAdsIsExactlyTrue()
    {
        try
        {
            PlayerPrefs.SetString("NoAds", "true");
            Assert.Equal("", Scene.Capture(() => AdManager.mInstance.ShowInterstitial()));

            PlayerPrefs.SetString("NoAds", "True");
            Assert.Contains("HandleInterstitialOpened", Scene.Capture(() => AdManager.mInstance.ShowInterstitial()));
        }
        finally
        {
            PlayerPrefs.SetString("NoAds", "false");
        }
    }

    [Fact]
    public void CoinsVideoAdds500EachTimeItIsWatchedAndLeavesTheMotorbikeLocked()
    {
        int coins = GameData.GetTotalCoins();

        // A video closed before its end gives nothing, and the next one is still loaded.
        RewardBasedVideoAd.Instance.ClosedBeforeEnd = true;
        try
        {
            AdManager.mInstance.ShowRewardBasedVideo_Coins();
        }
        finally
        {
            RewardBasedVideoAd.Instance.ClosedBeforeEnd = false;
        }
        Assert.Equal(coins, GameData.GetTotalCoins());

        AdManager.mInstance.ShowRewardBasedVideo_Coins();
        AdManager.mInstance.ShowRewardBasedVideo_Coins();

        Assert.Equal(coins + 1000, GameData.GetTotalCoins());
        Assert.Equal("false", PlayerPrefs.GetString("MotorbikeUnlocked", "false"));
    }

    [Fact]
    public void MotorbikeVideoUnlocksTheMotorbikeWithoutCoinsAndIsLoadedAgain()
    {
        int coins = GameData.GetTotalCoins();

        AdManager.mInstance.ShowRewardBasedVideo_Motorbike();
        Assert.Equal("true", PlayerPrefs.GetString("MotorbikeUnlocked", "false"));
        Assert.Equal(coins, GameData.GetTotalCoins());

        // The shared video is loaded again, and the coins video after it is credited as coins.
        AdManager.mInstance.ShowRewardBasedVideo_Coins();
        Assert.Equal(coins + 500, GameData.GetTotalCoins());
    }
}
