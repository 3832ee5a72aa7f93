using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does Unity's part: puts AdManager and GarageController in a scene, runs their Awake and Start as
/// Unity does, then presses the buttons named on the command line.
/// </summary>
public static class Program
{
    //Methods
    public static void Main(string[] args)
    {
        AdManager adManager = new AdManager();
        GarageController garage = new GarageController();

        // Unity runs every Awake in the scene before any Start. The garage has no Start.
        Call(adManager, "Awake");
        Call(garage, "Awake");
        Call(adManager, "Start");

        foreach (string button in args)
        {
            switch (button)
            {
                case "interstitial":
                    AdManager.mInstance.ShowInterstitial();
                    break;
                case "coins":
                    AdManager.mInstance.ShowRewardBasedVideo_Coins();
                    break;
                case "motorbike":
                    AdManager.mInstance.ShowRewardBasedVideo_Motorbike();
                    break;
                default:
                    Console.WriteLine("Unknown button '" + button + "': use interstitial, coins or motorbike");
                    break;
            }
        }

        Console.WriteLine("Coins: " + GameData.GetTotalCoins());
        Console.WriteLine("Motorbike unlocked: " + (PlayerPrefs.GetString("MotorbikeUnlocked", "false") == "true" ? "true" : "false"));
    }

    /// <summary>
    /// Unity finds Awake and Start by name, private as they are.
    /// </summary>
    private static void Call(MonoBehaviour script, string message)
    {
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
    }
}
