/*
 * Shrinks this object to 90% of its starting scale while it is pressed and restores it on release.
 * Update handles the first touch by raycasting from its screen point each frame: a touch that
 * begins on the object shrinks it, and moving or holding off the object, or lifting the finger,
 * restores it. The mouse callbacks do the same for other platforms and return early on iPhone and
 * Android so both paths don't fire there.
 */
using UnityEngine;

public class ScaleButtonOnPress : MonoBehaviour {

    Vector3 touch_0;
    public bool switcher = false;

    Vector3 baseScale;
    float scaleKoef = 0.9f;

    /// <summary>
    /// The scale captured here is the reference both paths return to; for example (1,1,1) becomes
    /// (0.9,0.9,0.9) while pressed.
    /// </summary>
    void Start() {

        baseScale = gameObject.transform.localScale;

    }

    void Update() {

        if (Input.touchCount > 0) {

            RaycastHit hit;
            hit = new RaycastHit();

            touch_0.x = Input.GetTouch(0).position.x;
            touch_0.y = Input.GetTouch(0).position.y;

            Ray touch0 = Camera.main.ScreenPointToRay(touch_0);

            if (Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast(touch0, out hit)) {

                if (hit.transform.gameObject == gameObject) {

                    gameObject.transform.localScale = baseScale * scaleKoef;

                }

            }

            // A moved or stationary touch keeps the shrink only while the ray still hits this
            // object; a ray that hits nothing also restores the scale.
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {

                if (Physics.Raycast(touch0, out hit)) {

                    if (!hit.transform.gameObject.Equals(gameObject)) {

                        gameObject.transform.localScale = baseScale;

                    }
                } else {

                    gameObject.transform.localScale = baseScale;
                }

            }

            if (Input.GetTouch(0).phase == TouchPhase.Stationary) {

                if (Physics.Raycast(touch0, out hit)) {

                    if (!hit.transform.gameObject.Equals(gameObject)) {

                        gameObject.transform.localScale = baseScale;

                    }
                } else {

                    gameObject.transform.localScale = baseScale;
                }

            }

            if (Input.touchCount > 0){

                if (Input.GetTouch(0).phase == TouchPhase.Ended) {

                    gameObject.transform.localScale = baseScale;
                
                }

            }

        }

    }

    void OnMouseUp() {

		if(
			Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.Android
			){return;}

        gameObject.transform.localScale = baseScale;
    }

    void OnMouseDown() {

		if(
			Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.Android
			){return;}

        gameObject.transform.localScale = baseScale * scaleKoef;
    }
}
