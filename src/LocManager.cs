using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>The languages a text table has a column for.</summary>
public enum LanguageType
{
    KEY_EN,
    KEY_TH,
    KEY_IN,
}

/// <summary>
/// The client's texts in every language: the text table's first row names the languages, the
/// row LANGUAGE_DES gives their names as the language list shows them, and each other row is a
/// KEY with its text in each language.
/// </summary>
public partial class LocManager : LMMonoSingleton<LocManager>
{
    public class LocalizationItem
    {
        public string mLanguage;
        public string mLanguageDes;
    }

    private const string TEXT_TABLE = "Text/LocText";
    private List<string> languages = new List<string>();
    private Dictionary<string, List<string>> texts = new Dictionary<string, List<string>>();

    public void Init()
    {
        languages.Clear();
        texts.Clear();
        TextAsset table = Resources.Load<TextAsset>(TEXT_TABLE);
        if (table == null)
        {
            Debug.LogError("text table " + TEXT_TABLE + " not found");
            return;
        }
        List<List<string>> rows = new List<List<string>>();
        using (CsvReader reader = new CsvReader(new MemoryStream(Encoding.UTF8.GetBytes(table.text)), EmptyLineBehavior.Ignore))
        {
            reader.ReadAll(rows);
        }
        for (int i = 1; i < rows[0].Count; i++)
        {
            languages.Add(rows[0][i]);
        }
        for (int i = 1; i < rows.Count; i++)
        {
            texts[rows[i][0]] = rows[i];
        }
    }

    /// <summary>The key's text in the chosen language, else in the first language, else the key's name.</summary>
    public string GetText(KEY key)
    {
        return GetText(key.ToString());
    }

    private string GetText(string key)
    {
        List<string> row;
        if (!texts.TryGetValue(key, out row))
        {
            return key;
        }
        int column = languages.IndexOf(UIDropDown.GetLanguage()) + 1;
        if (column > 0 && column < row.Count && row[column].Length > 0)
        {
            return row[column];
        }
        return row.Count > 1 ? row[1] : key;
    }

    /// <summary>The clip name of a sound key: the clip of the key's own name.</summary>
    public string getSoundName(System.Enum key)
    {
        return key.ToString();
    }

    /// <summary>The languages of the text table, each with its name in the language list.</summary>
    public List<LocalizationItem> GetLocalizationItemList()
    {
        List<string> names;
        texts.TryGetValue("LANGUAGE_DES", out names);
        List<LocalizationItem> list = new List<LocalizationItem>();
        for (int i = 0; i < languages.Count; i++)
        {
            LocalizationItem item = new LocalizationItem();
            item.mLanguage = languages[i];
            item.mLanguageDes = names != null && i + 1 < names.Count ? names[i + 1] : languages[i];
            list.Add(item);
        }
        return list;
    }
}
