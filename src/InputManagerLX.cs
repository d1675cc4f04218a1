/*
 * Turns mouse clicks or touches into menu presses and player moves. Each press is raycast against
 * mask; a hit goes to GUIManagerLX.ButtonDown and is kept in button, so the release can call
 * ButtonUp on it. With mouse input and the player's SubEnabled set, presses on empty space step
 * the static touchCount from 1 to 3, making successive presses Jump, DoubleJump and then Fly with
 * MoveUp, while a release after an empty-space press calls MoveDown and sets Drop.
 */
using UnityEngine;

public class InputManagerLX : MonoBehaviour
{
	private Ray ray;
	private RaycastHit hit;
	private Transform button;

    /// <summary>
    /// -1 sets every bit, so by default raycasts hit all layers.
    /// </summary>
    public LayerMask mask = -1;
    public bool useTouch;
    /// <summary>
    /// Static and only raised here, to 2 and then 3; at 3 every empty-space press keeps choosing
    /// Fly.
    /// </summary>
    public static int touchCount = 1;

	void Update ()
	{
        // One input source per frame; jump and drop logic exist only on the mouse path.
        if (useTouch)
        {
            GetTouches();
        }
        else
        {
            GetClicks();
        }
				
	}

    private void GetClicks()
    {

        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
            {
                // button persists across frames, so a release in a later frame knows what was
                // pressed.
                button = hit.transform;
                GUIManagerLX.Instance.ButtonDown(button);
                print(button.name);
            }
            else
            {
                // Empty space lets go of the last button, so that this release can't press it again.
                button = null;
            }
        }
        else if (Input.GetMouseButtonUp(0) && button != null)
        {
            GUIManagerLX.Instance.ButtonUp(button);
        }

        // This block sees the same GetMouseButtonDown as the one above, so a click on empty space
        // both clears button and moves the player, while a click on a button does neither.
        if (PlayerManagerLX.Instance.SubEnabled) {


            if (Input.GetMouseButtonDown(0) && touchCount == 1)
            {

                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
                {

                }
                else
                {
                    PlayerManagerLX.Instance.once = true;
                   
                    button = null;

                    PlayerManagerLX.Instance.MoveUp();
                    PlayerManagerLX.Instance.myState = PlayerManagerLX.PlayerState.Jump;
                    touchCount = 2;


                }

            }

            else if (Input.GetMouseButtonDown(0) && touchCount == 2)
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
                {
                }
                else
                {
                    PlayerManagerLX.Instance.once = true;
                    button = null;
                    PlayerManagerLX.Instance.MoveUp();
                    PlayerManagerLX.Instance.myState = PlayerManagerLX.PlayerState.DoubleJump;
                    touchCount = 3;
                    
                    

                }
            }
            else if (Input.GetMouseButtonDown(0) && touchCount == 3)
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
                {
                }
                else
                {
                    button = null;
                    PlayerManagerLX.Instance.MoveUp();
                    PlayerManagerLX.Instance.myState = PlayerManagerLX.PlayerState.Fly;
                    
                }
             }



             else if (Input.GetMouseButtonUp(0) && button == null)
             {
                PlayerManagerLX.Instance.MoveDown();
                PlayerManagerLX.Instance.myState = PlayerManagerLX.PlayerState.Drop;
             }

        }
      



    }

    private void GetTouches ()
    {
		// button is one field shared by all touches, so a later touch's Began overwrites the
		// button an earlier touch pressed.
		foreach(Touch singleTouch in Input.touches)
		{
            // Only a touch's first frame is raycast. It records and presses the hit button, or
            // records null for empty space.
            if (singleTouch.phase == TouchPhase.Began && singleTouch.phase != TouchPhase.Ended)
            {
                ray = Camera.main.ScreenPointToRay(singleTouch.position);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
                {
                    button = hit.transform;
                    GUIManagerLX.Instance.ButtonDown(button);
                }
                else
                {
                    button = null;
                }
            }
            else if ((singleTouch.phase == TouchPhase.Canceled || singleTouch.phase == TouchPhase.Ended) && button == null)
            {
                continue;
            }
            else if (singleTouch.phase == TouchPhase.Ended)
            {
                GUIManagerLX.Instance.ButtonUp(button);
            }
		}
    }
}
