using UnityEngine;

/// <summary>
/// Garage screen, reached by AdManager through Agent when the motorbike video is rewarded.
/// </summary>
public class GarageController : MonoBehaviour
{
    //Public
    public static GarageController Agent;

    //Methods
    void Awake()
    {
        // Set in Awake so the reward handler finds the garage whenever a video ends.
        Agent = this;
    }

    public void WatchedVideo()
    {
        // The motorbike offered for a watched video. Stored as a string flag, as NoAds is.
        PlayerPrefs.SetString("MotorbikeUnlocked", "true");
    }
}
