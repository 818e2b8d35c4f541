using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's texts by language. The keys are the English texts, so in English a key is its own
/// text; another language reads its table from Resources "Localization/&lt;language&gt;" (a JSON object
/// of English text to translation), and a key missing there stays English.
/// </summary>
public class CustomLocalization
{
    private static CustomLocalization instance;
    public static CustomLocalization Instance => instance ??= new CustomLocalization();

    /// <summary>"en" or "ja".</summary>
    public string currentLanguage = "en";

    private readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

    public string GetText(string key)
    {
        if (key == null || currentLanguage == "en") return key;
        if (!tables.TryGetValue(currentLanguage, out var table))
        {
            var asset = Resources.Load<TextAsset>("Localization/" + currentLanguage);
            table = asset == null || string.IsNullOrEmpty(asset.text) ? new Dictionary<string, string>()
                : JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text);
            tables[currentLanguage] = table;
        }
        return table.TryGetValue(key, out var text) ? text : key;
    }
}
