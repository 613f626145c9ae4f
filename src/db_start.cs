/*
 * Runs in the loading scene to seed PlayerPrefs before the game scene opens. Start writes six
 * default fields for each egg type, then music, AdMob and language defaults, and afterwards begins
 * an asynchronous load of "game" while stretching a progress sprite. Missing keys always get
 * defaults. When m_ReStartGame is set, existing egg values are also overwritten and much shorter
 * times are used. Awake must find the db_keys before Start builds any key.
 */
using UnityEngine;
using System.Collections;

public class db_start : MonoBehaviour {

    private db_keys m_keys;
    public tk2dSprite loadProgress;
    private int m_procent;

    public bool m_ReStartGame;

    void Awake()
    {
        // Requires an active object tagged "db" that carries db_keys; otherwise this line throws.
        m_keys = GameObject.FindGameObjectWithTag("db").GetComponent<db_keys>();
    }


	void Start ()
	{


        // Only chicken gets the current time as its last update; every other egg gets -1.
        if (m_ReStartGame)
        {
            CreateDataInfo_Egg(Enums.EggType.chicken, "_chiken", 50, db_keys.f_GetDataTimeNow(), 0, 0, 0);
            CreateDataInfo_Egg(Enums.EggType.turtle, "_turtle", 60, -1, 0, 0, 0);
            CreateDataInfo_Egg(Enums.EggType.penguin, "_pengvin", 70, -1, 0, 0, 0);
            CreateDataInfo_Egg(Enums.EggType.crocodile, "_croco", 80, -1, 0, 0, 0);
            CreateDataInfo_Egg(Enums.EggType.dracon, "_dracon", 90, -1, 0, 0, 0);
            CreateDataInfo_Egg(Enums.EggType.ostrich, "_ostrich", 90, -1, 0, 0, 0);
        }
        else
        {

            CreateDataInfo_Egg(Enums.EggType.chicken, "_chiken", 28800, db_keys.f_GetDataTimeNow(), 0, 0, 0);//8
            CreateDataInfo_Egg(Enums.EggType.turtle, "_turtle", 86400, -1, 0, 0, 0); //24
            CreateDataInfo_Egg(Enums.EggType.penguin, "_pengvin", 259200, -1, 0, 0, 0); // 72
            CreateDataInfo_Egg(Enums.EggType.crocodile, "_croco", 432000, -1, 0, 0, 0); //120
            CreateDataInfo_Egg(Enums.EggType.dracon, "_dracon", 604800, -1, 0, 0, 0); // 168
            CreateDataInfo_Egg(Enums.EggType.ostrich, "_ostrich", 1036800, -1, 0, 0, 0); // 288

            // Stored dracon times above 604800 are lowered to it (700000 becomes 604800), and
            // lower values are left as they are; this runs only outside restart mode and after the
            // defaults have been written.
            string kt = db_keys.f_GetDataFullKey(Enums.EggType.dracon, m_keys.k_egg_Time);
            if (PlayerPrefs.HasKey(kt))
            {
                if (PlayerPrefs.GetInt(kt) > 604800)
                {
                    PlayerPrefs.SetInt(kt,604800);
                }
            }
        } 

        CreateDataInfoMusic();
        CreateDataInfoAdMob();
        CreateDataInfolanguage();

        // Resets the bar to zero width before the coroutine starts scaling it.
        loadProgress.scale = new Vector3(0f, 1f, 1f);


        StartCoroutine("StartLoadNextLevel");

	}

    /// <summary>
    /// Each of the six fields follows the same rule: if the key is missing the default is written,
    /// and if it exists ReStartPlayrsPref overwrites it only in restart mode. _temperature_T goes
    /// to the temperature key and _temperature_S goes to the sun key.
    /// </summary>
    private void CreateDataInfo_Egg(Enums.EggType _eggType, string _name, int _time,int _timeLastUpdate, int _temperature_T, int _temperature_S, int _priceFastGrowth)
    {

        string kn = db_keys.f_GetDataFullKey(_eggType, m_keys.k_egg_Name);
        if (!PlayerPrefs.HasKey(kn))
        {
            PlayerPrefs.SetString(kn, _name);
        }else{

            ReStartPlayrsPref(kn,_name);
        }

        string kt = db_keys.f_GetDataFullKey( _eggType, m_keys.k_egg_Time);
        if (!PlayerPrefs.HasKey(kt))
        {
            PlayerPrefs.SetInt(kt, _time);
        }else{
            
            ReStartPlayrsPref(kt,_time);
        }

        string ktl = db_keys.f_GetDataFullKey(_eggType, m_keys.k_egg_TimeLastUpdate);
        if (!PlayerPrefs.HasKey(ktl))
        {
            PlayerPrefs.SetInt(ktl, _timeLastUpdate);
        }else{
            
            ReStartPlayrsPref(ktl,_timeLastUpdate);
        }

        string kte = db_keys.f_GetDataFullKey(_eggType, m_keys.k_egg_Temperature);
        if (!PlayerPrefs.HasKey(kte))
        {
            PlayerPrefs.SetInt(kte, _temperature_T);
        }else{
            
            ReStartPlayrsPref(kte,_temperature_T);
        }

        string kts = db_keys.f_GetDataFullKey(_eggType, m_keys.k_egg_Sun);
        if (!PlayerPrefs.HasKey(kts))
        {
            PlayerPrefs.SetInt(kts, _temperature_S);
        }else{
            
            ReStartPlayrsPref(kts,_temperature_S);
        }

        string kf = db_keys.f_GetDataFullKey(_eggType, m_keys.k_egg_PriceFastGrowth);
        if (!PlayerPrefs.HasKey(kf))
        {
            PlayerPrefs.SetInt(kf, _priceFastGrowth);
        }else{
            
            ReStartPlayrsPref(kf,_priceFastGrowth);
        }


    }

    /// <summary>
    /// Overwrites the value only when m_ReStartGame is set, so in a normal start saved progress is
    /// kept.
    /// </summary>
    private void ReStartPlayrsPref(string _newKey, int _value)
    {

        if (m_ReStartGame)
        {
            PlayerPrefs.SetInt(_newKey,_value);
        }
    }

    private void ReStartPlayrsPref(string _newKey, string _value)
    {

        if (m_ReStartGame)
        {
            PlayerPrefs.SetString(_newKey,_value);
        }
    }

    private void CreateDataInfoMusic()
    {
        if (!PlayerPrefs.HasKey(m_keys.k_music))
        {
            PlayerPrefs.SetInt(m_keys.k_music, 1);
        }
    }

    private void CreateDataInfoAdMob()
    {
        if (!PlayerPrefs.HasKey(m_keys.k_isAdMob))
        {
            PlayerPrefs.SetInt(m_keys.k_isAdMob, 1);
        }
    }

    private void CreateDataInfolanguage()
    {

        if (!PlayerPrefs.HasKey(m_keys.k_language))
        {
            // Stores the enum name "ru" as text, not its numeric value.
            PlayerPrefs.SetString(m_keys.k_language, Enums.LangType.ru.ToString());
        }

    }



    private IEnumerator StartLoadNextLevel()
    {
        // Progress 0.9 gives m_procent 90 and a bar x-scale of 0.9.
        AsyncOperation async = Application.LoadLevelAsync("game");
        while (!async.isDone)
        {
            m_procent = Mathf.RoundToInt(async.progress * 100.0f);
            loadProgress.scale = new Vector3(m_procent * 0.01f, 1f, 1f);
            // Any non-special yielded value waits one frame before the progress is polled again.
            yield return true;
        }
    }



}
