/*
 * Keeps an NGUI hp bar over its enemy. It maps the anchor's world position to the screen with the
 * main camera, then back into the world through SpawnEnemy's UI camera. Init sets the bar full,
 * and ChangeBar sets the fill to the health fraction.
 */
using UnityEngine;

public class hpControl : MonoBehaviour {

	public Transform _par;

	public UISprite _bar;

	public void Init(Transform p){
		_par = p;

		_bar.fillAmount = 1;

		transform.position = ChangeToUI(_par);
	}

	public void ChangeBar(float value){
		_bar.fillAmount = value;
	}

	// Update is called once per frame
	void Update () {
		transform.position = ChangeToUI(_par);
	}

	Vector3 ChangeToUI(Transform trs){

		Vector3 screenPos = Camera.main.WorldToScreenPoint(trs.position);
		return SpawnEnemy.Instance.UICam.ScreenToWorldPoint(screenPos);

	}
}
