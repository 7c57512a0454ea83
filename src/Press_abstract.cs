/*
 * Raycast-based press detection for objects with colliders; subclasses supply action. On touch
 * devices the first touch must begin and end over this object, and the switcher flag records
 * whether the current touch began here. On other platforms, a mouse release over the object counts
 * as a press.
 */
using UnityEngine;

public abstract class Press_abstract : MonoBehaviour {

    private Vector3 touch_0;
    public bool switcher = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
        // Only touch index 0 is read, so other fingers are ignored.
        if (Input.touchCount > 0)
        {
            RaycastHit hit;
            hit = new RaycastHit();

            touch_0.x = Input.GetTouch(0).position.x;
            touch_0.y = Input.GetTouch(0).position.y;

            Ray ray = Camera.main.ScreenPointToRay(touch_0);

            // A touch that begins on another object or on nothing clears switcher, so a later
            // release over this object does nothing.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    if(hit.transform.gameObject == this.gameObject)
                    {
                        switcher = true;
                    }
                    else
                    {
                        switcher = false;
                    }
                }
                else
                {
                    switcher = false;
                }
            }

            // Dragging or holding over a different object cancels the press, but a ray that hits
            // nothing leaves switcher unchanged.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    if (!hit.transform.gameObject.Equals(this.gameObject))
                    {
                        switcher = false;
                    }
                }
            }

            if (Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    if (!hit.transform.gameObject.Equals(this.gameObject))
                    {
                        switcher = false;
                    }
                }
            }
          
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    if (Physics.Raycast(ray, out hit))
                    {
                        // Both conditions are needed: the release must be over this object, and
                        // switcher must still be set from the start of the touch.
                        if (hit.transform.gameObject == this.gameObject && switcher)
                        {
                            action();
                        }
                    }
                }
            }
        }
	}
    
    /// <summary>
    /// Unity sends OnMouseUp to the collider that the mouse went down on even if it is released
    /// elsewhere, so the raycast confirms the cursor is still over this object. It is skipped on
    /// iPhone and Android, where Update handles touches.
    /// </summary>
    private void OnMouseUp()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer ||Application.platform == RuntimePlatform.Android)
        {
            return;
        }

        RaycastHit hit;
        hit = new RaycastHit();

        touch_0.x = Input.mousePosition.x;
        touch_0.y = Input.mousePosition.y;

        Ray ray = Camera.main.ScreenPointToRay(touch_0);
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject == this.gameObject)
            {
                action();
            }
        }
    }

    public abstract void action();
}
