/*
 * Menu scene controller. It resets the time scale, initialises Core and ads only on the first
 * Start, quits on Escape, and loads the game scene from Play.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using SDK.Api;
public class MenuControl : MonoBehaviour {

	/// <summary>
	/// The static count survives scene reloads, so returning to the menu does not initialise twice.
	/// </summary>
	static int count=0;
	// Use this for initialization
	static Core core = null;

	void Start () {
		Time.timeScale = 1;
		if(count==0)
		{
		core = new Core();
		core.init();

		if(Advertisement.isSupported)
						Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		count++;
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}



	public void Play(){

		AudioControl.Instance.OpenSound("button");

		Application.LoadLevel("aaaaa");
	}
}
