/*
 * Lets the player drag this object with the mouse inside a rectangle, and plays a mixing animation
 * only while the object sits strictly inside it. OnMouseDrag clamps the position, runs or pauses
 * the animator, and calls AnimationStateCheck on each drag frame. Leaving the area or releasing
 * sets speed to 0. Once the clip reaches its end, a single completion step moves an item or sends
 * a message, removes a drag component and slides the object away. The three events let other
 * scripts react to press, move and release.
 */
using UnityEngine;
using System;
using DG.Tweening;

[RequireComponent (typeof(BoxCollider))]
public class MixerDrag : MonoBehaviour
{

	[Header("Area for mixer ")]
	[Header("First x for minimum Value and second one for max value. and same as for YArea")]
	public Vector2 XArea;
	public Vector2 YArea;
	[Header ("Mixing Layer Animation Bool Name")]
	public string boolName;
	public Animator anim;

	private Vector3 screenPoint;
	private Vector3 offset;
	public enum MixerTyper{Mixer,Spoon,none}
	public MixerTyper type;
	public ObjectCall call;
	private AnimationEvent _AnimateEv;
	private AnimationClip _aniclip;
	private Animation _animtion;
	public AnimatorStateInfo _animationStateinfo;

	public event Action ActionDownEvent;
	public event Action ActionMoveEvent;
	public event Action ActionUpEvent;
	[Header("Mixer Animator and Boolean")]
	public string boolNameMixer;
	public Animator animMixer;
	[Header("Function Calling")]
	public GameObject reciverObject;
	public string MethodName;
	[Header("itemCalling Calling")]
	public GameObject nextItem;
	public Vector2 itemPos;
	[Header("If Play Particle on The End of Activity")]
	public ParticleSystem partic;
	public bool isPlay;
	public bool isItemSoundPlay;
	public AudioClip soundClip;
	/// <summary>
	/// Set once the completion step runs, so later drag frames past the clip end do not repeat it.
	/// </summary>
	bool oneTimeonly;
	void Awake ()
	{
		_aniclip=anim.runtimeAnimatorController.animationClips [0];
		oneTimeonly =false;
	}
	public void AnimationStateCheck ()
	{
		_animationStateinfo = anim.GetCurrentAnimatorStateInfo (0);
		var _animclipInfo = anim.GetCurrentAnimatorClipInfo (0);
		if (_animclipInfo.Length > 0) {
			float _animationLength = _animclipInfo [0].clip.length;
			float _currentTime = _animationStateinfo.normalizedTime;
			float _animationplayTime = _animationLength * _currentTime;

			// Play time is clip length times normalized time; a 2 s clip at normalizedTime 1.0
			// gives 2.0, which meets the >= test and fires completion.
			if (!oneTimeonly && _animationplayTime >= _animclipInfo [0].clip.length) {
				oneTimeonly = true;
				if (call == ObjectCall.action)
					nextItem.transform.DOLocalMove (itemPos,1f).SetDelay (1f);
				else if (call == ObjectCall.MethodCall) {
					reciverObject.SendMessage (MethodName);
			  }
				// A spoon removes its MixerinRectDrag component, while a mixer removes this
				// component itself, which stops these mouse callbacks.
				if (type == MixerTyper.Spoon)
					Destroy (gameObject.GetComponent (typeof(MixerinRectDrag)));

				else if ( type == MixerTyper.Mixer) {				
					Destroy (gameObject.GetComponent (typeof(MixerDrag)));
				}
				if (isPlay) {
					partic.Play ();
					SoundManager.PlaySfx ("YeahKids");
				}
				gameObject.transform.DOLocalMoveX (10f, 1f);

			}
		}
	}
	void OnMouseDown()
	{
		// Keeps the gap between the object and the cursor's world point, so dragging holds the
		// grab point instead of snapping the object to the cursor.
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
		// Each axis is clamped to its (min, max) pair and z is forced to 0; with XArea (-2, 3) and
		// the cursor at x 5, the result is x 3.
		transform.position = new Vector3 (Mathf.Clamp (curPosition.x, XArea.x, XArea.y), Mathf.Clamp (curPosition.y, YArea.x, YArea.y), 0);
		if (ActionMoveEvent != null) {
			ActionMoveEvent ();
		}
		// These tests are strict, so a position clamped onto an edge counts as outside: x 3 is not
		// below 3, so the animator pauses.
		if ((gameObject.transform.position.x > XArea.x)&&(gameObject.transform.position.y > YArea.x)) {
			if ((gameObject.transform.position.x < XArea.y) && (gameObject.transform.position.y < YArea.y))
			{
				anim.speed = 1;
				anim.SetBool (boolName, true);
			if (type == MixerTyper.Mixer)
				animMixer.SetBool (boolNameMixer, true);
				AnimationStateCheck ();
				if (isItemSoundPlay && soundClip != null) {
					SoundManager.PlaySfxInDrag (soundClip);
				}
			} else {
				anim.speed = 0;
				anim.SetBool (boolName, false);
				if (type == MixerTyper.Mixer)
					animMixer.SetBool (boolNameMixer, false);
				if (isItemSoundPlay && soundClip != null) {
					SoundManager.StopSfxNow ();
				}
			}
		}else {
			anim.speed = 0;
			anim.SetBool (boolName, false);
			if (type == MixerTyper.Mixer)
				animMixer.SetBool (boolNameMixer, false);
			if (isItemSoundPlay && soundClip != null) {
				SoundManager.StopSfxNow ();
			}
		}

	}


	void OnMouseUp()
	{
		Cursor.visible = true;
		if (ActionUpEvent != null) {
			ActionUpEvent ();
		}
		// Releasing sets speed to 0 and clears the bool, the same as leaving the area while
		// dragging.
		anim.speed = 0;
		anim.SetBool (boolName, false);
		if (type == MixerTyper.Mixer)
			animMixer.SetBool (boolNameMixer, false);
		if (isItemSoundPlay && soundClip != null) {
			SoundManager.StopSfxNow ();
		}
	}
}
