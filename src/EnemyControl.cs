/*
 * Base enemy behaviour: Start copies the maximum hp into _hp, and Update moves the enemy while it
 * is running. hit and hitSkill3 subtract damage, update the hp bar with the remaining fraction
 * and, on death, destroy the bar and add score to SpawnEnemy. SpawnEnemy assigns _hpControl after
 * instantiating the enemy, so the damage paths expect it to be set. Once _stt is finish, further
 * damage is ignored.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour {
	public Rigidbody2D _rig;
	public Animator _ani;

	public float hp;
	public float dame;
	public float speedMove;

	public bool _isMove;

	public bool _isForceSkill3;

	protected bool _isJump;

	public enum status{
		run,
		hit,
		attack,
		finish
	};

	/// <summary>
	/// Current health; hp is the maximum. The bar shows _hp/hp, for example 2/5 = 0.4.
	/// </summary>
	public float _hp;

	public Transform PosBar;
	public hpControl _hpControl;

	public status _stt;

	// Use this for initialization
	void Start () {
		DoStart();
	}
	
	protected virtual void DoStart(){
		_hp = hp;
	}

	// Update is called once per frame
	void Update () {
		DoUpdate();
	}




	protected virtual void DoUpdate(){
		if(_stt == status.run   &&   _isMove  &&  !_isJump){
			// Translate works in local space, so an enemy rotated 180° about y moves left.
			transform.Translate(Vector3.right * speedMove * Time.smoothDeltaTime); 
		}
	}



	public virtual void hit(float _dame){
		if(_stt != status.finish){

			AudioControl.Instance.OpenSound("attack1");

			_hp -= _dame;		
			_rig.velocity = Vector2.zero;

			if(_hp > 0){
				_stt = status.hit;
				_ani.Play("hit", 0, 0);
				_hpControl.ChangeBar(_hp/hp);
			}else{
				_stt = status.finish;
				Destroy(_hpControl.gameObject);
				_ani.Play("die", 0, 0);

				AudioControl.Instance.OpenSound("die");

				gameObject.layer = LayerMask.NameToLayer("nothing");
				// The cast applies before the multiply: hp 3.7 gives 3 * 10 = 30 points.
				SpawnEnemy.Instance.ChangeSoce((int)hp*10);
			}
		}		
	}

	public virtual void hitSkill3(float _dame){
		// With _isForceSkill3 set, the enemy is knocked back at four times speedMove, away from
		// the way it faces. For example, facing right with speedMove 2 it gets velocity -8.
		if(_isForceSkill3){
			if(_stt != status.finish){

				AudioControl.Instance.OpenSound("attack1");

				if(transform.eulerAngles.y == 0){
					_rig.velocity = new Vector2(4 * -speedMove, 0); 
				}else{
					_rig.velocity = new Vector2(4 * speedMove, 0);
				}
				
				_ani.Play("hitskill3");
				
				
				_hp -= _dame;		
				
				if(_hp > 0){
					_hpControl.ChangeBar(_hp/hp);
					_stt = status.hit;
				}else{
					_stt = status.finish;
					SpawnEnemy.Instance.ChangeSoce((int)hp*10);
					Destroy(_hpControl.gameObject);
				}
			}//end if != finish
		}else{
			if(_stt != status.finish){
				_hp -= _dame;		
				
				AudioControl.Instance.OpenSound("attack1");
				
				if(_hp > 0){
					_hpControl.ChangeBar(_hp/hp);
					_stt = status.hit;
					_ani.Play("hit", 0, 0);
				}else{
					_stt = status.finish;
					AudioControl.Instance.OpenSound("die");
					
					_ani.Play("die", 0, 0);
					SpawnEnemy.Instance.ChangeSoce((int)hp*10);
					Destroy(_hpControl.gameObject);
					gameObject.layer = LayerMask.NameToLayer("nothing");
				}
			}			
		}//end if isforce
	}
	
	void CheckAttack(){

		// Deals this enemy's dame to the defended target.
		FinishControl.Instance.hit(dame);

		AudioControl.Instance.OpenSound("chem");
	}
	
}//end class
