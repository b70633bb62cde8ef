using UnityEngine;

/// <summary>
/// Skill 2 bullet: flies along x, hits the first enemy it reaches and is gone past the spawn line.
/// </summary>
public class BulletSkil2Control : MonoBehaviour {

	public float speed;

	public float dame;

	int _dir;

	// 1 flies right, -1 left.
	public void Init(int dir){
		_dir = dir;
	}

	// Update is called once per frame
	void Update () {
		Vector3 step = Vector3.right * (_dir * speed * Time.deltaTime);

		// Mask 512 is layer 9 only, as the hero's checks; hits come nearest first.
		RaycastHit2D[] hit = Physics2D.RaycastAll(transform.position, step, Mathf.Abs(step.x), 512);
		for(int i=0; i<hit.Length; i++){
			if(hit[i].collider.gameObject.tag == "enemy"){
				hit[i].collider.gameObject.GetComponent<EnemyControl>().hit(dame);
				Destroy(gameObject);
				return;
			}
		}

		transform.position += step;

		if(Mathf.Abs(transform.position.x) > 9.7f){
			Destroy(gameObject);
		}
	}
}
