using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Texts by key, from the key=text table Localization.txt beside the build.
/// </summary>
public static class XLocalization
{
    private static Dictionary<string, string> _texts;

    /// <summary>
    /// A key that the table lacks comes back as it is.
    /// </summary>
    public static string Get(string key)
    {
        if (_texts == null)
        {
            _texts = new Dictionary<string, string>();
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt")))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    _texts[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }

        string text;
        return key != null && _texts.TryGetValue(key, out text) ? text : key;
    }
}
