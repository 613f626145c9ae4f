using UnityEngine;
using System.Collections;

/// <summary>
/// Fades a full-screen black sprite in, sends the method to the target once the screen is black,
/// then fades it out.
/// </summary>
public class ScenaFader : MonoBehaviour {
	public tk2dSprite _sprite;
	// alpha per second
	public float _speed = 3f;

	private bool m_isFade;

	/// <summary>
	/// A request made while a fade runs is dropped.
	/// </summary>
	public void f_ScenaFader(string _method, GameObject _target){
		if(m_isFade == false){
			StartCoroutine(Fade(_method,_target));
		}
	}

	private IEnumerator Fade(string _method, GameObject _target){
		m_isFade = true;
		float _alpha = 0;
		while(_alpha < 1){
			_alpha = Mathf.Clamp01(_alpha + Time.deltaTime * _speed);
			_sprite.color = new Color(0,0,0,_alpha);
			yield return null;
		}

		_target.SendMessage(_method);

		while(_alpha > 0){
			_alpha = Mathf.Clamp01(_alpha - Time.deltaTime * _speed);
			_sprite.color = new Color(0,0,0,_alpha);
			yield return null;
		}
		m_isFade = false;
	}
}
