/*
 * Drags a spoon-like object with the mouse, clamping x to XArea and y to a fixed 0 to 2 range. The
 * animator runs only while the object is strictly inside XArea and YArea. Inside that zone the
 * sprite can switch to SpoonImages[1], and outside it or on release back to SpoonImages[0].
 * AnimationStateCheck runs on each in-zone drag frame. Once the clip has played past its length,
 * it removes this component, slides the object away and optionally sends MethodName to
 * reciverObject.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;

[RequireComponent (typeof(BoxCollider))]
public class MixerinRectDrag : MonoBehaviour
{
	public bool isDragWork;
	public bool isSpoonChangeinRect;
	public Sprite[] SpoonImages;
	[Header("First x for minimum Value and second one for max value. and same as for YArea")]
	public Vector2 XArea;
	public Vector2 YArea;
	[Header("Function Calling")]
	public GameObject reciverObject;
	public string MethodName;
	private Vector3 screenPoint;
	private Vector3 offset;
	public Animator anim;
	private AnimationEvent _AnimateEv;
	private AnimationClip _aniclip;
	private Animation _animtion;
	public AnimatorStateInfo _animationStateinfo;

	public event Action ActionDownEvent;
	public event Action ActionMoveEvent;
	public event Action ActionUpEvent;
	public string Anim_Bool;
	void Awake ()
	{
		_aniclip=anim.runtimeAnimatorController.animationClips [0];
	
	}
	public void AnimationStateCheck ()
	{
		_animationStateinfo = anim.GetCurrentAnimatorStateInfo (0);
		var _animclipInfo = anim.GetCurrentAnimatorClipInfo (0);
		if (_animclipInfo.Length > 0) {
			float _animationLength = _animclipInfo [0].clip.length;
			float _currentTime = _animationStateinfo.normalizedTime;
			float _animationplayTime = _animationLength * _currentTime;
			// The test is strict: a 1.5 s clip at normalizedTime 1.0 gives 1.5, which does not
			// pass, so completion waits for a later frame.
			if (_animationplayTime > _animclipInfo[0].clip.length) {
				// No one-time flag is kept here; removing this component is what stops later drag
				// frames from repeating completion.
				Destroy (gameObject.GetComponent (typeof(MixerinRectDrag)));

				gameObject.transform.DOLocalMove (new Vector2(10f,0f),1f);
				if (reciverObject != null && !string.IsNullOrEmpty(MethodName))
				{
					reciverObject.SendMessage(MethodName);
				}
			}
		}
	}
	void OnMouseDown()
	{
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		Cursor.visible = true;
		if (ActionDownEvent != null) {
			ActionDownEvent ();
		}
	}

	void OnMouseDrag()
	{
	
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		// Unlike x, y is clamped to 0 through 2 whatever YArea holds, while the zone test below
		// still uses YArea.
		transform.position = new Vector3 (Mathf.Clamp (curPosition.x, XArea.x, XArea.y), Mathf.Clamp (curPosition.y, 0.0f, 2.0f), 0);
		if (ActionMoveEvent != null) {
			ActionMoveEvent ();
		}
		if ((gameObject.transform.position.x > XArea.x)&&(gameObject.transform.position.y > YArea.x)) {
			if ((gameObject.transform.position.x < XArea.y) && (gameObject.transform.position.y < YArea.y))
			{
				anim.speed = 1;
				anim.SetBool (Anim_Bool, true);
				AnimationStateCheck ();
				// SpoonImages needs at least two entries when isSpoonChangeinRect is set: index 1
				// inside the zone, index 0 elsewhere.
				if ( isSpoonChangeinRect) {
					gameObject.GetComponent<SpriteRenderer> ().sprite = SpoonImages [1];
				}
			} else {
				anim.speed = 0;
				anim.SetBool (Anim_Bool, false);
				if ( isSpoonChangeinRect) {
					gameObject.GetComponent<SpriteRenderer> ().sprite = SpoonImages [0];
				}
			}
		}else {
			anim.speed = 0;
			anim.SetBool (Anim_Bool, false);
			if ( isSpoonChangeinRect) {
				gameObject.GetComponent<SpriteRenderer> ().sprite = SpoonImages [0];
			}
		}

	}

	void OnMouseUp()
	{
		Cursor.visible = true;
		if (ActionUpEvent != null) {
			ActionUpEvent ();
		}
		anim.speed = 0;
		anim.SetBool (Anim_Bool, false);
		if (isSpoonChangeinRect) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = SpoonImages [0];
		}
	}

	/// <summary>
	/// Yields at least one frame, then keeps yielding each frame while the given legacy Animation
	/// reports it is playing.
	/// </summary>
	IEnumerator WaitForAnimation ( Animation animation )
	{
		do
		{
			yield return null;
		} while ( animation.isPlaying);

	}
	/// <summary>
	/// Compares the state's length in seconds with its normalized time, returning true while the
	/// length is larger.
	/// </summary>
	bool AnimatorIsPlaying(){
		if (anim.GetCurrentAnimatorStateInfo (0).length > anim.GetCurrentAnimatorStateInfo (0).normalizedTime)
			return true;
		else
			return false;
	}


}
