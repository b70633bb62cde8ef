/*
 * Spawns enemies endlessly and tracks score. Each spawn waits 1–2 seconds, picks an enemy prefab
 * index from the active list and enters from a random side. It then attaches an NGUI hp bar that
 * follows the enemy. Raising the score past thresholds swaps in later lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnEnemy : MonoBehaviour {

	public static SpawnEnemy Instance;

	public GameObject[] Enemy;

	public Camera UICam;
	public GameObject _hpObj;

	public GameObject UiR;

	/// <summary>
	/// Each list holds indices into Enemy and must be non-empty when active.
	/// </summary>
	public List<int> List1E;
	public List<int> List2E;
	public List<int> List3E;
	public List<int> List4E;
	public List<int> List5E;
	public List<int> List6E;
	public List<int> List7E;

	private List<int> ListE;

	public int score;
	public UILabel _scoreText;

	// Use this for initialization
	void Start () {
		Instance = this;

		Time.timeScale = 1;

		ListE = List1E;
		score = 0;
		StartCoroutine(Spawn1());
	}
	
	IEnumerator Spawn1(){
		yield return new WaitForSeconds(Random.Range(1f, 2f));

		// The int overload of Random.Range excludes the maximum, so the result is a valid index
		// from 0 to Count-1.
		GameObject E = (GameObject)Instantiate(Enemy[ListE[Random.Range(0, ListE.Count)]]);
		// Gives 0 or 1, an even chance of entering at -9.7 facing right or at 9.7 facing left.
		if(Random.Range(0, 2) == 0){
			E.transform.position = new Vector2(-9.7f, transform.position.y);//point left
			E.transform.eulerAngles = Vector2.zero;//diform to right
		}else{
			E.transform.position = new Vector2(9.7f, transform.position.y);//point right
			E.transform.eulerAngles = new Vector2(0,180);//diform to left
		}


		GameObject hpbar = NGUITools.AddChild(UiR, _hpObj);
		hpControl h = hpbar.GetComponent<hpControl>();
		h.Init(E.GetComponent<EnemyControl>().PosBar);

		E.GetComponent<EnemyControl>()._hpControl = h;

		// Starting a new coroutine each time keeps the spawn loop running.
		StartCoroutine(Spawn1());
	}

	public void ChangeSoce(int _sco){
		score += _sco;
		_scoreText.text = string.Empty + score;

		// Thresholds are checked from the highest down, so a score of 900 selects List4E. At 100
		// or less the list is left as it is.
		if(score > 5000){
			ListE = List7E;
		}else if(score > 3000){
			ListE = List6E;
		}else if(score > 1500){
			ListE = List5E;
		}else if(score > 800){
			ListE = List4E;
		}else if(score > 300){
			ListE = List3E;
		}else if(score > 100){
			ListE = List2E;
		}

	}//end soce
}
