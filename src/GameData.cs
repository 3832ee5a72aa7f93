using UnityEngine;

/// <summary>
/// The player's coins total, kept in PlayerPrefs so that it outlasts the session.
/// </summary>
public static class GameData
{
    //Private
    private const string TotalCoinsKey = "TotalCoins";

    //Methods
    public static int GetTotalCoins()
    {
        // A player who never earned coins has none.
        return PlayerPrefs.GetInt(TotalCoinsKey, 0);
    }

    public static void SetTotalCoins(int totalCoins)
    {
        PlayerPrefs.SetInt(TotalCoinsKey, totalCoins);
    }
}
