/*
 * Drives the main menu: pulsing Play and More buttons, the menu music, and an object named Plan
 * that drifts while GameManager.Instance.b_Plan is set. The Play and More handlers act only while
 * GameManager.Instance.isPlayStart is false.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		GameManager.Instance.b_Plan = true;
		// Play
		iTween.ScaleTo(GameObject.Find("Play"), iTween.Hash("Scale", new Vector3(1.2f, 1.2f,0), "time", 0.5f, "easetype", iTween.EaseType.spring,
		                                                       "looptype", iTween.LoopType.pingPong));

		// More
		iTween.ScaleTo(GameObject.Find("More"), iTween.Hash("Scale", new Vector3(0.8f, 0.8f,0), "time", 0.5f, "easetype", iTween.EaseType.linear,
		                                                    "looptype", iTween.LoopType.pingPong));


		// Starts the music only if it is not already playing, so returning to the menu does not
		// restart it.
		if(!GameObject.Find("MainSound").GetComponent<AudioSource>().isPlaying) {
		
			GameObject.Find("MainSound").GetComponent<AudioSource>().Play();
		}

		GameObject.Find("Particle System").GetComponent<Renderer>().sortingOrder = 12;

	}
	
	// Update is called once per frame
	void Update () {

		// Each frame picks a new integer target (x from 3 to 7, y from 5 to 7, since the upper
		// bound is excluded) and moves Plan a fraction of deltaTime*0.5 toward it. Vector3
		// equality is approximate, and a match clears b_Plan, which stops the drift.
		if (GameManager.Instance.b_Plan) {
						int xposition = Random.Range(3, 8);
						int yposition = Random.Range(5, 8);

						Vector3 target = new Vector3 (xposition, yposition, 0);
			GameObject.Find("Plan").transform.position = Vector3.Lerp(GameObject.Find("Plan").transform.position, target, Time.deltaTime * 0.5f);

						if (GameObject.Find("Plan").transform.position == target) {
								Debug.Log ("update work perfeect");
								GameManager.Instance.b_Plan = false;

						} 
				} 
	}

	void PlayBtn() {
	
		if(!GameManager.Instance.isPlayStart) {
				Application.LoadLevel(Application.loadedLevel+1);
				GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
		}

	}

	void MoreBtn() {

		if(!GameManager.Instance.isPlayStart) {
				// Opens an external store page outside the game.
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
				GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
	}
	}
}
