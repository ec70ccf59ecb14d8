/*
 * Loads a comma-separated text table from a Resources TextAsset into a static Hashtable, keyed by
 * each row's first item, and looks up localized strings from it. The LANGUAGE row sets which
 * column index GetText reads, based on the position of GlobalDefines.Instance.GAME_LANGUAGE in
 * that row.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Xml.Serialization;

public class TextManager : MonoBehaviour
{
    static System.Collections.Hashtable textTable;
    static int index;

    TextManager()
    {
    }
    
    public static bool LoadLanguage(string filename)
    {
        string langName = "Silent Scream II The Bride";
        TextAsset txtRes = (TextAsset)Resources.Load(langName, typeof(TextAsset));
        if (txtRes == null)
        {
            Debug.LogError("[TextManager] " + langName + " file not found.");
            return false;
        }
        if (textTable == null)
        {
            textTable = new Hashtable();
        }
        else
        {
            // Clearing the existing table lets a reload replace rows instead of failing on
            // duplicate keys, since Hashtable.Add throws on a repeated key.
            textTable.Clear();
        }
        StringReader reader = new StringReader(txtRes.text);
        string key = null;
        string value = null;
        string st = null;
        while ((st = reader.ReadLine()) != null)
        {
            key = Module.GetItemPos(st, 1);
            value = Module.CutText(st, 1);
            if(key == "LANGUAGE")
            {
                index = Module.CheckItem(GlobalDefines.Instance.GAME_LANGUAGE, value);
                if(index == 0)
                {
                    Debug.LogWarning("Language Not Found, Set To Default");   
                }
            }
            if (key != null && value != null)
            {
                textTable.Add(key, value);
                value = null;
                key = null;
            }
        }
        reader.Close();
        return true;
    }
    
    public static string GetText(string key, bool whiteSpace = false)
    {
        // Keys are uppercased before lookup, so a table key matches only if it is stored in upper
        // case. An unknown key or an empty value leaves the key string itself to be split by
        // column.
        key = key.ToUpper();
        if (key != null && textTable != null && textTable.ContainsKey(key))
        {
            string temp = (string)textTable[key];
            if (temp.Length > 0)
            {
                key = temp;
            }
        }
        whiteSpace = false;
        key = Module.GetItemPos(key, index, whiteSpace);

        // Escaped \n sequences become real line breaks, and %s becomes a comma, because a literal
        // comma would split the row into columns.
        key = key.Replace("\\n", "\n");
        key = key.Replace("%s", ",");
        
        return key;
    }
}
