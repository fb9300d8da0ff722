/*
 * Drives a snow cone activity in which the object named Spoon fills in the bag rectangle and
 * empties into the mold rectangle, each emptying advancing the mold sprite. The fourth emptying
 * reparents the mold, stops the spoon's dragging and gives the mold a cs2dButton aimed at
 * MoldShake. The shake grows the bowl layer, sends the mold away and runs CompleteCheck, which
 * hands off once and removes this component.
 */
using UnityEngine;
using DG.Tweening;
[RequireComponent(typeof(BoxCollider))]
public class SpoonDragAndFill : MonoBehaviour
{
    public enum ObjectCall
    {
        ItemCall, MethodCall, none
    }; 
    public ObjectCall call;
    
    [Header("Area for Bag")]
    [Header("First x for minimum Value and second one for max value. and same as for YArea")]
    public Vector2 XArea;
    public Vector2 YArea;

    [Header("Area for mold ")]
    [Header("First x for minimum Value and second one for max value. and same as for YArea")]
    public Vector2 XbArea;
    public Vector2 YbArea;


    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

    public bool isIAmFirst;
    public bool ItemScaleToHint;
    public Vector3 ItemOldPosToGoBack;
    [Header("Mold parent Set to Main object. Pass the bowl in Parent Mold")]
    public bool isMoldAvailabe;
    public GameObject ParentMold;
    public Vector3 MoldStartPosition;
    public GameObject Spoon;
    public GameObject SpoonLayer;
    public GameObject BowlLayer;
    public GameObject Mold;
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

    //Spoon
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
            // The parent slides to ItemOldPosToGoBack after half a second, while OnInit's mold
            // tween starts at once.
            transform.parent.DOLocalMove(ItemOldPosToGoBack, 1f).SetDelay(0.5f);
            OnInit();
        }
        if (ItemScaleToHint)
        {
            var X = transform.gameObject.transform.localScale;
            // A scale of (1,1,1) targets (1.1,1.1,0) and yoyos forever; z is set to 0, not kept.
            X = new Vector3(X.x + 0.1f, X.y + 0.1f, 0);
            transform.gameObject.transform.DOScale(X, 1).SetEase(Ease.InCirc, 1, 1).SetLoops(-1, LoopType.Yoyo);
        }
    }

    void OnMouseDown()
    {
        // Keeps the grab point under the cursor instead of snapping the centre to it; OnMouseDrag
        // adds this offset back.
        offset = transform.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        Cursor.visible = true;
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



        // Only an object named exactly Spoon runs the area checks; others just follow the pointer.
        if (transform.gameObject.transform.name == "Spoon")
        {
            //Filling 1
            if (gameObject.transform.position.x > XArea.x)
            {
                if (gameObject.transform.position.y > YArea.x)
                {
                    if (gameObject.transform.position.x < XArea.y)
                    {
                        // Bounds are exclusive: with XArea (-2,2) and YArea (-1,1), (0.5,0) fills
                        // but (2,0) does not.
                        if (gameObject.transform.position.y < YArea.y && SpoonFill == false)
                        {
                         
                            ChaneSpoonFill(SpoonLayer);
                            SpoonFill = true;
                        }

                    }
                }
            }
            //Empty 2

            if (gameObject.transform.position.x > XbArea.x)
            {
                if (gameObject.transform.position.y > YbArea.x)
                {
                    if (gameObject.transform.position.x < XbArea.y)
                    {
                        // Requires a full spoon, so fill and empty must alternate; moving inside
                        // the mold alone does nothing.
                        if (gameObject.transform.position.y < YbArea.y && SpoonFill == true)
                        {
                            ChaneSpoonEmpty(SpoonLayer);
                            SnowConeFilling();
                            SpoonFill = false;
                        }
                    }
                }
            }
        }
    }
    void OnMouseUp()
    {
        Cursor.visible = true;
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }

    public void ChaneSpoonFill(GameObject spoon)
    {
        spoon.transform.DOScale(1, 0.5f);
    }

    public void ChaneSpoonEmpty(GameObject spoon)
    {
        spoon.transform.DOScale(0, 0.5f);
    }


    /// <summary>
    /// Calls 0 to 2 show MoldImages 0 to 2, so the array needs three sprites, the first also making
    /// the renderer opaque white; call 3 hands off; later calls only raise the counter.
    /// </summary>
    public void SnowConeFilling()
    {
        if (countCone == 0)
        {
            Mold.GetComponent<SpriteRenderer>().sprite = MoldImages[0];
            Mold.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        else if (countCone == 1)
        {
            Mold.GetComponent<SpriteRenderer>().sprite = MoldImages[1];
        }
        else if (countCone == 2)
        {
            Mold.GetComponent<SpriteRenderer>().sprite = MoldImages[2];
        }
        else if(countCone==3)
        {
            ChangeMoldParent();
        }

        countCone++;
    }
    void ChangeMoldParent()
    {
        // After reparenting, the move below is relative to ParentMold and starts after one second.
        Mold.transform.SetParent(ParentMold.transform);
        Mold.transform.DOLocalMove(new Vector3(0.5f,2,0),1).SetDelay(1);
        Mold.transform.GetComponent<SpriteRenderer>().sortingLayerName = "FirstLayer";
        // Layer 2 is Unity's built-in Ignore Raycast layer.
        Mold.layer = 2;
        // With the collider off, OnMouse events stop; spoon and parent then slide to local x 10.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        transform.parent.transform.DOLocalMove(new Vector3(10, 2,0),1).SetDelay(0.5f);
        transform.DOLocalMove(new Vector3(10, 2, 0),1).SetDelay(0.5f);
        // MoldShake is referenced only through this string, with this object as target.
        Mold.AddComponent<cs2dButton>().targetObject = gameObject;
        Mold.GetComponent<cs2dButton>().ActionUp = "MoldShake";
    }

    void MoldShake()
    {
        // Eight half-second yoyo loops shake for four seconds before GoBackTheMold; the bowl grows
        // over three seconds alongside.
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
        if (oneTimeonly == false)
        {
            oneTimeonly = true;
            // With call set to none, only the effects and cleanup below run.
            if (call == ObjectCall.ItemCall)
            {
                nextItem.transform.DOLocalMove(itemPos, 1).SetDelay(1);
            }
            else if (call == ObjectCall.MethodCall)
            {
                reciverObject.SendMessage(MethodName);
            }
            if (isPlay)
            {
                partic.Play();
                SoundManager.PlaySfx("YeahKids");
            }
            // The final tween targets the transform, so it still plays after this component is
            // removed.
            Destroy(gameObject.GetComponent(typeof(SpoonDragAndFill)));
            Destroy(gameObject.GetComponent(typeof(BoxCollider)));
            transform.DOLocalMoveX(10, 1);

        }
    }
}
