/*
 * Holds the PlayerPrefs key names and the time helpers used to stamp and age saved data. Per-egg
 * keys are built by appending the egg type's name to a base key, and times are whole seconds
 * counted from a fixed UTC reference moment, cast to Int32.
 */
using UnityEngine;
using System;

public class db_keys : MonoBehaviour
{
    [HideInInspector]
    public string k_sound = "sound";

    [HideInInspector]
    public string k_music = "music";

    [HideInInspector]
    public string k_isAdMob = "AdMob";

    [HideInInspector]
    public string k_timeLastOnline = "timeL";

    [HideInInspector]
    public string k_language = "lang";

    //egg
    [HideInInspector]
    public string k_egg_Name = "egg_name";

    [HideInInspector]
    public string k_egg_Time = "egg_time";

    [HideInInspector]
    public string k_egg_TimeLastUpdate = "egg_timeL";

    [HideInInspector]
    public string k_egg_Temperature = "egg_temp";

    [HideInInspector]
    public string k_egg_Sun = "egg_sun";

    [HideInInspector]
    public string k_egg_PriceFastGrowth = "egg_fastGR";


    [HideInInspector]
    public static int m_STACK_SECUND = 7;


    /// <summary>
    /// For example, k_egg_Time with turtle gives "egg_timeturtle", so each egg type gets its own
    /// six keys.
    /// </summary>
    public static string f_GetDataFullKey(Enums.EggType _eggType, string _key)
    {
        return _key + _eggType.ToString();
    }
    [HideInInspector]
    public static int m_UNIX_TIME_STAMP = (Int32)(DateTime.UtcNow.Subtract(new System.DateTime(2014, 3, 6))).TotalSeconds;
    public static int f_GetDataTimeNow()
    {

        return (Int32)(DateTime.UtcNow.Subtract(new System.DateTime(2014, 3, 6))).TotalSeconds;
    }
    /// <summary>
    /// Seconds elapsed since a stamp: now 1000 and _ticks 400 give 600.
    /// </summary>
    public static int f_GetRaznicaTicks(int _ticks)
    {

        return (Int32)(DateTime.UtcNow.Subtract(new System.DateTime(2014, 3, 6))).TotalSeconds - _ticks;
    }

}
