/*
 * Keeps process-wide values in four dictionaries, one per type, reached through a single Instance.
 * Read methods insert the given default on a miss. Change methods overwrite or add. A key is
 * independent across types, so "x" can hold both a bool and an int.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCache {

    /// <summary>
    /// Built once by the static initializer; the private constructor stops other code from creating
    /// a second instance.
    /// </summary>
    private static readonly GameCache _instance = new GameCache();

    private GameCache() { }

    public static GameCache Instance
    {
        get
        {
            return _instance;
        }
    }

    private Dictionary<string, bool> m_cache_bool = new Dictionary<string, bool>();
    private Dictionary<string, int> m_cache_int = new Dictionary<string, int>();
    private Dictionary<string, double> m_cache_double = new Dictionary<string, double>();
    private Dictionary<string, string> m_cache_string = new Dictionary<string, string>();

    public void Initialization()
    {

    }

    // BOOL
    public bool ReadBoolDate(string key_str, bool default_value)
    {
        // A miss stores default_value, so a later read with another default still returns the
        // first one; e.g. Read("x", true) then Read("x", false) gives true.
        if (m_cache_bool.ContainsKey(key_str)) {
            return m_cache_bool[key_str];
        }
        else {
            m_cache_bool.Add(key_str, default_value);
            return default_value;
        }
    }
    public void SwitchBoolDate(string key_str)
    {
        // Only flips an existing key; an unknown key is logged and stays absent.
        if (m_cache_bool.ContainsKey(key_str)) {
            m_cache_bool[key_str] = !m_cache_bool[key_str];
        }
        else {
            Debug.Log("ERROR  GameCache   SwitchBoolDate() ");
        }
    }
    public void ChangeBoolDate(string key_str, bool value_bool)
    {
        if (m_cache_bool.ContainsKey(key_str)) {
            m_cache_bool[key_str] = value_bool;
        }
        else {
            m_cache_bool.Add(key_str, value_bool);
        }
    }

    // INT
    public int ReadIntDate(string key_str, int default_value)
    {
        if (m_cache_int.ContainsKey(key_str)) {
            return m_cache_int[key_str];
        }
        else {
            m_cache_int.Add(key_str, default_value);
            return default_value;
        }
    }
    public void ChangeIntDate(string key_str, int value_int,bool isAdd = true)
    {
        // With isAdd, the default here, the value is added to the stored one, e.g. 5 stored plus 3
        // gives 8; with isAdd false it overwrites.
        if (m_cache_int.ContainsKey(key_str)) {
            int tempInt = 0;
            if (isAdd)
            {
                tempInt = value_int + m_cache_int[key_str];
            }
            else
            {
                tempInt = value_int;
            }
            m_cache_int[key_str] = tempInt;
        }
        else {
            // A missing key is only created by a plain set; adding to a missing key is logged and
            // ignored, so seed it with ReadIntDate first.
            if (isAdd == false)
            {
                m_cache_int.Add(key_str, value_int);
            }
            else
            {
                Debug.Log("ERROR  GameCache   ChangeIntDate() ");
            }
            
        }
    }

    // DOUBLE
    public double ReadDoubleDate(string key_str, double default_value)
    {
        if (m_cache_double.ContainsKey(key_str)) {
            return m_cache_double[key_str];
        }
        else {
            m_cache_double.Add(key_str, default_value);
            return default_value;
        }
    }
    /// <summary>
    /// Same rules as ChangeIntDate, except isAdd defaults to false, so a call without it
    /// overwrites.
    /// </summary>
    public void ChangeDoubleDate(string key_str, double value_double, bool isAdd = false)
    {
        if (m_cache_double.ContainsKey(key_str)) {
            double temp = 0;
            if (isAdd) {
                temp = value_double + m_cache_double[key_str];
            }
            else {
                temp = value_double;
            }
            m_cache_double[key_str] = temp;
        }
        else {
            if (isAdd == false) {
                m_cache_double.Add(key_str, value_double);
            }
            else {
                Debug.Log("ERROR  GameCache   ChangeDoubleDate() ");
            }

        }
    }


    // STRING
    public string ReadStringDate(string key_str, string default_value)
    {
        if (m_cache_string.ContainsKey(key_str)) {
            return m_cache_string[key_str];
        }
        else {
            m_cache_string.Add(key_str, default_value);
            return default_value;
        }
    }
    public void ChangeStringDate(string key_str, string value_str)
    {
        if (m_cache_string.ContainsKey(key_str)) {
            m_cache_string[key_str] = value_str;
        }
        else {
            m_cache_string.Add(key_str, value_str);
        }
    }

}
