// Stand-in for the PlayerPrefsX helper: arrays kept in PlayerPrefs under the same key, as one
// string of values joined by '|'.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join("|", intArray));
    }

    public static int[] GetIntArray(string key)
    {
        return Array.ConvertAll(Split(key), s => int.Parse(s, CultureInfo.InvariantCulture));
    }

    public static float[] GetFloatArray(string key)
    {
        return Array.ConvertAll(Split(key), s => float.Parse(s, CultureInfo.InvariantCulture));
    }

    static string[] Split(string key)
    {
        return PlayerPrefs.GetString(key).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
