/*
 * Tags a button with its rate choice; f_Click returns that choice and dips the button to 0.98
 * scale for 0.13 s.
 */
using UnityEngine;
using System.Collections;

public class C_RateButtons : MonoBehaviour {
	public C_IsRate.RateButton me_rateBut;
	
	public C_IsRate.RateButton f_Click(){
		StartCoroutine(Scale());
		return me_rateBut;
	}
	
	private IEnumerator Scale(){
		transform.localScale = new Vector3(0.98f,0.98f,1);

		yield return new WaitForSeconds(0.13f);

		transform.localScale = Vector3.one;

	}
}
