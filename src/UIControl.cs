/*
 * Forwards UI button events to PlayerControl and runs the skill cooldowns. A skill press disables
 * that button's collider, greys it and empties its bar. A coroutine then refills the bar each
 * fixed step until it reaches 1 and re-enables the button. Pause, resume, home and replay set the
 * time scale or load scenes.
 */
using UnityEngine;
using System.Collections;

public class UIControl : MonoBehaviour {

	public UI2DSprite _bar1;	
	public BoxCollider _box1;

	public UI2DSprite _bar2;	
	public BoxCollider _box2;

	public UI2DSprite _bar3;	
	public BoxCollider _box3;

	public UISprite bt1;
	public UISprite bt2;
	public UISprite bt3;

	public GameObject PauObj;
	
	public void MoveLeft(){
		PlayerControl.Instance.MoveLeft();
	}
	
	public void MoveRight(){
		PlayerControl.Instance.MoveRight();
	}
	
	public void OutMoveLeft(){
		PlayerControl.Instance.OutMoveLeft();
	}
	
	public void OutMoveRight(){
		PlayerControl.Instance.OutMoveRight();
	}

	public void Skill1(){
		PlayerControl.Instance.Skill1();

		_bar1.fillAmount = 0;
		_box1.enabled = false;
		bt1.color = new Color(.5f,.5f,.5f, .5f);

		StartCoroutine(countSkill1());
	}

	public void Skill2(){
		PlayerControl.Instance.Skill2();

		_bar2.fillAmount = 0;
		_box2.enabled = false;
		bt2.color = new Color(.5f,.5f,.5f, .5f);

		StartCoroutine(countSkill2());
	}

	public void Skill3(){
		PlayerControl.Instance.Skill3();

		_bar3.fillAmount = 0;
		_box3.enabled = false;
		bt3.color = new Color(.5f,.5f,.5f, .5f);

		StartCoroutine(countSkill3());
	}

	IEnumerator countSkill1(){
		yield return new WaitForFixedUpdate();

		// Filling at 0.2 per scaled second takes about 5 s. Skill2 at 0.08 takes 12.5 s, and
		// skill3 at 0.06 about 16.7 s. With timeScale 0, deltaTime is zero, so the bars do not
		// fill while paused.
		_bar1.fillAmount += 0.2f * Time.deltaTime;

		if(_bar1.fillAmount >= 1){
			_box1.enabled = true;
			bt1.color = new Color(1,1,1, 1);
		}else{
			// Each step starts a fresh coroutine rather than looping.
			StartCoroutine(countSkill1());
		}
	}

	IEnumerator countSkill2(){
		yield return new WaitForFixedUpdate();
		
		_bar2.fillAmount += 0.08f * Time.deltaTime;
		
		if(_bar2.fillAmount >= 1){
			_box2.enabled = true;
			bt2.color = new Color(1,1,1, 1);
		}else{
			StartCoroutine(countSkill2());
		}
	}

	IEnumerator countSkill3(){
		yield return new WaitForFixedUpdate();
		
		_bar3.fillAmount += 0.06f * Time.deltaTime;
		
		if(_bar3.fillAmount >= 1){
			_box3.enabled = true;
			bt3.color = new Color(1,1,1, 1);
		}else{
			StartCoroutine(countSkill3());
		}
	}

	public void AttackNor(){
		PlayerControl.Instance.AttackNormal();
	}

	public void OutAttackNormal(){
		PlayerControl.Instance.OutAttackNormal();
	}

	/// <summary>
	/// A time scale of 0 stops scaled movement and the cooldown fill until resume.
	/// </summary>
	public void OpenPause(){
		PauObj.SetActive(true);
		Time.timeScale = 0;

		AudioControl.Instance.OpenSound("button");
	}

	public void home(){
		// The menu's Start sets the time scale back to 1, which undoes a pause.
		Application.LoadLevel("menu");

		AudioControl.Instance.OpenSound("button");
	}

	public void resume(){
		PauObj.SetActive(false);
		Time.timeScale = 1;

		AudioControl.Instance.OpenSound("button");
	}

	public void replay(){
		// SpawnEnemy.Start resets the time scale to 1 in the reloaded scene.
		Application.LoadLevel("aaaaa");

		AudioControl.Instance.OpenSound("button");
	}
}
