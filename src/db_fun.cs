/*
 * Wraps PlayerPrefs for reading, writing and incrementing string and int values, and returns
 * sentinel values instead of defaults when a key is missing.
 */
using UnityEngine;

public class db_fun : MonoBehaviour
{

    [HideInInspector]
    public db_keys m_dbKeys;

    void Awake()
    {
        // Expects a db_keys component on the same GameObject; m_dbKeys stays null otherwise.
        m_dbKeys = GetComponent<db_keys>();
    }

    public string f_GetDataName(string _key)
    {

        if (PlayerPrefs.HasKey(_key))
        {
            return PlayerPrefs.GetString(_key);
        }

        return "error_101";
    }

    public void f_SetDataName(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
    }

    public int f_GetData(string _key)
    {

        if (PlayerPrefs.HasKey(_key))
        {
            return PlayerPrefs.GetInt(_key);
        }

        // A stored -1, as db_start writes for time-last-update, reads the same as a missing key.
        return -1;
    }

    public void f_SetData(string _key, int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
    }

    /// <summary>
    /// Increments only existing keys: stored 5 plus 3 writes and returns 8, while a missing key
    /// stays absent and -1 comes back.
    /// </summary>
    public int f_AddData(string _key, int _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.SetInt(_key, PlayerPrefs.GetInt(_key) + _value);
            return PlayerPrefs.GetInt(_key);
        }
        return -1;
    }
}
