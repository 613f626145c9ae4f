/*
 * Shows a rate prompt that grows from zero scale when the saved isRate value is 0, while a first
 * run only creates the key as 0 and destroys the prompt. Clicks on rateBut colliders ask
 * C_RateButtons for their choice, and either choice shrinks the prompt and destroys it. m_status
 * lets one Scale run at a time, and a call made meanwhile does nothing.
 */
using UnityEngine;
using System.Collections;

public class C_IsRate : MonoBehaviour {
	private Transform m_trans;
	private bool m_status;

	public enum RateButton{
		open,
		close
	}

	private void Start(){
		m_trans= transform;

		m_trans.localScale = new Vector3(0,0,1);

		if(!PlayerPrefs.HasKey("isRate")){
			PlayerPrefs.SetInt("isRate",0);
			GameObject.Destroy(gameObject);
		}else if(PlayerPrefs.GetInt("isRate") == 0){
			StartCoroutine(Scale(1));
		}
	}

	private void Update(){
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 50f)) {
				if(hit.collider.CompareTag("rateBut")) {
					if( hit.collider.GetComponent<C_RateButtons>().f_Click() == C_IsRate.RateButton.open){
						f_ClickRate_OK();
					}else{
						f_ClickRate_Cancel();
					}
				}
			}
		}
	}
	
	public void f_ClickRate_OK(){
		// -1 matches neither branch in Start, so on later runs the prompt stays at zero scale.
		PlayerPrefs.SetInt("isRate",-1);
		ManagerGoogle.f_AssessYourGoogle();
		f_ClickRate_Cancel();
	}
	
	public void f_ClickRate_Cancel(){
		StartCoroutine( Scale(0));
	}

	private IEnumerator Scale(float _to){
		if(m_status == false)
		{

			m_status = true;

			Vector3 _toVec = new Vector3(_to,_to,1);
			print("do");
			// x and y move together along a diagonal 1.41 long, so at 1.21 per second 0 to 1 takes
			// about 1.17 s.
			while(Vector3.Distance(m_trans.localScale,_toVec) > 0.01f){
				print("end");
				m_trans.localScale = Vector3.MoveTowards(m_trans.localScale,_toVec,Time.deltaTime * 1.21f);
				yield return null;
			}

			// Snap to the exact target, since the loop stops as soon as it is within 0.01.
			m_trans.localScale =_toVec;
			if(_to == 0){
				GameObject.Destroy(gameObject);
			}

			m_status = false;
		}
	}
}
