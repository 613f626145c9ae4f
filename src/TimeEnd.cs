/*
 * Runs an egg's incubation countdown and its two heat gauges, keeping every counter in db_fun
 * under per-egg keys. f_startProcess builds the keys, takes off the time passed since the stored
 * last-update stamp (at most 14400), lowers both gauges for that gap, then shows either the
 * hatched model or the egg with a running countdown. While a countdown runs, Update removes m_isX2
 * from the remaining time each second and lowers nonzero gauges every db_keys.m_STACK_SECUND
 * seconds. At zero it swaps the egg for the model and starts the next egg type; without a
 * countdown only the sun gauge drains. f_startProcess must run first so the keys are set.
 */
using UnityEngine;

public class TimeEnd : MonoBehaviour 
{
    // in scene 
    public tk2dSprite _countTempereture_T;
    public tk2dSprite _countTempereture_S;
    public GameObject _obgTime;
    public GameObject _objLock;
    public tk2dSprite _LockText;
    public Light _light;
    public tk2dSprite _skybox;

    [HideInInspector]
    public db_fun m_dbFun;

    private TextMesh _textTime;
    private Control_view m_con_view;
    /// <summary>
    /// Picks the lock sprite and the unit letters in f_DisplayTime; any language but en is
    /// formatted with the Russian units.
    /// </summary>
    private Enums.LangType m_lang = Enums.LangType.ru;
    private bool m_isProcess;
    /// <summary>
    /// All four keys stay empty until f_startProcess builds them for the chosen egg type.
    /// </summary>
    private string m_keyTime = string.Empty; 
    private string m_keyTimeL = string.Empty;
    private string m_keyT = string.Empty;
    private string m_keyS = string.Empty;
    /// <summary>
    /// Holds the stored last-update stamp, then the seconds passed since it, then the remaining
    /// countdown.
    /// </summary>
    private int m_ticksEgg;
    private int m_timeInputGame;
    private float m_timeCur;
    private int m_timeTemperature;
    /// <summary>
    /// Seconds taken off the countdown per real second: 2 when the stored fast-growth price is
    /// nonzero, else 1.
    /// </summary>
    private int m_isX2 = 1;
    private GameObject m_model;
    private GameObject m_egg;

    void Awake()
    {
        // dbFun
        m_dbFun = transform.GetComponent<db_fun>();
        m_con_view = transform.GetComponent<Control_view>();

        // obj time
        _textTime = _obgTime.GetComponent<TextMesh>();
    }

    void Start()
    {
        // get time
        m_timeInputGame = db_keys.f_GetDataTimeNow();
    }
    
    /// <summary>
    /// Only ru and en change the lock sprite; other values keep the current one but still switch
    /// the time format.
    /// </summary>
    public void f_SetLanguage(Enums.LangType _lang)
    {
        m_lang = _lang;
        if (m_lang == Enums.LangType.ru)
            _LockText.SetSprite("lock_ru");
        else if(m_lang == Enums.LangType.en)
            _LockText.SetSprite("lock_en");
    }

