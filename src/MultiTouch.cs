using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drags only when this object is named HandL or HandR. It moves the object the ray hit, not this
/// object.
/// </summary>
public class MultiTouch : MonoBehaviour
{
	public LayerMask TouchInputMask;
	private List<GameObject> touchList = new List<GameObject>();
	private GameObject[] touchesOld;
	private Vector3 screenPoint;
	private Vector3 offset;
	// Use this for initialization
	void Start()
	{

	}

	void Update()
	{

		if (Input.touchCount > 0)
		{
			touchesOld = new GameObject[touchList.Count];
			touchList.CopyTo(touchesOld);
			touchList.Clear();

			foreach (Touch touch in Input.touches)
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit;


				// This is a 3D physics raycast of 100 units, so the draggable objects need 3D
				// colliders on a layer in TouchInputMask.
				if (Physics.Raycast(ray, out hit, 100.0f, TouchInputMask))
				{
					if (transform.gameObject.transform.name == "HandL" || transform.gameObject.transform.name == "HandR")
					{

						switch (touch.phase)
						{
							case TouchPhase.Began:
								// Began and Moved both map the touch at depth 11 from the camera;
								// the offset keeps the touched point of the object under the finger.
								offset = (hit.transform.position) - (Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 11f)));
								break;
							case TouchPhase.Moved:
								Vector3 objPosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 11f));

								if (transform.gameObject.transform.name == "HandL" || transform.gameObject.transform.name == "HandR")
								{
									hit.transform.position = objPosition + offset;
								}
								break;
							case TouchPhase.Ended:

								break;

						}
					}
				}

				foreach (var t in touchesOld)
				{
					if (!touchList.Contains(t))
					{
						Debug.Log("touch exit");

					}
				}
			}
		}
	}
}
