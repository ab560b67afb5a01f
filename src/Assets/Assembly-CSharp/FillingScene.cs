/*
 * Runs a shape-filling scene as one chain of iTween animations, where each step's oncomplete
 * callback, called by name on this object, starts the next step. Start brings in three pulsing
 * shape choices, and SelectShape records the pick in GameManager.Instance.i_selectedShape and
 * swaps the matching sprites. The player then taps through the pane, the door and the shapes,
 * while the callbacks move the shapes into the fridge and back. DoorOpenBack later reads the
 * stored choice to pick the finished sprite, and NextBtnCall ends the scene by revealing the Next
 * button.
 */
using UnityEngine;
using System.Collections;

public class FillingScene : MonoBehaviour {
	// Use this for initialization
	void Start () {

	//Shape changes

			//Shape1
			iTween.MoveTo(GameObject.Find("Shape1"), iTween.Hash("x", -2.800419f, "y", -1.6517f , "easetype", iTween.EaseType.linear, "time", 0.5f));
			// Shape2
			iTween.MoveTo(GameObject.Find("Shape2"), iTween.Hash("x", 0.1280436f, "y", -1.6517f, "easetype", iTween.EaseType.linear, "delay", 0.4f, "time", 0.5f));
			//Shape3
			iTween.MoveTo(GameObject.Find("Shape3"), iTween.Hash("x", 2.708132f, "y", -1.6517f, "easetype", iTween.EaseType.linear, "delay", 0.8f, "time", 0.5f));

			// Shape1 Touchable
			iTween.ScaleTo(GameObject.Find("Shape1"), iTween.Hash("Scale", new Vector3(0.8f, 0.8f,0), "time", 0.5f, "easetype", iTween.EaseType.spring,
			                                                      "looptype", iTween.LoopType.pingPong));
			// Shape2 Touchable
			iTween.ScaleTo(GameObject.Find("Shape2"), iTween.Hash("Scale", new Vector3(0.8f, 0.8f,0), "time", 0.5f, "easetype", iTween.EaseType.spring,
			                                                      "looptype",iTween.LoopType.pingPong));
			// Shape3 Touchable
			iTween.ScaleTo(GameObject.Find("Shape3"), iTween.Hash("Scale", new Vector3(0.8f, 0.8f,0), "time", 0.5f, "easetype", iTween.EaseType.spring,
			                                                      "looptype", iTween.LoopType.pingPong));

			// Defaults the choice to shape 1, so DoorOpenBack still has a valid case if
			// SelectShape is never called.
			GameManager.Instance.i_selectedShape = 1;
			GameObject.Find("EnterSound").GetComponent<AudioSource>().PlayDelayed(1.0f);
			GameObject.Find("Particle System").GetComponent<Renderer>().sortingOrder = 12;

			AdsHandler.Instance.ShowLeadboltAlert();
	}

	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so this load call repeats until the scene
		// changes.
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}

	}

		/// <summary>
		/// Hides the three choices and their background, then moves Shapes and Pane to their
		/// working positions. Only the values 1 to 3 change sprites; any other value is still
		/// stored but leaves both sprites as they were. Each case pairs the Shapes sprite with the
		/// first ShapesLayer sprite of the same number.
		/// </summary>
		void SelectShape(int select) {
		
			GameManager.Instance.i_selectedShape = select;
		
			GameObject.Find("Shape1").SetActive(false);
			GameObject.Find("Shape2").SetActive(false);
			GameObject.Find("Shape3").SetActive(false);
			GameObject.Find("BgT").SetActive(false);

			GameObject.Find("Shapes").transform.position= new Vector3(1.990974f, -1.696033f, 0);
			GameObject.Find("Pane").transform.position = new Vector3(-2.309889f, -1.879159f,0);

			switch (select) {

				case 1:

					GameObject.Find("Shapes").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Shapes").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("1"));
					GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("1st-lyer1"));					
					break;

				case 2:
					
					GameObject.Find("Shapes").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Shapes").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("2"));
					GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("1st-lyer2"));					
					break;

				case 3:

					GameObject.Find("Shapes").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Shapes").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("3"));
					GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("1st-lyer3"));					
					break;
			}

			GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				
			}

		/// <summary>
		/// The rotation is delayed 0.5s, the length of the move, so the pane tilts only once it has
		/// arrived; PaneScale follows about 1s after the tap.
		/// </summary>
		void PaneBtn() {



			iTween.MoveTo(GameObject.Find("Pane"), iTween.Hash("x", -1.023426f, "y", 0.502529f ,"easetype", iTween.EaseType.linear, "time", 0.5f));
			iTween.RotateTo(GameObject.Find("Pane"), iTween.Hash("rotation",new Vector3(0,0,-30f),"time",0.5f,"delay" ,0.5f, "oncomplete","PaneScale","oncompletetarget",gameObject)); 


			// Disabling the button keeps a second tap from restarting the move and the callback
			// chain.
			GameObject.Find("Pane").GetComponent<tk2dButton>().enabled = false;
			GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();

		}

		/// <summary>
		/// PaneLayer shrinks to zero while ShapesLayer grows to full size over the same 2s, so the
		/// pane empties as the shape fills. FillShape runs when PaneLayer finishes.
		/// </summary>
		void PaneScale() {
			
			iTween.ScaleTo(GameObject.Find("PaneLayer"), iTween.Hash("scale",new Vector3(0,0,1), "time",2f, "easetype", iTween.EaseType.linear,"oncomplete", "FillShape", "oncompletetarget", gameObject));

			iTween.ScaleTo(GameObject.Find("FillLayer"), iTween.Hash("scale", new Vector3(1,1,1),"time", 0.3f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(GameObject.Find("ShapesLayer"), iTween.Hash("scale", new Vector3(1,1,1),"time", 2f, "easetype", iTween.EaseType.linear));

		}

		/// <summary>
		/// Rotating back takes 0.5s and the move off-screen to x 9 is delayed 0.5s, so the pane
		/// straightens before it leaves. ShapeItemBtn fires at the end of the rotation.
		/// </summary>
		void FillShape () {

			iTween.RotateTo(GameObject.Find("Pane"), iTween.Hash("rotation",new Vector3(0,0,0),"time",0.5f, "oncomplete","ShapeItemBtn","oncompletetarget",gameObject));

			iTween.MoveTo(GameObject.Find("Pane"), iTween.Hash("x", 9f, "easetype", iTween.EaseType.linear, "time", 0.5f, "delay", 0.5f));
			iTween.ScaleTo(GameObject.Find("FillLayer"), iTween.Hash("scale", new Vector3(0,0,1),"time", 0.3f, "easetype", iTween.EaseType.linear));
		
		}

		/// <summary>
		/// Adds the button at run time, so the door cannot be tapped before the fill ends. The
		/// button sends doorOpen by name to the object called Filling, so that object must carry
		/// this script for the chain to go on.
		/// </summary>
		void ShapeItemBtn () {
	
			GameObject.Find("Door").AddComponent<tk2dButton>().ActionDown = "doorOpen";
			GameObject.Find("Door").GetComponent<tk2dButton>().targetObject = GameObject.Find("Filling");
			GameObject.Find("Door").GetComponent<tk2dButton>().targetScale = 1f; 
		}

		/// <summary>
		/// The x scale of 0.3 narrows the door to look open. The door's own button is then disabled
		/// so it cannot add a second button to Shapes.
		/// </summary>
		void doorOpen () {

			iTween.ScaleTo(GameObject.Find("Door"), iTween.Hash("scale",new Vector3(0.3f,1f,1),"time", 0.7f, "easetype", iTween.EaseType.linear));

			GameObject.Find("Shapes").AddComponent<tk2dButton>().ActionDown = "ShapesBtn";
			GameObject.Find("Shapes").GetComponent<tk2dButton>().targetObject = GameObject.Find("Filling");
			GameObject.Find("Door").GetComponent<tk2dButton>().enabled = false;

			GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
		
		}

		/// <summary>
		/// Moves the shapes to the fridge while shrinking them to 0.3 over the same 1s;
		/// FridgeDoorClose runs when the move ends.
		/// </summary>
		void ShapesBtn () {


			iTween.MoveTo(GameObject.Find("Shapes"), iTween.Hash("x", -3.777251f, "y", 1.58f ,"easetype", iTween.EaseType.linear, "time" , 1f, "oncomplete", "FridgeDoorClose", "oncompletetarget", gameObject));
			iTween.ScaleTo(GameObject.Find("Shapes"), iTween.Hash("scale", new Vector3(0.3f, 0.3f, 1), "time", 1f, "easetype", iTween.EaseType.linear));

			GameObject.Find("Shapes").GetComponent<tk2dButton>().enabled = false;
			GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
		
		}

		/// <summary>
		/// A sorting order of 1 draws the shapes behind the closing door. Starting the coroutine by
		/// its string name also lets it be stopped by that name.
		/// </summary>
		void FridgeDoorClose()
		{

			iTween.ScaleTo(GameObject.Find("Door"), iTween.Hash("scale",new Vector3(1f,1f,1),"time", 0.7f, "easetype", iTween.EaseType.linear));
		
			GameObject.Find("Shapes").GetComponent<Renderer>().sortingOrder = 1;
			GameObject.Find("ShapesLayer").GetComponent<Renderer>().sortingOrder = 1;

			StartCoroutine("DoorOpenBack");
		}

		/// <summary>
		/// After a 4s wait, swaps ShapesLayer to the finished sprite for the stored choice, opens
		/// the door to 0.2 and raises the sorting orders to 10 and 11 so the shapes draw in front
		/// again. The shapes move back after 0.5s and take 1s, so NextBtnCall fires 1.5s after the
		/// wait. The door closes again from 0.8s to 1.2s, while the shapes are still moving.
		/// </summary>
		IEnumerator DoorOpenBack() {
	
		yield return new WaitForSeconds(4f);

		
		switch (GameManager.Instance.i_selectedShape) {
		
			case 1:

				GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("after-fridge1"));
				break;

			case 2:

				GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("after-fridge2"));
				break;

			case 3:

				GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("ShapesLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("after-fridge3"));
				break;
		}

		iTween.ScaleTo(GameObject.Find("Door"), iTween.Hash("scale",new Vector3(0.2f,1f,1),"time", 0.4f, "easetype", iTween.EaseType.linear));

		GameObject.Find("Shapes").GetComponent<Renderer>().sortingOrder = 10;
		GameObject.Find("ShapesLayer").GetComponent<Renderer>().sortingOrder = 11;

		iTween.MoveTo(GameObject.Find("Shapes"), iTween.Hash("x", 0f, "y", -1.838439f, "easetype", iTween.EaseType.linear, "delay", 0.5, "time" , 1f, "oncomplete", "NextBtnCall", "oncompletetarget", gameObject));

		iTween.ScaleTo(GameObject.Find("Shapes"), iTween.Hash("scale",new Vector3(1,1,1),"time", 1f, "delay", 0.5, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(GameObject.Find("Door"), iTween.Hash("scale",new Vector3(1,1,1),"delay", 0.8f ,"time", 0.4f, "easetype", iTween.EaseType.linear));

		}

		void NextBtnCall () {

			// No time is given for this move, so iTween's default duration applies.
			iTween.MoveTo(GameObject.Find("Next"), iTween.Hash("x", 3.3f, "easetype", "Spring", "looptype", iTween.LoopType.none));
			iTween.ScaleTo(GameObject.Find("Next"), iTween.Hash("Scale", new Vector3(0.8f, 0.8f,0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce,
			                                                    "looptype", iTween.LoopType.pingPong));

			GameObject.Find("GoodWork").GetComponent<AudioSource>().Play();
			GameObject.Find("Particle System").GetComponent<ParticleSystem>().Play();
		}

		/// <summary>
		/// Loads the scene that follows this one in the build order.
		/// </summary>
		void NextBtn () {

			Application.LoadLevel(Application.loadedLevel+1);
			
		}

}