    public void f_startProcess(Enums.EggType _eggType, GameObject _model, GameObject _egg)
    {
        m_model = _model;
        m_egg = _egg;

        // setup keys 
        m_keyTime = db_keys.f_GetDataFullKey(_eggType, m_dbFun.m_dbKeys.k_egg_Time);
        m_keyTimeL = db_keys.f_GetDataFullKey(_eggType, m_dbFun.m_dbKeys.k_egg_TimeLastUpdate);
        m_keyT = db_keys.f_GetDataFullKey(_eggType, m_dbFun.m_dbKeys.k_egg_Temperature);
        m_keyS = db_keys.f_GetDataFullKey(_eggType, m_dbFun.m_dbKeys.k_egg_Sun);

        m_con_view.f_UpdateName(m_dbFun.f_GetDataName(db_keys.f_GetDataFullKey(_eggType, m_dbFun.m_dbKeys.k_egg_Name)));
        _objLock.gameObject.SetActive(false);

        // load temperature
        f_changeTemperatureT(0);
        f_changeTemperatureS(0);

        // load data
        m_ticksEgg = m_dbFun.f_GetData(m_keyTimeL);
        // A last-update value of -1 marks an egg not started yet, shown closed with the lock and
        // no timer.
        if (m_ticksEgg == -1)
        {
            // set actual data
            m_model.SetActive(false);
            m_egg.SetActive(true);
            _obgTime.SetActive(false);
            _objLock.gameObject.SetActive(true);

            _textTime.fontSize = 44;

            m_con_view.f_Check_isOpen(true);
            m_con_view.f_Check_isX2(false);    
        }
        else
        {
            _textTime.fontSize = 55;

            // show model
            m_con_view.f_Check_isOpen(false);

            // check fast grouwth time
            if (m_dbFun.f_GetData(db_keys.f_GetDataFullKey(_eggType, m_dbFun.m_dbKeys.k_egg_PriceFastGrowth)) == 0)
            {
                m_isX2 = 1;
                m_con_view.f_Check_isX2(true);
            }
            else
            {
                m_isX2 = 2;
                m_con_view.f_Check_isX2(false);
            }

            // check time & lock
            m_dbFun.f_SetData(m_keyTimeL, db_keys.f_GetDataTimeNow());
            // Example: stored stamp 1000 and now 4000 give 3000 seconds, which the next check cuts
            // to 14400 at most.
            m_ticksEgg = db_keys.f_GetDataTimeNow() - m_ticksEgg;

            if (m_ticksEgg > 14400)
                m_ticksEgg = 14400;

            // A gap of 2400 seconds or more empties both gauges; a shorter gap lowers each by one
            // per 50 seconds, e.g. 1230 seconds gives step 24, so level 30 becomes 6 and level 20
            // becomes 0.
            if (m_ticksEgg >= 2400)
            {
                m_dbFun.f_SetData(m_keyT, 0);
                m_dbFun.f_SetData(m_keyS, 0);
            }
            else
            {
                int step = m_ticksEgg / 50;
  
                int count = m_dbFun.f_GetData(m_keyT);
                if (step >= count)
                    m_dbFun.f_SetData(m_keyT, 0);
                else
                    m_dbFun.f_AddData(m_keyT, -step);

                count = m_dbFun.f_GetData(m_keyS);
                if (step >= count)
                    m_dbFun.f_SetData(m_keyS, 0);
                else
                    m_dbFun.f_AddData(m_keyS, -step);
            }

            // load temperature
            f_changeTemperatureT(0);
            f_changeTemperatureS(0);

            // calculate old time
            m_ticksEgg = m_dbFun.f_AddData(m_keyTime, -m_ticksEgg);

            // model & egg
            bool _isModel = true;
            // Zero or less means the egg hatched while away, so the model is shown and no
            // countdown starts.
            if (m_ticksEgg > 0)
            {
                _textTime.text = f_DisplayTime(m_ticksEgg);
                _obgTime.SetActive(true);
                _isModel = false;

                // activate
                m_isProcess = true;
            }
            else
            {
                // check open next egg
                CheckOpenNextEgg();
            }

            // model
            m_model.SetActive(_isModel);
            m_con_view.f_Check_isX2(!_isModel);
            m_egg.SetActive(!_isModel);
            _textTime.gameObject.SetActive(!_isModel);
        }
    }

    /// <summary>
    /// With the flag off, Update falls into its idle branch, which still drains the sun gauge.
    /// </summary>
    public void f_stopProcess()
    {
        m_isProcess = false;
    }

    void Update()
    {
        if (m_isProcess)
        {
            m_timeCur += Time.deltaTime;
            if (m_timeCur >= 1.0f)
            {
                // Counts whole seconds; every m_STACK_SECUND of them each gauge above zero loses
                // one point.
                if (++m_timeTemperature == db_keys.m_STACK_SECUND)
                {
                    m_timeTemperature = 0;
                    if(m_dbFun.f_GetData(m_keyT) > 0)
                        f_changeTemperatureT(-1);
                    if (m_dbFun.f_GetData(m_keyS) > 0)
                        f_changeTemperatureS(-1);
                }

                m_timeCur = 0;
                if (m_ticksEgg > 0)
                {
                    // The stored remaining time is lowered first so the label and saved state
                    // agree; the last-update stamp then moves forward one second to track real
                    // time.
                    m_ticksEgg = m_dbFun.f_AddData(m_keyTime, -m_isX2);
                    _textTime.text = f_DisplayTime(m_ticksEgg);
                    // update time
                    m_dbFun.f_AddData(m_keyTimeL, 1);
                }
                else
                {
                    // Countdown finished: hide the timer and double-speed option, show the model
                    // and stop the countdown.
                    _textTime.gameObject.SetActive(false);
                    m_con_view.f_Check_isX2(false);
                    m_model.SetActive(true);
                    m_egg.SetActive(false); 
                    m_isProcess = false;

                    m_con_view.f_DestroyEgg();

                    // check open next egg
                    CheckOpenNextEgg();
                }
            }       
        }
        else
        {
            m_timeCur += Time.deltaTime;
            // Idle branch uses a strict greater-than on the float, so the sun gauge drops slightly
            // later than m_STACK_SECUND.
            if (m_timeCur > db_keys.m_STACK_SECUND)
            {
                m_timeCur = 0;
                if (m_dbFun.f_GetData(m_keyS) > 0)
                    f_changeTemperatureS(-1);
             }
        }
    }

