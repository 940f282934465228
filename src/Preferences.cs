/*
 * Keeps game settings in Unity's PlayerPrefs and saves to disk after every write. The language is
 * stored as an int code, 1 for En and 2 for Pl, under one key, and each language has its own
 * hiscore key. GetInt(key, default) and GetBool(key, default) store the default when the key is
 * missing, so a read can create a key.
 */
using UnityEngine;

public class Preferences
{
    //profile 
    public static string RECORD_PL_KEY = "recordPL";
    public static string RECORD_EN_KEY = "recordEN";
    public static string LANGUAGE_KEY = "language_";
    private const int intEN = 1;
    private const int intPL = 2;

    public static bool isLanguage()
    {
        return HasKey( LANGUAGE_KEY );
    }

    public static void setLanguage(Game.Language language)
    {
        // Languages other than En and Pl write nothing and leave any earlier setting.
        if( language == Game.Language.En ) {
            SetInt( LANGUAGE_KEY, intEN );
        }
        else if( language == Game.Language.Pl ) {
            SetInt( LANGUAGE_KEY, intPL );
        }
    }

    /// <summary>
    /// A missing or unknown code gives En. Nothing is stored, so isLanguage() is unchanged.
    /// </summary>
    public static Game.Language getLanguage()
    {
        // PlayerPrefs returns 0 for a missing key, which matches neither code.
        int languageInt = GetInt( LANGUAGE_KEY );
        if( languageInt == intEN ) {
            return Game.Language.En;
        }
        else if( languageInt == intPL ) {
            return Game.Language.Pl;
        }
        return Game.Language.En;
    }

    public static void setHiscore(Game.Language language, int hiscore)
    {
        if( language == Game.Language.En ) {
            SetInt( RECORD_EN_KEY, hiscore );
        }
        else if( language == Game.Language.Pl ) {
            SetInt( RECORD_PL_KEY, hiscore );
        }
    }

    public static int getHiscore(Game.Language language)
    {
        // The first read for a language stores 0 under its key through GetInt(key, 0); any other
        // language returns 0 without touching storage.
        if( language == Game.Language.En ) {
            return GetInt( RECORD_EN_KEY, 0 );
        }
        else if( language == Game.Language.Pl ) {
            return GetInt( RECORD_PL_KEY, 0 );
        }
        return 0;
    }

    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat( key );
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat( key, value );
        PlayerPrefs.Save();
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt( key );
    }

    public static int GetInt(string key, int defaultValue)
    {
        // On a miss the default is both stored and returned, so later GetInt(key) calls see it
        // too.
        if( HasKey( key ) ) {
            return GetInt( key );
        }
        else {
            SetInt( key, defaultValue );
            return defaultValue;
        }
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt( key, value );
        PlayerPrefs.Save();
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey( key );
    }

    public static void SetBool(string key, bool value)
    {
        // Booleans are stored as the ints 1 and 0, readable with GetInt under the same key.
        if( value ) {
            SetInt( key, 1 );
        }
        else {
            SetInt( key, 0 );
        }
    }

    public static bool GetBool(string key)
    {
        // A missing key reads as 0 and so as false; any non-zero value is true.
        return GetInt( key ) != 0;
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        if( HasKey( key ) ) {
            return GetInt( key ) != 0;
        }
        else {
            SetBool( key, defaultValue );
            return defaultValue;
        }
    }
}
