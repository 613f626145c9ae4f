using UnityEngine;

/// <summary>
/// Opens one egg at a time: its model and egg, the name sprite and the "open" and "x2" buttons.
/// </summary>
public class Control_view : MonoBehaviour {
	// in scene, by egg type from chicken to ostrich
	public GameObject[] _models;
	public GameObject[] _eggs;
	public GameObject _butOpen;
	public GameObject _butX2;
	public GameObject _hatch;
	public tk2dSprite _eggName;

	[HideInInspector]
	public db_fun m_dbFun;

	[HideInInspector]
	public Enums.EggType m_selEggType;

	private TimeEnd m_timeEnd;
	private string m_lang;

	void Awake(){
		m_dbFun = GetComponent<db_fun>();
		m_timeEnd = GetComponent<TimeEnd>();
	}

	void Start(){
		// db_start stores the language as the LangType name.
		m_lang = m_dbFun.f_GetDataName(m_dbFun.m_dbKeys.k_language);
		m_timeEnd.f_SetLanguage((Enums.LangType)System.Enum.Parse(typeof(Enums.LangType), m_lang));

		f_LoadScenes3D(Enums.EggType.chicken);
	}

	/// <summary>
	/// Stops the previous egg's timer and hides it, then starts the process of the new one.
	/// </summary>
	public void f_LoadScenes3D(Enums.EggType _eggType){
		m_timeEnd.f_stopProcess();
		if(m_selEggType != Enums.EggType.none){
			_models[(int)m_selEggType - 1].SetActive(false);
			_eggs[(int)m_selEggType - 1].SetActive(false);
		}
		_hatch.SetActive(false);

		m_selEggType = _eggType;
		m_timeEnd.f_startProcess(_eggType, _models[(int)_eggType - 1], _eggs[(int)_eggType - 1]);
	}

	/// <summary>
	/// The sprite is the language plus the stored name, e.g. "ru" + "_chiken".
	/// </summary>
	public void f_UpdateName(string _name){
		_eggName.SetSprite(m_lang + _name);
	}

	public void f_Check_isOpen(bool _isShow){
		_butOpen.SetActive(_isShow);
	}

	public void f_Check_isX2(bool _isShow){
		_butX2.SetActive(_isShow);
	}

	/// <summary>
	/// Shows the broken shell where the hatched egg was.
	/// </summary>
	public void f_DestroyEgg(){
		_hatch.transform.position = _eggs[(int)m_selEggType - 1].transform.position;
		_hatch.SetActive(true);
	}
}
