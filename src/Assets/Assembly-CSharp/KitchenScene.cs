/*
 * Runs a kitchen scene as a fixed sequence: milk jug, egg bowl, ChessBowl, beans bowl, then the
 * spoon. Each item pulses and gets a Drag component, and its public handler moves and tilts it
 * into place. iTween callbacks, called by name on this object, then play its fill animation, send
 * it off to x 7 and prepare the next item. Destroying the Drag and Collider of each used item
 * keeps it from being handled again. The BeansLayer sprite animation finishing reveals Next, and
 * NextBtn shows an interstitial before loading the next scene.
 */
using UnityEngine;
using System.Collections;

public class KitchenScene : MonoBehaviour {

	
	// Use this for initialization
	void Start () {

		// A sorting order of 12 draws the milk particles above the scene sprites.
		GameObject.Find("MilkAnimation").GetComponent<Renderer>().sortingOrder = 12;

		iTween.ScaleTo(GameObject.Find("MilkJug"), iTween.Hash("Scale", new Vector3(1.1f, 1.1f,0), "time", 0.5f, "easetype", iTween.EaseType.spring,
		                                                       "looptype", iTween.LoopType.pingPong));
		GameObject.Find("Particle System").GetComponent<Renderer>().sortingOrder = 12;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(Application.loadedLevel-1);
			// This call still runs, since it follows the load request in the same method.
			AdsHandler.Instance.InitializeAdmobInterstitial();

		}

	
	}

	/// <summary>
	/// The tilt waits 0.5s, the length of the move, so the jug tilts 80 degrees only after it
	/// arrives, and MilkAnimation then starts the pour.
	/// </summary>
	public void Milk () {

		iTween.MoveTo(GameObject.Find("MilkJug"), iTween.Hash("x", -0.2618616f,"y",0.8127005f,"easetype", iTween.EaseType.linear, "time", 0.5f));
		iTween.RotateTo(GameObject.Find("MilkJug"), iTween.Hash("rotation",new Vector3(0,0,80f),"time",0.5f,"delay" ,0.5f, "oncomplete","MilkAnimation", "oncompletetarget",gameObject)); 

		Destroy(GameObject.Find("MilkJug").GetComponent<Drag>());
		Destroy(GameObject.Find("MilkJug").GetComponent<Collider>());
	}

	void MilkAnimation () {
	
		// MilkJugLayer grows to full size over 2s while the particles and sound play;
		// MilkAnimationStop runs when the growth ends.
		iTween.ScaleTo(GameObject.Find("MilkJugLayer"), iTween.Hash("scale",new Vector3(1,1,1),"time",2f, "easetype", iTween.EaseType.linear, "oncomplete", "MilkAnimationStop","oncompletetarget",gameObject));

		GameObject.Find("MilkAnimation").GetComponent<ParticleSystem>().Play();
		GameObject.Find("milkSound").GetComponent<AudioSource>().Play();
		

	}

	void MilkAnimationStop () {

		iTween.RotateTo(GameObject.Find("MilkJug"), iTween.Hash("rotation", new Vector3(0,0,0), "time", 0.3f));

		// The move is delayed 0.3s, the length of the righting rotation, so the jug leaves
		// upright; EggBowlScale then hands control to the egg bowl.
		iTween.MoveTo(GameObject.Find("MilkJug"), iTween.Hash("x", 7f, "easetype", iTween.EaseType.linear, "time", 0.5f,"delay",0.3f, "oncomplete", "EggBowlScale", "oncompletetarget", gameObject));
	
	}

	void EggBowlScale () {

		iTween.ScaleTo(GameObject.Find("EggBowl"), iTween.Hash("Scale", new Vector3(1.1f, 1.1f,0), "time", 0.5f, "easetype", iTween.EaseType.spring,
		                                                       "looptype", iTween.LoopType.pingPong));
		// The egg bowl becomes draggable only here, after the milk step, which keeps the order of
		// the steps.
		GameObject.Find("EggBowl").AddComponent<Drag>();
	}


	/// <summary>
	/// Same pattern as Milk, but with a 70 degree tilt at y 0.1741238, and EggAnimation as the
	/// callback.
	/// </summary>
	public void EggBowlRotate () {
	
		iTween.MoveTo(GameObject.Find("EggBowl"), iTween.Hash("x", -0.2618616f,"y",0.1741238f,"easetype", iTween.EaseType.linear, "time", 0.5f));
		iTween.RotateTo(GameObject.Find("EggBowl"), iTween.Hash("rotation",new Vector3(0,0,70f),"time",0.5f,"delay" ,0.5f, "oncomplete","EggAnimation",
	                                                        "oncompletetarget",gameObject)); 
		
		Destroy(GameObject.Find("EggBowl").GetComponent<Drag>());
		Destroy(GameObject.Find("EggBowl").GetComponent<Collider>());
	}

	void EggAnimation () {

		// EggLayer grows as Egg shrinks to zero over the same 2s, so the contents seem to move
		// from the bowl into the target.
		iTween.ScaleTo(GameObject.Find("EggLayer"), iTween.Hash("scale",new Vector3(1,1,1),"time",2f, "easetype", iTween.EaseType.linear,"oncomplete", "EggAnimationStop","oncompletetarget",gameObject));
		iTween.ScaleTo(GameObject.Find("Egg"), iTween.Hash("scale",new Vector3(0,0,1),"time",2f, "easetype", iTween.EaseType.linear));
	}

	void EggAnimationStop () {

		iTween.RotateTo(GameObject.Find("EggBowl"), iTween.Hash("rotation", new Vector3(0,0,0), "time", 0.3f));

		// After the 0.3s righting rotation the bowl leaves to x 7, and ChessBowlScale then sets up
		// the next item.
		iTween.MoveTo(GameObject.Find("EggBowl"), iTween.Hash("x", 7f, "easetype", iTween.EaseType.linear, "time", 0.5f,"delay",0.3f, "oncomplete", "ChessBowlScale", "oncompletetarget", gameObject));

	}

	void ChessBowlScale () {

		iTween.ScaleTo(GameObject.Find("ChessBowl"), iTween.Hash("Scale", new Vector3(1.1f, 1.1f,0), "time", 0.5f, "easetype", iTween.EaseType.spring,
		                                                       "looptype", iTween.LoopType.pingPong));
		GameObject.Find("ChessBowl").AddComponent<Drag>();
	}

	/// <summary>
	/// Same move, tilt and cleanup as EggBowlRotate, but for ChessBowl, leading to ChessAnimation.
	/// </summary>
	public void ChessBowlRotate () {
		
		iTween.MoveTo(GameObject.Find("ChessBowl"), iTween.Hash("x", -0.2618616f,"y",0.1741238f,"easetype", iTween.EaseType.linear, "time", 0.5f));
		iTween.RotateTo(GameObject.Find("ChessBowl"), iTween.Hash("rotation",new Vector3(0,0,70f),"time",0.5f,"delay" ,0.5f, "oncomplete","ChessAnimation",
		                                                        "oncompletetarget",gameObject)); 
		
		Destroy(GameObject.Find("ChessBowl").GetComponent<Drag>());
		Destroy(GameObject.Find("ChessBowl").GetComponent<Collider>());
	}

	void ChessAnimation () {

		
		// Grows ChessLayer and shrinks Chess over the same 2s, then ChessAnimationStop.
		iTween.ScaleTo(GameObject.Find("ChessLayer"), iTween.Hash("scale",new Vector3(1,1,1),"time",2f, "easetype", iTween.EaseType.linear,"oncomplete", "ChessAnimationStop","oncompletetarget",gameObject));
		iTween.ScaleTo(GameObject.Find("Chess"), iTween.Hash("scale",new Vector3(0,0,1),"time",2f, "easetype", iTween.EaseType.linear));
	}

	void ChessAnimationStop () {
		
		iTween.RotateTo(GameObject.Find("ChessBowl"), iTween.Hash("rotation", new Vector3(0,0,0), "time", 0.3f));

		iTween.MoveTo(GameObject.Find("ChessBowl"), iTween.Hash("x", 7f, "easetype", iTween.EaseType.linear, "time", 0.5f,"delay",0.3f, "oncomplete", "BeansBowlScale", "oncompletetarget", gameObject));
		
	}
	
	void BeansBowlScale () {
		
		iTween.ScaleTo(GameObject.Find("BeansBowl"), iTween.Hash("Scale", new Vector3(1.1f, 1.1f,0), "time", 0.5f, "easetype", iTween.EaseType.spring,
		                                                        "looptype", iTween.LoopType.pingPong));
		GameObject.Find("BeansBowl").AddComponent<Drag>();
	}

	/// <summary>
	/// Same pattern for BeansBowl, leading to BeansAnimation.
	/// </summary>
	public void BeansBowlRotate () {
		
		iTween.MoveTo(GameObject.Find("BeansBowl"), iTween.Hash("x", -0.2618616f,"y",0.1741238f,"easetype", iTween.EaseType.linear, "time", 0.5f));
		iTween.RotateTo(GameObject.Find("BeansBowl"), iTween.Hash("rotation",new Vector3(0,0,70f),"time",0.5f,"delay" ,0.5f, "oncomplete","BeansAnimation",
		                                                          "oncompletetarget",gameObject)); 
		
		Destroy(GameObject.Find("BeansBowl").GetComponent<Drag>());
		Destroy(GameObject.Find("BeansBowl").GetComponent<Collider>());
	}

	void BeansAnimation () {
		
		
		iTween.ScaleTo(GameObject.Find("BeansLayer"), iTween.Hash("scale",new Vector3(1,1,1),"time",2f, "easetype", iTween.EaseType.linear,"oncomplete", 
		                                                          "BeansAnimationStop","oncompletetarget",gameObject));
		iTween.ScaleTo(GameObject.Find("Bean"), iTween.Hash("scale",new Vector3(0,0,1),"time",2f, "easetype", iTween.EaseType.linear));
	}
	
	void BeansAnimationStop () {

		iTween.RotateTo(GameObject.Find("BeansBowl"), iTween.Hash("rotation", new Vector3(0,0,0), "time", 0.3f));
		
		// The last bowl's exit calls SpoonCall in place of another bowl step.
		iTween.MoveTo(GameObject.Find("BeansBowl"), iTween.Hash("x", 7f, "easetype", iTween.EaseType.linear, "time", 0.5f,"delay",0.3f, "oncomplete", "SpoonCall", 
		                                                        "oncompletetarget", gameObject));


	}


	/// <summary>
	/// Slides the spoon in to x 2 and makes it draggable; the spoon has no collider removed, so it
	/// stays usable for spoonHandler.
	/// </summary>
	void SpoonCall () {

		iTween.MoveTo(GameObject.Find("Spoon"), iTween.Hash("x", 2f,"easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "", 
		                                                      "oncompletetarget", gameObject));
		GameObject.Find("Spoon").AddComponent<Drag>();

	}

	/// <summary>
	/// Brings the spoon to the starting point (-0.58, -0.5) of its stirring path before SpoonMoves
	/// begins.
	/// </summary>
	public void spoonHandler () {

		iTween.MoveTo(GameObject.Find("Spoon"), iTween.Hash("x",-0.58f, "y", -0.5f, "easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "SpoonMoves", 
		                                                    "oncompletetarget", gameObject));

	}

	void SpoonMoves () {

		// Ping-ponging between x -0.58 and -1.66 gives an endless stir, which ends only when
		// StopSpoon stops it.
		iTween.MoveTo(GameObject.Find("Spoon"), iTween.Hash("x", -1.66f, "y", -0.5f, "easetype", iTween.EaseType.linear, "time", 0.5f, "looptype", 
		                                                    iTween.LoopType.pingPong));

		GameObject.Find("BeansLayer").GetComponent<tk2dSpriteAnimator>().Play();
		// Assigning the handler replaces any earlier one, so StopSpoon is the only reaction when
		// the beans animation ends.
		GameObject.Find("BeansLayer").GetComponent<tk2dSpriteAnimator>().AnimationCompleted = StopSpoon;

	}

	/// <summary>
	/// Stops the spoon's MoveTo tweens first, because the ping-pong loop never ends on its own. It
	/// then hides the spoon and shows the pulsing Next button with sound and particles.
	/// </summary>
	void StopSpoon (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {

		iTween.Stop(GameObject.Find("Spoon"), "MoveTo");
		GameObject.Find("Spoon").SetActive(false);

		
		iTween.MoveTo(GameObject.Find("Next"), iTween.Hash("x", 3.3f, "easetype", "Spring", "looptype", iTween.LoopType.none));
		iTween.ScaleTo(GameObject.Find("Next"), iTween.Hash("Scale", new Vector3(0.8f, 0.8f,0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce,
		                                                    "looptype", iTween.LoopType.pingPong));

		GameObject.Find("ClapEnd").GetComponent<AudioSource>().Play();
		GameObject.Find("Particle System").GetComponent<ParticleSystem>().Play();

		}


		/// <summary>
		/// Shows the interstitial, resets the 60s ad timer that SoundController counts down, and
		/// loads the next scene one second later through GoToNextLevel.
		/// </summary>
		void NextBtn () {

		AdsHandler.Instance.ShowAdmobInterstitial();
		GameManager.Instance.TimerObject=60f;
		StartCoroutine("GoToNextLevel");
			
		}

		IEnumerator GoToNextLevel() {
			
			yield return new WaitForSeconds(1);
			Application.LoadLevel(Application.loadedLevel+1);
		}
}
