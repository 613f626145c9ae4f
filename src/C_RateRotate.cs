/*
 * Spins the object about the negative z axis at 89.89 degrees per second.
 */
using UnityEngine;

public class C_RateRotate : MonoBehaviour {

	private void Update () {
		transform.Rotate(Vector3.back  * Time.deltaTime * 89.89f);
	}
}
