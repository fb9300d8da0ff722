/*
 * Moves cube one 5-unit step left, right, down or up per swipe, by comparing each moving touch
 * with the touch saved when it began.
 */
using UnityEngine;

public class MultiTouchDrag : MonoBehaviour
{
	public GameObject cube;
	private Touch initTouch;
	private bool swiped;

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				initTouch = touch;
			}
			else if (touch.phase == TouchPhase.Moved && !swiped)
			{
				// The deltas are start minus current, so a positive deltaX means a move to the
				// left. For example, a start x of 300 and a current x of 220 give 80, which passes
				// the 50-pixel threshold, so cube steps left.
				float deltaX = initTouch.position.x - touch.position.x;
				float deltaY = initTouch.position.y - touch.position.y;
				float distance = Mathf.Sqrt((deltaX * deltaX) + (deltaY * deltaY));
				bool swipedSideways = Mathf.Abs(deltaX) > Mathf.Abs(deltaY);
				//noticeably swiped upwards or sideways:
				if (distance > 50f)
				{
					if (swipedSideways && deltaX > 0) //moved left
					{
						cube.transform.Translate(-5f, 0, 0);
					}
					else if (swipedSideways && deltaX < 0)
					{//moved right
						cube.transform.Translate(5f, 0, 0);
					}
					else if (!swipedSideways && deltaY > 0)
					{//moved down
						cube.transform.Translate(0, -5f, 0);
					}
					else if (!swipedSideways && deltaY < 0)
					{//moved up
						cube.transform.Translate(0, 5f, 0);
					}
					// Only one step is taken per swipe; ending or cancelling the touch rearms it.
					swiped = true;
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				initTouch = new Touch();
				swiped = false;
			}
		}
	} 
}
