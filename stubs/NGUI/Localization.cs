// Stand-in for NGUI's Localization: texts by key per language, given with Set (no file is read); a missing key comes back as itself.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    public delegate void OnLocalizeNotification();

    /// <summary>Called when the language changes.</summary>
    public static OnLocalizeNotification onLocalize;

    static readonly Dictionary<string, Dictionary<string, string>> mLanguages = new Dictionary<string, Dictionary<string, string>>();
    static Dictionary<string, string> mDictionary = new Dictionary<string, string>();
    static string mLanguage;

    static Localization()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        onLocalize = null;
        mLanguages.Clear();
        mDictionary = new Dictionary<string, string>();
        mLanguage = null;
    }

    /// <summary>The selected language; choosing another selects its texts (none if it was never set) and calls onLocalize.</summary>
    public static string language
    {
        get => mLanguage;
        set
        {
            if (mLanguage != value)
            {
                mLanguage = value;
                mDictionary = value != null && mLanguages.TryGetValue(value, out Dictionary<string, string> dict)
                    ? dict
                    : new Dictionary<string, string>();
                onLocalize?.Invoke();
            }
        }
    }

    /// <summary>Gives the texts of a language and selects it, calling onLocalize.</summary>
    public static void Set(string languageName, Dictionary<string, string> dictionary)
    {
        mLanguages[languageName] = dictionary;
        mLanguage = languageName;
        mDictionary = dictionary;
        onLocalize?.Invoke();
    }

    /// <summary>The text of key in the selected language, or the key itself when there is none.</summary>
    public static string Get(string key)
    {
        if (key == null)
        {
            return null;
        }
        return mDictionary.TryGetValue(key, out string text) ? text : key;
    }

    public static bool Exists(string key) => key != null && mDictionary.ContainsKey(key);
}
