/*
 * Lets the player drag this object with the mouse and reacts when certain named kitchen items are
 * dropped into a fixed world rectangle. On press, the object remembers its offset from the
 * cursor's world point, hides the cursor and stops any running iTween scale on the named bowls or
 * jug. Each drag frame moves the object to the cursor plus that offset, raises the move event and
 * checks the rectangle. Release shows the cursor again. The events fire in press, move, release
 * order.
 */
using UnityEngine;
using System;

/// <summary>
/// Unity only sends the OnMouse callbacks to objects with a collider, so the BoxCollider is
/// required for dragging to work at all.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
    // Events
	public event Action ActionDownEvent;
	public event Action ActionMoveEvent;
	public event Action ActionUpEvent;


	private Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the object and the cursor at press time, so the object keeps its
	/// grip point instead of snapping its centre to the cursor.
	/// </summary>
	private Vector3 offset;
	void OnMouseDown ()
	{
		// The screenPoint z value is passed as the depth for ScreenToWorldPoint, both here and in
		// OnMouseDrag.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		Cursor.visible = false;

        

        if (ActionDownEvent != null)
		{
			ActionDownEvent();
		}

        // Stopping "ScaleTo" cancels a running scale tween on the object of that name, so it does
        // not keep resizing while being held.
        if (gameObject.transform.name == "MilkJug")
        {
            iTween.Stop(GameObject.Find("MilkJug"), "ScaleTo");
        }

       
        if (gameObject.transform.name == "EggBowl")
        {
            iTween.Stop(GameObject.Find("EggBowl"), "ScaleTo");
        }

        if (gameObject.transform.name == "ChessBowl")
        {
            iTween.Stop(GameObject.Find("ChessBowl"), "ScaleTo");
        }

        if (gameObject.transform.name == "BeansBowl")
        {
            iTween.Stop(GameObject.Find("BeansBowl"), "ScaleTo");
        }

       
    }
    void OnMouseDrag ()
	{
        Vector3 curScreenPoint;
		Vector3 curPosition;

        curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		// Adding the saved offset keeps the grabbed point under the cursor as the mouse moves.
		curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

		if (ActionMoveEvent != null)
		{
			ActionMoveEvent();
		}


        // Each item uses the same strict bounds: x between -2.23 and 0.1, y between -1.92 and
        // -0.03. For example, a position of (-1, -1) is inside, and x = 0.1 is outside. The check
        // runs every drag frame, so the KitchenScene call and the click sound repeat each frame
        // the item stays inside.
        if (gameObject.transform.name == "MilkJug")
        {
            if (gameObject.transform.position.x > -2.23f)
            {
                if (gameObject.transform.position.x < 0.1f)
                {
                    if (gameObject.transform.position.y > -1.92f)
                    {
                        if (gameObject.transform.position.y < -0.03f)
                        {
                            GameObject.Find("Kitchen").GetComponent<KitchenScene>().Milk();
                            GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
                        }
                    }
                }
            }

        }
        else if (gameObject.transform.name == "EggBowl")
        {
            if (gameObject.transform.position.x > -2.23f)
            {
                if (gameObject.transform.position.x < 0.1f)
                {
                    if (gameObject.transform.position.y > -1.92f)
                    {
                        if (gameObject.transform.position.y < -0.03f)
                        {
                            GameObject.Find("Kitchen").GetComponent<KitchenScene>().EggBowlRotate();          
                            GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
                        }
                    }
                }
            }
        }
        else if (gameObject.transform.name == "ChessBowl")
        {
            if (gameObject.transform.position.x > -2.23f)
            {
                if (gameObject.transform.position.x < 0.1f)
                {
                    if (gameObject.transform.position.y > -1.92f)
                    {
                        if (gameObject.transform.position.y < -0.03f)
                        {
                            GameObject.Find("Kitchen").GetComponent<KitchenScene>().ChessBowlRotate();      
                            GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
                        }
                    }
                }
            }
        }
        else if (gameObject.transform.name == "BeansBowl")
        {
            if (gameObject.transform.position.x > -2.23f)
            {
                if (gameObject.transform.position.x < 0.1f)
                {
                    if (gameObject.transform.position.y > -1.92f)
                    {
                        if (gameObject.transform.position.y < -0.03f)
                        {
                            GameObject.Find("Kitchen").GetComponent<KitchenScene>().BeansBowlRotate();
                            GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
                        }
                    }
                }
            }
        }
        else if (gameObject.transform.name == "Spoon")
        {
           
            if (gameObject.transform.position.x > -2.23f)
            {
                if (gameObject.transform.position.x < 0.1f)
                {
                    if (gameObject.transform.position.y > -1.92f)
                    {
                        if (gameObject.transform.position.y < -0.03f)
                        {                           
                            
                            // Removing this Drag component ends further dragging of the spoon.
                            // Unity destroys it at the end of the frame, so the tweens and sound
                            // below still run.
                            GameObject.Find("Kitchen").GetComponent<KitchenScene>().spoonHandler();
                            Destroy(gameObject.GetComponent<Drag>());
                            // The two layers shrink to zero scale over half a second at a constant
                            // rate.
                            iTween.ScaleTo(GameObject.Find("ChessLayer"), iTween.Hash("Scale", new Vector3(0f, 0f, 0f), "time", .5f, "easetype", iTween.EaseType.linear));
                            iTween.ScaleTo(GameObject.Find("EggLayer"), iTween.Hash("Scale", new Vector3(0f, 0f, 0f), "time", .5f, "easetype", iTween.EaseType.linear));
                            GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();

                        }
                    }
                }
            }
        }
    }
	
	void OnMouseUp ()
	{
		// The cursor is shown again here because OnMouseDown hid it.
		Cursor.visible = true;
		if (ActionUpEvent != null)
		{
			ActionUpEvent();
		}
	}
}
