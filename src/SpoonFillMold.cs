/*
 * Runs a spoon-to-mold activity: each time the dragged spoon enters the XArea/YArea rectangle, its
 * filled layer shrinks, the mold floor layer steps to the next sprite and the Spoon object returns
 * refilled. The collider stays off until a one second coroutine unlocks the next trip. On the
 * fourth trip the spoon moves off and the mold gets a cs2dButton aimed at MoldShake, whose shake
 * ends in GoBackTheMold and the one-shot CompleteCheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class SpoonFillMold : MonoBehaviour
{
    public enum ObjectCall
    {
        ItemCall, MethodCall, none
    }
    public ObjectCall call;
    [Header("Area for Bag")]
    [Header("First x for minimum Value and second one for max value. and same as for YArea")]
    public Vector2 XArea;
    /// <summary>
    /// The two ranges form an exclusive world-space rectangle; for example, XArea (-2,2) and YArea
    /// (-1,1) accept (0.5,0) but not (2,0).
    /// </summary>
    public Vector2 YArea;

    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

    public bool isIAmFirst;
    public bool ItemScaleToHint;
    public Vector3 ItemOldPosToGoBack;
    public bool isMoldAvailabe;
    public GameObject ParentMold;
    public Vector3 MoldStartPosition;
    public GameObject Spoon;
    public GameObject SpoonLayer;
    public GameObject BowlLayer;
    public GameObject Mold;
    public GameObject MoldFlorlayer;
    public ParticleSystem MoldParticle;
    public Sprite[] MoldImages;

    private Vector3 screenPoint;
    private Vector3 offset;

    [Header("Function Calling")]
    public GameObject reciverObject;
    public string MethodName;

    [Header("itemCalling Calling")]
    public GameObject nextItem;
    public Vector2 itemPos;
    [Header("If Play Particle on The End of Activity")]
    public ParticleSystem partic;
    public bool isPlay;
    public AudioClip clip;
    bool oneTimeonly;
    private bool SpoonFill;
    //snow cone
    private int countCone;
    private void Awake()
    {
        oneTimeonly = false;

    }

    public void OnInit()
    {
        if (isMoldAvailabe)
        {
            Mold.transform.DOLocalMove(MoldStartPosition, 0.5f);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (isIAmFirst)
        {
            transform.parent.DOLocalMove(ItemOldPosToGoBack, 1f).SetDelay(0.5f);
            OnInit();
        }
        if (ItemScaleToHint)
        {
            var X = transform.gameObject.transform.localScale;
            X = new Vector3(X.x + 0.1f, X.y + 0.1f, 0);
            transform.gameObject.transform.DOScale(X, 1).SetEase(Ease.InCirc, 1, 1).SetLoops(-1, LoopType.Yoyo);
        }
    }

    void OnMouseDown()
    {
        offset = transform.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
    }

    void OnMouseDrag()
    {
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;
        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }

        if (gameObject.transform.position.x > XArea.x)
        {
            if (gameObject.transform.position.y > YArea.x)
            {
                if (gameObject.transform.position.x < XArea.y)
                {
                    // SpoonFill acts as a lock here so each entry fires once; with the collider
                    // also off, drag events stop until the coroutine clears both a second later.
                    if (gameObject.transform.position.y < YArea.y && SpoonFill==false)
                    {
                        ChaneSpoonEmpty(SpoonLayer);
                        StartCoroutine(SnowConeFilling());
                        SpoonFill = true;
                        gameObject.GetComponent<BoxCollider>().enabled = false;
                    }

                }
            }
        }

    }
    void OnMouseUp()
    {
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }

        // A release outside the area sends the spoon back over half a second; after a delivery,
        // BackToPos does the return instead.
        if (!SpoonFill)
        {
            Spoon.transform.DOLocalMove(ItemOldPosToGoBack, 0.5f);
        }
    }

    public void ChaneSpoonFill(GameObject spoon)
    {
        spoon.transform.DOScale(1, 0.5f);
    }

    public void ChaneSpoonEmpty(GameObject spoon)
    {
        spoon.transform.DOScale(0, 0.5f).SetDelay(0.1f);
    }
    /// <summary>
    /// Used by BackToPos to refill after a delay.
    /// </summary>
    public void ChaneSpoonFill(GameObject spoon,float delay)
    {
        spoon.transform.DOScale(1, 0.5f).SetDelay(delay);
    }

    /// <summary>
    /// Steps 0 to 2 set MoldFlorlayer to MoldImages 0 to 2, the first also making it opaque white,
    /// and send the spoon home; step 3 hands off. The one second wait covers the return tweens
    /// before countCone advances.
    /// </summary>
    IEnumerator SnowConeFilling()
    {
        if (countCone == 0)
        {
            MoldFlorlayer.GetComponent<SpriteRenderer>().sprite = MoldImages[0];
            MoldFlorlayer.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            BackToPos();
        }
        else if (countCone == 1)
        {
            MoldFlorlayer.GetComponent<SpriteRenderer>().sprite = MoldImages[1];
            BackToPos();
        }
        else if (countCone == 2)
        {
            MoldFlorlayer.GetComponent<SpriteRenderer>().sprite = MoldImages[2];
            BackToPos();
        }
        else if (countCone == 3)
        {
            ChangeMoldParent();
        }

        yield return new WaitForSeconds(1);
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
        SpoonFill = false;
        countCone++;
    }

    void BackToPos()
    {
        // The spoon starts home at 0.5 s and arrives at 1.0 s, and its layer then regrows from 1.0
        // to 1.5 s.
        ChaneSpoonFill(SpoonLayer, 1);
        Spoon.transform.DOLocalMove(ItemOldPosToGoBack, 0.5f).SetDelay(0.5f);
    }

    void ChangeMoldParent()
    {
        // Layer 2 is Unity's built-in Ignore Raycast layer; the mold keeps its parent and sorting
        // layer here.
        Mold.layer = 2;

        gameObject.GetComponent<BoxCollider>().enabled = false;

        transform.parent.transform.DOLocalMove(new Vector3(10, 2, 0), 1).SetDelay(0.5f);
        transform.DOLocalMove(new Vector3(10, 2, 0), 1).SetDelay(0.5f);
        Mold.AddComponent<cs2dButton>().targetObject = gameObject;
        Mold.GetComponent<cs2dButton>().ActionUp = "MoldShake";

        // This move starts at once, unlike the delayed exit of the spoon.
        Mold.transform.DOLocalMove(new Vector3(0f, 2, 0), 0.5f);

    }

    void MoldShake()
    {
        // Eight half-second yoyo loops shake for four seconds; GoBackTheMold runs only after they
        // finish.
        Mold.transform.DOLocalMove(new Vector3(-1, 2), 0.5f).SetLoops(8, LoopType.Yoyo).OnComplete(GoBackTheMold);
        BowlLayer.transform.DOScale(1, 3).SetEase(Ease.Linear);
        MoldParticle.Play();
    }

    void GoBackTheMold()
    {
        Mold.transform.DOLocalMove(new Vector3(-11, 2), 0.35f);
        // The destroy delay equals the 0.35 second exit tween.
        Destroy(Mold, 0.35f);
        CompleteCheck();
    }

    public void CompleteCheck()
    {
        // Later calls do nothing, since the flag is never cleared.
        if (oneTimeonly == false)
        {
            oneTimeonly = true;
            if (call == ObjectCall.ItemCall)
            {
                nextItem.transform.DOLocalMove(itemPos, 1).SetDelay(1);
            }
            else if (call == ObjectCall.MethodCall)
            {
                reciverObject.SendMessage(MethodName);
            }
            // With call set to none, only this and the cleanup run.
            if (isPlay)
            {
                partic.Play();
                SoundManager.PlaySfx("YeahKids");
            }
            Destroy(gameObject.GetComponent(typeof(SpoonFillMold)));
            Destroy(gameObject.GetComponent(typeof(BoxCollider)));
            // The tween targets the transform, so it still plays after this component is removed.
            transform.DOLocalMoveX(10, 1);

        }
    }
}
