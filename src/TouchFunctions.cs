/*
 * Handles the back key and single-touch input on a horizontal strip of egg icons. After Escape
 * shows an interstitial and is released, a 1.3 s countdown ends the session. A touch on an icon or
 * its background becomes a drag once it moves more than 8 pixels sideways, and the strip then
 * moves with it. Lifting without a drag is a tap that fades to the touched egg type's scene unless
 * that type is already selected. After a drag, a strip that ends past either screen bound slides
 * back.
 */
using UnityEngine;

public class TouchFunctions : MonoBehaviour {
	public GameObject view_down_IconItems;
	
	private float m_touch_deltaMaxInit=8,
	pointLeft	,	pointRigth;

	private bool m_touch_isInit,
	m_touch_isMove;
	
	private Vector2 m_touch_InitPos;

	private Vector3 m_touch_InitOR;

	private Enums.EggType m_eggType;

	Ray ray;
	RaycastHit hit;

	private ScenaFader m_sf;

	private Control_view m_contView;

	private Enums.AutoMove m_autoMove;
	private float timeExit = 1.3f;
	
	private bool exitApp = false;
	void Awake(){
		m_sf = GameObject.FindGameObjectWithTag("scenaFader").GetComponent<ScenaFader>();
		m_contView = GetComponent <Control_view> ();
	}
	
	void Start () {
		m_eggType = Enums.EggType.chicken;
		m_autoMove =Enums.AutoMove.none;
		// World x of the screen's left edge plus 0.021; the right bound mirrors it about x = 0.
		pointLeft = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x + 0.021f;
		pointRigth = -pointLeft;

		// Puts the strip at the bottom-left screen corner, 9 units in front of the camera.
		view_down_IconItems.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0,0,9));
    }

	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            if (!exitApp)
            {
                exitApp = true;
                ManagerGoogle.f_InterShow();
            }
        }
        else if (exitApp)
        {
            // This countdown runs only while Escape is no longer held.
            timeExit -= Time.deltaTime;
            if(timeExit < 0)
            {
                GAB.f_Track_Session(false);
                ManagerGoogle.f_InterQuit(m_contView.m_dbFun.f_GetData(m_contView.m_dbFun.m_dbKeys.k_isAdMob));
            }
        }

        if (Input.touchCount ==  1){
			Touch touch = Input.GetTouch(0);
			ray = Camera.main.ScreenPointToRay(touch.position);

			if (Physics.Raycast (ray, out hit,15)) {
				if( hit.collider.tag == "IconEggBg" || hit.collider.tag == "IconEgg"){

					if(m_touch_isInit == false){
						m_touch_InitPos = touch.position;
						m_touch_InitOR = view_down_IconItems.transform.position;
						m_touch_isInit = true;
						m_touch_isMove = false;

						if(hit.collider.tag == "IconEgg"){
							// A touch on the background keeps the egg type from an earlier icon
							// touch.
							m_eggType = hit.collider.GetComponent<IconEggId>().m_eggType;
                        }
					}else{
						if(m_touch_isMove == false){
							if( Mathf.Abs( m_touch_InitPos.x - touch.position.x) > m_touch_deltaMaxInit){
								m_touch_isMove = true;
							}
						}else{
							// World-space offset of the finger since the touch began, applied to x
							// only, so the strip tracks the finger one to one.
							Vector2 dif2 =  Camera.main.ScreenToWorldPoint(m_touch_InitPos) - Camera.main.ScreenToWorldPoint(touch.position) ;
							Vector3 posic  = m_touch_InitOR;
							posic.x =m_touch_InitOR.x - dif2.x ;
							view_down_IconItems.transform.position = posic;
						}
					}
				}
				
			}
		}else{
			// With pointLeft at -2.979, a drag that ends at x -2.5 slides left until x drops below
			// -2.979. With pointRigth at 2.979, a drag that ends at x 1.0 passes the 1.5 test and
			// slides right until x passes 1.179.
			if(m_touch_isInit == true && m_touch_isMove == true){
				if( pointLeft < view_down_IconItems.transform.position.x){
					m_autoMove = Enums.AutoMove.left;
				}else if ( pointRigth > (view_down_IconItems.transform.position.x + 1.5f) ){
					m_autoMove = Enums.AutoMove.rigth;
				}else{
					m_autoMove =Enums.AutoMove.none;
				}

				m_touch_isInit = false;
				m_touch_isMove = false;
			}else if(m_autoMove != Enums.AutoMove.none && m_touch_isInit == false ){
				if(m_autoMove == Enums.AutoMove.left){
					if(pointLeft <= view_down_IconItems.transform.position.x ){
						view_down_IconItems.transform.position -=  Vector3.MoveTowards(Vector3.zero,Vector3.right, Time.deltaTime* 2.5f);
					}else{
						m_autoMove = Enums.AutoMove.none;
					}
				}else if(m_autoMove == Enums.AutoMove.rigth){
					if(pointRigth >= (view_down_IconItems.transform.position.x +1.8f)  ){
						view_down_IconItems.transform.position +=  Vector3.MoveTowards(Vector3.zero,Vector3.right, Time.deltaTime* 2.5f);
					}else{
						m_autoMove = Enums.AutoMove.none;
					}
				}
			}else if( m_touch_isInit == true &&  m_touch_isMove == false){
				// A touch that lifted without passing the drag threshold counts as a tap.
				NextScena();
				m_touch_isInit = false;
				m_touch_isMove = false;
			}
		}

		if(m_autoMove == Enums.AutoMove.left && m_touch_isInit == false ){
			if(pointLeft <= view_down_IconItems.transform.position.x ){
				view_down_IconItems.transform.position -=  Vector3.MoveTowards(Vector3.zero,Vector3.right, Time.deltaTime* 2.1f);
			}else{
				m_autoMove = Enums.AutoMove.none;
			}
		}else if(m_autoMove == Enums.AutoMove.rigth && m_touch_isInit == false){
			if(pointRigth >= (view_down_IconItems.transform.position.x +1.8f)  ){
				view_down_IconItems.transform.position +=  Vector3.MoveTowards(Vector3.zero,Vector3.right, Time.deltaTime* 2.1f);
			}else{
				m_autoMove = Enums.AutoMove.none;
			}
		}

	}

	private void NextScena(){
		if(m_contView.m_selEggType != m_eggType){
			// The name passed matches ScenaFader_End below, which loads the chosen egg's scene.
			m_sf.f_ScenaFader("ScenaFader_End",gameObject);
		}
	}
	public void ScenaFader_End(){
		m_contView.f_LoadScenes3D(m_eggType);
	}

}
