// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls.
// print writes to the console, and PlayerPrefs is kept in memory for the run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of the game's scripts. The example and the tests call Awake and Start as Unity would.
    /// </summary>
    public class MonoBehaviour
    {
        //Methods
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Player settings by key. A key holds a string or an int; asking for the other kind gives
    /// the default, as an unset key does.
    /// </summary>
    public static class PlayerPrefs
    {
        //Private
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        //Methods
        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }
}