    public void f_changeTemperatureT(int _value)
    {
        // Gauge height is 0.02 per level, e.g. level 25 gives a vertical scale of 0.5.
        _countTempereture_T.scale = new Vector3(1.0f, 0.02f * m_dbFun.f_AddData(m_keyT, _value), 1);
    }

    public void f_changeTemperatureS(int _value)
    {
        float value = 0.02f * m_dbFun.f_AddData(m_keyS,_value);
        _countTempereture_S.scale = new Vector3(1.0f, value , 1);

        // Sun level 0 gives light 0.2 and a 0.34 grey sky; level 50 gives value 1.0, light 0.6 and
        // a white sky.
        _light.intensity = 0.2f + value * 0.4f;
        value = 0.34f + 0.66f * value;
        _skybox.color = new Color(value, value, value);
    }

    void CheckOpenNextEgg()
    {
        Enums.EggType _conEgg = Enums.EggType.none;
        // Egg order is chicken, turtle, penguin, crocodile, dracon, ostrich; ostrich or any other
        // type has no next egg.
        if (m_con_view.m_selEggType == Enums.EggType.chicken)
            _conEgg = Enums.EggType.turtle;
        else if (m_con_view.m_selEggType == Enums.EggType.turtle)
            _conEgg = Enums.EggType.penguin;
        else if (m_con_view.m_selEggType == Enums.EggType.penguin)
            _conEgg = Enums.EggType.crocodile;
        else if (m_con_view.m_selEggType == Enums.EggType.crocodile)
            _conEgg = Enums.EggType.dracon;
        else if (m_con_view.m_selEggType == Enums.EggType.dracon)
            _conEgg = Enums.EggType.ostrich;

        // The stamp is written only while it is still -1, so an egg already started keeps its own
        // time.
        if(_conEgg != Enums.EggType.none)
        if (m_dbFun.f_GetData(db_keys.f_GetDataFullKey(_conEgg, m_dbFun.m_dbKeys.k_egg_TimeLastUpdate)) == -1)
            m_dbFun.f_SetData(db_keys.f_GetDataFullKey(_conEgg, m_dbFun.m_dbKeys.k_egg_TimeLastUpdate), db_keys.f_GetDataTimeNow());
    }

    /// <summary>
    /// Splits seconds into days, hours and minutes; a zero hour or minute is printed as 00 only
    /// after a larger unit, e.g. 3605 gives "1h 00m 5s" and 45 gives "45s".
    /// </summary>
    string f_DisplayTime(int ticks)
    {
        string _time = string.Empty;
        int _rest = ticks;

        if (m_lang == Enums.LangType.en)
        {
            // day
            int _restDay = GetInteger(_rest, 86400);
            if (_restDay > 0)
                _time = _restDay.ToString() + "d ";
            _rest -= _restDay * 86400;

            // hour 
            int _restHour = GetInteger(_rest, 3600);
            if (_restHour > 0)
                _time += _restHour.ToString() + "h ";
            else
            {
                if(_time.Length > 0)
                    _time += "00h ";
            }
            _rest -= _restHour * 3600;

            // minute
            int _restMin = GetInteger(_rest, 60);
            if (_restMin > 0)
                _time += _restMin.ToString() + "m ";
            else
            {
                if (_time.Length > 0)
                    _time += "00m ";
            }
            _rest -= _restMin * 60;

            // secund
            _time += _rest.ToString() + "s";
        }
        else
        {
            // day
            int _restDay = GetInteger(_rest, 86400);
            // Same layout as the en branch, with Russian unit letters.
            if (_restDay > 0)
                _time = _restDay.ToString() + "д ";
            _rest -= _restDay * 86400;

            // hour 
            int _restHour = GetInteger(_rest, 3600);
            if (_restHour > 0)
                _time += _restHour.ToString() + "ч ";
            else
            {
                if (_time.Length > 0)
                    _time += "00ч ";
            }
            _rest -= _restHour * 3600;

            // minute
            int _restMin = GetInteger(_rest, 60);
            if (_restMin > 0)
                _time += _restMin.ToString() + "м ";
            else
            {
                if (_time.Length > 0)
                    _time += "00м ";
            }
            _rest -= _restMin * 60;

            // secund
            _time += _rest.ToString() + "с";
        }

        return _time;
    }

    int GetInteger(int _restTicks, int _step)
    {
        // Integer division drops the remainder, e.g. 7265 over 3600 gives 2.
        return (_restTicks / _step);
    }

}
