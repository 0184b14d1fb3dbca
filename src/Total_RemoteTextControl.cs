/*
 * Sets this object's UI Text from a Remote Settings string that pairs language codes with texts.
 * The string is parsed into a dictionary, and the entry for the current I2 language is applied.
 * Without a matching entry the text stays unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using I2.Loc;

public class Total_RemoteTextControl : MonoBehaviour {

    Dictionary<string, string> textsByLanguage = new Dictionary<string, string>
    {
    };

    public string variableName;
    string s;

	// Use this for initialization
	void Start () 
    {
        // Any exception, such as a repeated language code in Add or a missing Text component, is
        // swallowed, so the text just stays as it was.
        try
        {
            string str = RemoteSettings.GetString(variableName);
            // Splitting "(en)[Hi](de)[Hallo]" on the brackets gives "(en)", "Hi", "(de)", "Hallo"
            // and a trailing "". The loop takes pairs while a value follows, so the trailing piece
            // is skipped.
            string[] splitStr = str.Split(new char[] { '[', ']' });
            for (int i = 0; i < splitStr.Length - 1; i = i + 2)
            {
                // Trim strips the parentheses, so "(en)" becomes the key "en".
                textsByLanguage.Add(splitStr[i].Trim(new char[] { '(', ')' }), splitStr[i + 1]);
            }

            if (textsByLanguage.TryGetValue(LocalizationManager.CurrentLanguageCode, out s))
            {
                GetComponent<Text>().text = getDictionaryValue(LocalizationManager.CurrentLanguageCode, textsByLanguage);
            }
        }
        catch { }
	}

    string getDictionaryValue(string key, Dictionary<string, string> localDictionary)
    {
        string getString = string.Empty;
        if (localDictionary.TryGetValue(key, out getString))
        {
            return getString;
        }
        return getString;
    }
}
