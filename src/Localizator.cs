using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The game's texts in English, from Resources/Localization/en.json.
/// </summary>
public class Localizator : Singleton<Localizator>
{
    private Dictionary<string, object> m_strings;

    void Awake()
    {
        m_strings = Json.Deserialize(Resources.Load<TextAsset>("Localization/en").text) as Dictionary<string, object>;
    }

    /// <summary>
    /// A key with no text comes back as it is.
    /// </summary>
    public string GetLocaleString(string key)
    {
        object text;
        return m_strings.TryGetValue(key, out text) ? (string)text : key;
    }
}
