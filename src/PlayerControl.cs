/*
 * Player state machine driven by keys or UIControl buttons. Actions start only from idle or run
 * and set the attack state. The Check and Call methods deal damage through EnemyControl.hit or
 * hitSkill3, and OutAttack picks the next state from the held-button flags. Update moves the
 * player while running and clamps x to the range -6 to 6.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public static PlayerControl Instance;

	public Animator _ani;

	public enum status{
		idle,
		run,
		attack,
		wait
	};

	public status _stt;

	public float SpeedMove;

	public GameObject EffSkill1;

	public GameObject BulletSkill2;
	public Transform PosSkill2;

	public GameObject EffSkill3;

	public GameObject effhit;

	// Use this for initialization
	void Start () {
		Instance = this;

		Idle();
	}
	
	// Update is called once per frame
	void Update () {

		//test
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			MoveLeft();
		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow)){
			MoveRight();
		}
		
		if(Input.GetKeyUp(KeyCode.RightArrow)){
			OutMoveRight();
		}
		
		if(Input.GetKeyUp(KeyCode.LeftArrow)){
			OutMoveLeft();
		}
		
		if(Input.GetKeyDown(KeyCode.A)){
			AttackNormal();
		}

		if(Input.GetKeyUp(KeyCode.A)){
			OutAttackNormal();
		}
		
		if(Input.GetKeyDown(KeyCode.S)){
			Skill1();
		}

		if(Input.GetKeyDown(KeyCode.D)){
			Skill2();
		}

		if(Input.GetKeyDown(KeyCode.F)){
			Skill3();
		}
		//end test
		if(_stt == status.run){
			transform.Translate(Vector3.right * Time.smoothDeltaTime * SpeedMove);
		}

		// Keeps the player between -6 and 6 on x whatever the state.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -6f, 6f), transform.position.y, transform.position.z);

	}

	public void Idle(){
		_stt = status.idle;
		_ani.Play("idle", 0, 0);
	}

	/// <summary>
	/// Held-button flags let a release fall back to the other held direction, and let OutAttack
	/// repeat a held attack.
	/// </summary>
	bool _isClickRight;
	bool _isClickLeft;
	bool _isClickAttack;

	public void MoveLeft(){
		if(_stt == status.idle){			
			_ani.Play("run", 0, 0);
			_stt = status.run;
		}

		// Facing only changes from idle or run, so an attack keeps its direction.
		if(_stt == status.idle  ||  _stt == status.run)
			transform.eulerAngles = new Vector2(0,180);

		_isClickLeft = true;
	}

	public void MoveRight(){
		if(_stt == status.idle){			
			_ani.Play("run", 0, 0);
			_stt = status.run;
		}

		if(_stt == status.idle  ||  _stt == status.run)
			transform.eulerAngles = new Vector2(0,0);

		_isClickRight = true;
	}

	public void OutMoveRight(){
		if(_stt == status.run){
			// If left is still held, the player turns and keeps running instead of stopping.
			if(!_isClickLeft)
			{
				_ani.Play("idle", 0, 0);
				_stt = status.idle;
			}else{
				MoveLeft();
			}
		}
		_isClickRight = false;
	}

	public void OutMoveLeft(){
		if(_stt == status.run){
			if(!_isClickRight)
			{
				_ani.Play("idle", 0, 0);
				_stt = status.idle;
			}else{
				MoveRight();
			}
		}
		_isClickLeft = false;
	}

	/// <summary>
	/// Resolves the next state after an attack, in this order: held attack, then left, then right,
	/// else idle. The state is set to idle first because AttackNormal and the move methods only act
	/// from idle or run.
	/// </summary>
	public void OutAttack(){
		if(_isClickAttack){
			_stt = status.idle;
			AttackNormal();
		}else if(_isClickLeft){
			_stt = status.idle;
			MoveLeft();
		}else if(_isClickRight){
			_stt = status.idle;
			MoveRight();
		}else{
			Idle();
		}
	}

	public void OutAttackNormal(){
		_isClickAttack = false;
	}

	public void AttackNormal(){
		_isClickAttack = true;

		if(_stt == status.idle  ||  _stt == status.run){
			_stt = status.attack;
			
			_ani.Play("attack1", 0, 0);
		}

	}
	
	public void Skill1(){	
		if(_stt == status.idle  ||  _stt == status.run){
			EffSkill1.SetActive(true);
			_stt = status.attack;			
			_ani.Play("skill1", 0, 0);
		}
	}
	
	public void Skill2(){
		if(_stt == status.idle  ||  _stt == status.run){
			_stt = status.attack;			
			_ani.Play("skill2", 0, 0);
		}
	}

	public void CallBulletSkill2(){//animation

		GameObject bullet = (GameObject)Instantiate(BulletSkill2);
		bullet.transform.position = PosSkill2.position;

		AudioControl.Instance.OpenSound("skillplay2");

		// Bullet direction follows facing: 1 for a y rotation of 0, otherwise -1.
		if(transform.eulerAngles.y == 0){
			bullet.GetComponent<BulletSkil2Control>().Init(1);
		}else{
			bullet.GetComponent<BulletSkil2Control>().Init(-1);
		}
	}
	
	public void Skill3(){
		if(_stt == status.idle  ||  _stt == status.run){
			_stt = status.attack;			
			_ani.Play("skill3", 0, 0);
		}
	}

	public void CheckSkill3(){//animation
		EffSkill3.SetActive(true);
		AudioControl.Instance.OpenSound("skillplay");

		// 512 is 1 << 9, so only colliders on layer 9 count. Each tagged enemy within 4.5 units
		// takes 5 through hitSkill3.
		Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, 4.5f, 512);
		if(col.Length > 0){
			for(int i=0; i<col.Length; i++){
				if(col[i].gameObject.tag == "enemy"){
					col[i].gameObject.GetComponent<EnemyControl>().hitSkill3(5);
				}
			}
		}
	}//end checkskill3

	void CheckAttackNormal(){//animation

		AudioControl.Instance.OpenSound("PlayAttack");

		// transform.right flips with the 180° y rotation, so the 1.3-unit ray points the way the
		// player faces. Every tagged enemy it crosses takes 1 damage and gets a hit effect.
		RaycastHit2D[] hit = Physics2D.RaycastAll(transform.position, transform.right, 1.3f, 512);
		if(hit.Length > 0){
			for(int i=0; i<hit.Length; i++){
				if(hit[i].collider.gameObject.tag == "enemy"){
					hit[i].collider.gameObject.GetComponent<EnemyControl>().hit(1);

					GameObject eff = (GameObject)Instantiate(effhit);
					eff.transform.position = hit[i].collider.transform.position;
				}
			}//end for
		}//and if
	}//end check

	void CheckSkill1(){
		AudioControl.Instance.OpenSound("skillplay");

		// Area version of the normal attack: radius 3, same layer mask, 1 damage per tagged enemy.
		Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, 3, 512);
		if(col.Length > 0){
			for(int i=0; i<col.Length; i++){
				if(col[i].gameObject.tag == "enemy"){
					col[i].gameObject.GetComponent<EnemyControl>().hit(1);
				}
			}
		}
	}
}//end class
