/*
 * Health of the defended target. Each hit plays an animation and shows one ngoc object for each
 * remaining point, up to seven. At zero or below it shows an ad if one is ready, opens the Over
 * panel and stops game time.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class FinishControl : MonoBehaviour {

	public static FinishControl Instance;

	public Animator _ani;

	public float hp;

	public GameObject Over;

	[HideInInspector]
	public float _hp;

	public GameObject[] ngoc;

	// Use this for initialization
	void Start () {
		_hp = hp;

		Instance = this;
	}

	void ChagntoNormal(){
		_ani.Play("finsih", 0, 0);
	}

	public void hit(float _dame){
		_hp -= _dame;

		_ani.Play("hit", 0, 0);

		// Needs at least seven ngoc entries. With _hp 4.5, indices 0 to 4 pass i < 4.5 and stay
		// active, while 5 and 6 are hidden.
		for(int i=0; i<7; i++){
			if(i < _hp){
				ngoc[i].SetActive(true);
			}else{
				ngoc[i].SetActive(false);
			}
		}

		if(_hp <= 0){
			if(Advertisement.IsReady()){
				Advertisement.Show();
			}
			Over.SetActive(true);
			Time.timeScale = 0;			
		}
	}
}
