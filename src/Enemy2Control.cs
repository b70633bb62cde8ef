/*
 * Enemy variant whose choices depend on its distance from world x = 0: it switches to attacking
 * within DistanceAttack and jumps once when it reaches DistanceJump. DoUpdate makes those choices
 * only while running on the ground, and the base DoUpdate moves it. While it is airborne, the
 * shadow follows its x at the height saved on the last ground contact. Landing clears _isJump and
 * picks Attack or Run by distance. Run, Attack and Jump each check _hp first; a dead enemy gets
 * the die animation, zero velocity, the "nothing" layer and the finish state instead.
 */
using UnityEngine;

public class Enemy2Control : EnemyControl {
	public float DistanceAttack;

	public Transform ShadowObj;
	private Vector3 posShadow;

	public float DistanceJump;
	public Vector2 forceJump;

	// Use this for initialization
	protected override void DoStart () {
		base.DoStart();
		Run();
	}
	
	// Update is called once per frame
	protected override void DoUpdate () {
		base.DoUpdate();

		if(_stt == status.run  &&  _isMove &&  !_isJump ){
			//tan cong
			if(Mathf.Abs(transform.position.x) <= DistanceAttack){
				Attack();
			}

			//nhay cat
			if(Mathf.Abs(transform.position.x) - DistanceJump <= speedMove * Time.smoothDeltaTime){
				if(Mathf.Abs(transform.position.x) - DistanceJump >= 0  &&  !_isJump){

					Jump();					
				}				
			}
		}//end if status.run && ismove && !isjump


		// posShadow is only written on ground contact, so before the first landing its y is zero.
		if(_isJump){
			ShadowObj.position = new Vector2(transform.position.x, posShadow.y);
		}
	}

	void Jump(){
		if(_hp <= 0){
			_ani.Play("die", 0, 0);
			_rig.velocity = Vector2.zero;
			gameObject.layer = LayerMask.NameToLayer("nothing");
			_stt = status.finish;
			return;
		}

		_isJump = true;

		_ani.Play("jump", 0 , 0);

		//bay nhay
		if(transform.eulerAngles.y == 0){
			_rig.velocity = forceJump;
		}else{
			_rig.velocity = new Vector2(-forceJump.x, forceJump.y);
		}
	}	

	void OutHit(){

		// In the air, the state is set to attack so the landing handler, which skips only hit and
		// finish, re-picks Attack or Run on touchdown.
		if(!_isJump){			
			if(Mathf.Abs(transform.position.x) <= DistanceAttack){
				Attack();
			}else{
				Run();
			}

		}else{
			_stt = status.attack;
		}
	}

	void OutHitSkill3(){
		// A dead enemy dies here even in the air; a live one in the air waits for the landing.
		if(!_isJump  ||  _hp <= 0){
			if(_hp > 0){
				// Clears the knockback velocity that the base hitSkill3 applies.
				_rig.velocity = Vector2.zero;
				
				if(Mathf.Abs(transform.position.x) <= DistanceAttack){
					Attack();
				}else{
					Run();
				}
				
			}else{			
				_ani.Play("die", 0, 0);
				AudioControl.Instance.OpenSound("die");
				_rig.velocity = Vector2.zero;
				gameObject.layer = LayerMask.NameToLayer("nothing");
				_stt = status.finish;
			}
		}else{
			_stt = status.attack;
		}
	}//end outhitskill3

	void Run(){
		if(_hp <= 0){
			_ani.Play("die", 0, 0);
			_rig.velocity = Vector2.zero;
			gameObject.layer = LayerMask.NameToLayer("nothing");
			_stt = status.finish;
			return;
		}

		_stt = status.run;
		_ani.Play("run", 0, 0);							  
	}

	void Attack(){
		if(_hp <= 0){
			_ani.Play("die", 0, 0);
			_rig.velocity = Vector2.zero;
			gameObject.layer = LayerMask.NameToLayer("nothing");
			_stt = status.finish;
			return;
		}

		_stt = status.attack;		
		_ani.Play("attack", 0, 0);
	}

	/// <summary>
	/// The finish state makes base hit and hitSkill3 ignore further damage and stops DoUpdate from
	/// moving it.
	/// </summary>
	void Finish(){
		gameObject.layer = LayerMask.NameToLayer("nothing");

		_stt = status.finish;		
	}

	void DestroyThis(){
		Destroy(gameObject);
		// The base class destroys the hp bar on death, so the bar may already be gone here.
		if(_hpControl != null)
			Destroy(_hpControl.gameObject);
	}

	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag == "ground"){

			_isJump = false;

			posShadow = ShadowObj.position;			

			if(_stt != status.hit  &&  _stt != status.finish){
				_stt = status.finish;
				
				if(Mathf.Abs(transform.position.x) <= DistanceAttack){
					Attack();
				}else{
					Run();
				}
			}//nhay chuyen trang thai
		}
	}//end oncollisionenter
}//end class
