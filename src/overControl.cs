/*
 * On enable, shows the final score, saves it under "best" in PlayerPrefs if higher, and shows the
 * best score. GetInt returns 0 when the key is absent.
 */
using UnityEngine;

public class overControl : MonoBehaviour {

	public UILabel _scoreText;
	public UILabel _bestText;

	void OnEnable(){
		_scoreText.text = string.Empty + SpawnEnemy.Instance.score;

		if(SpawnEnemy.Instance.score > PlayerPrefs.GetInt("best")){
			PlayerPrefs.SetInt("best", SpawnEnemy.Instance.score);
		}

		_bestText.text = string.Empty + PlayerPrefs.GetInt("best");
	}
}
