/*
 * Thin PlayerPrefs wrapper whose setters call PlayerPrefs.Save after each write, so every value is
 * flushed to storage at once.
 */
using UnityEngine;

public class GamePlayerPrefs 
{
    public static void SaveString(string key,string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
    public static void SaveInt(string key,int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }
    public static int GetInt(string key)
    {
        // Unset keys return PlayerPrefs' default of 0.
        return PlayerPrefs.GetInt(key);
    }
}
