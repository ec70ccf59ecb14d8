/*
 * Loads a comma-separated subtitle table from the Movie folder in Resources into a static
 * Hashtable. Each row is keyed by its first item, with the rest of the row as its value, and
 * single items are read from a row by position.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Xml.Serialization;

public class TextSubtitle : MonoBehaviour
{
    static System.Collections.Hashtable textTable;
    static int index;

    TextSubtitle()
    {
    }
    
    public static bool LoadSubtitle(string filename)
    {
        string subsName = "Movie/" + filename;
        TextAsset txtRes = (TextAsset)Resources.Load(subsName, typeof(TextAsset));
        if (txtRes == null)
        {
            Debug.LogError("[TextSubtitle] " + subsName + " file not found.");
            return false;
        }
        if (textTable == null)
        {
            textTable = new Hashtable();
        }
        else
        {
            // Clearing on reload keeps rows from an earlier file out and avoids duplicate-key
            // exceptions from Hashtable.Add.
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

    public static int GetCount()
    {
        return (textTable.Count);
    }
    
    /// <summary>
    /// Unlike in TextManager, the key is used as given, with no case change. If the key has no row
    /// or its value is empty, item idx is taken from the key string itself.
    /// </summary>
    public static string GetText(string key, int idx)
    {
        if (key != null && textTable != null && textTable.ContainsKey(key))
        {
            string temp = (string)textTable[key];
            if (temp.Length > 0)
            {
                key = temp;
            }
        }
        key = Module.GetItemPos(key, idx);

        return key;
    }
}
