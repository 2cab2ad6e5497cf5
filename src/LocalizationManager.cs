using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Key to text table of the game's one language, read once from the Resources text "Localization":
/// one "key=text" per line.
/// </summary>
public class LocalizationManager
{
    static LocalizationManager instance;
    Dictionary<string, string> texts = new Dictionary<string, string>();

    public static LocalizationManager GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalizationManager();
                StringReader sr = new StringReader(Resources.Load<TextAsset>("Localization").text);
                for (string line = sr.ReadLine(); line != null; line = sr.ReadLine())
                {
                    int i = line.IndexOf('=');
                    instance.texts[line.Substring(0, i)] = line.Substring(i + 1);
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// A key missing from the table comes back as itself.
    /// </summary>
    public string GetValue(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
