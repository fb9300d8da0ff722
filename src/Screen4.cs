/*
 * Runs a slime-making screen. Start paints the bowl mix and the big slime in the chosen colour,
 * and BowlClick tips the bowl out. Once BarActive runs, each touch on a box collider adds a small
 * slime piece and fills a bar out of 50. The next touch after 50 pieces bursts the big slime
 * through Blast, clears the pieces and hides the bar; Rest empties the bar and starts a new round.
 * Update handles presses and TouchInArea handles releases, and both share count, isClickSpawn and
 * the JelClickSet parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class Screen4 : MonoBehaviour
{

    /// <summary>
    /// These arrays, like SlimeBigLayer, are indexed by ItemColorSelect - 1, so colour 1 maps to
    /// element 0 and each array needs an entry for every selectable colour. ColorSpriteClick is
    /// used for pieces on Box1–Box3 and FrontColorSpriteClick for pieces on Box4.
    /// </summary>
    public Sprite[] BowlColorLayer;
    public Sprite[] ColorSpriteClick;
    public Sprite[] FrontColorSpriteClick;

    /// <summary>
    /// Prefab cloned for each piece a touch adds; clones go under JelClickSet and fade to opaque
    /// white while scaling to 0.8.
    /// </summary>
    public GameObject clickIns;

    List<GameObject> touchList = new List<GameObject>();
    private GameObject containInstance;
    GameObject[] touchesOld;

    public Sprite[] SlimeBigLayer; //For Blast
    /// <summary>
    /// Gate for both touch paths: set by BarActive and Rest, cleared by the burst, so touches in
    /// between are ignored.
    /// </summary>
    bool isClickSpawn;
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Bar;
    /// <summary>
    /// Pieces added since the round began, from 0 to 50; the bar fill is count / 50.
    /// </summary>
    private int count;

    /// <summary>
    /// Prefab for the five large fragments that Blast throws out.
    /// </summary>
    public GameObject ins;

    private GameObject genInstance;
    // Use this for initialization
    void Start()
    {
        // With ItemColorSelect of 3, both renderers take element 2 of their arrays; a value of 0
        // would index -1 and throw.
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];
        GameObject.Find("MBMix3").GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[GameManager.Instance.ItemColorSelect - 1];
        // Touches stay ignored until BarActive, because isClickSpawn starts false.
        Bar.SetActive(false);
        // Reset on each load of the scene, so BtnCall shows at most one ad per visit.
        showAds = false;
    }

    // Update is called once per frame
    bool showAds;
    void Update()
    {
        // TouchInArea handles the releases when the script sits on Box1, Box2 or Box3; the block
        // below handles the presses otherwise, so a tap adds one piece.
        TouchInArea();
        
        // Pieces from this path appear under the finger, converted to world space with z forced to
        // 0, unlike TouchInArea, which places them on the hit box.
        if(isClickSpawn && transform.name != "Box1" && transform.name != "Box2" && transform.name != "Box3")
        {
            if (Input.touchCount > 0)
            {
                touchesOld = new GameObject[touchList.Count];


                foreach (Touch touch in Input.touches)
                {
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    RaycastHit hit;

                    Vector3 touch_pos = Camera.main.ScreenToWorldPoint(touch.position);
                    touch_pos.z = 0;
                    // Physics.Raycast is the 3D query, so the boxes need 3D colliders within 100
                    // units; a touch that hits nothing is skipped entirely, burst branch included.
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        switch (touch.phase)
                        {
                            case TouchPhase.Began:
                                offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 11));
                                // Example: after 50 counted presses count is 50 and the bar reads
                                // 50/50 = 1; the next press falls to the else branch and bursts
                                // the slime instead of adding a piece.
                                if (count < 50)
                                {
                                    if (hit.collider.name == "Box1" || hit.collider.name == "Box2" || hit.collider.name == "Box3")
                                    {
                                        containInstance = Instantiate(clickIns, touch_pos, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                                        containInstance.GetComponent<SpriteRenderer>().sprite = ColorSpriteClick[GameManager.Instance.ItemColorSelect - 1];
                                        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
                                        containInstance.transform.DOScale(0.8f, 0.5f);
                                        count++;
                                    }
                                    else if (hit.collider.name == "Box4")
                                    {
                                        containInstance = Instantiate(clickIns, touch_pos, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                                        containInstance.GetComponent<SpriteRenderer>().sprite = FrontColorSpriteClick[GameManager.Instance.ItemColorSelect - 1];
                                        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
                                        containInstance.transform.DOScale(0.8f, 0.5f);
                                        count++;
                                    }

                                    // The bar tween and punch sound run on every press below the
                                    // limit, even when the hit collider is not a box and count did
                                    // not change.
                                    GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount((float)count / 50, 0.5f);
                                    GameObject.Find("SlimePunch").GetComponent<AudioSource>().Play();
                                }
                                else
                                {
                                    isClickSpawn = false;
                                    GameObject.Find("MBMix3").transform.DOScale(Vector2.zero, 0.5f).SetEase(Ease.InBack);
                                    // Destroy is deferred to the end of the frame, so childCount
                                    // stays fixed during the loop and every piece is removed.
                                    for (int i = 0; i < GameObject.Find("JelClickSet").transform.childCount; i++)
                                    {
                                        Destroy(GameObject.Find("JelClickSet").transform.GetChild(i).gameObject);
                                    }
                                    // RestBtn slides in after 1.5 s; GlowBtn goes to (-11.5,
                                    // -1.8), and Rest later moves it back to (1.75, 1).
                                    GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(0f, -4f, 0f), 0.1f).SetDelay(1.5f);
                                    GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(-11.5f, -1.8f, 0f), 1f).SetDelay(0.1f);
                                    Blast();
                                    SoundManager.PlaySfx("SlimeBreak");
                                    Bar.SetActive(false);

                                }
                                break;

                            case TouchPhase.Moved:

                                break;
                        }
                    }
                }
            }
        }

        // Escape, which is also the Android back button, returns to the selection scene.
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("SlimeSelection");
        }
    }

    /// <summary>
    /// The bowl moves to (-2, 2), turns -65 degrees about local Z in 0.6 s and shrinks to 0.7 over
    /// 1 s. DOExtractFromBowl runs only when that scale tween completes, so the extraction always
    /// follows the tilt.
    /// </summary>
    void BowlClick()
    {
        GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-2f, 2f, 0f), 1f);
        GameObject.Find("Bowl").transform.DORotate(new Vector3(0f, 0f, -65f), 0.6f, RotateMode.LocalAxisAdd);
        GameObject.Find("Bowl").transform.DOScale(0.7f, 1f).OnComplete(DOExtractFromBowl);
        GameObject.Find("Bowl").GetComponent<cs2dButton>().enabled = false;
        GameObject.Find("HandHint").transform.DOLocalMove(new Vector3(-2f, -12f, 0f), 1f);
    }

    void DOExtractFromBowl()
    {
        // After reparenting, the jump target (0, -1.4) is in Bottom's local space. The +65 degrees
        // added here matches the -65 given to the Bowl, and sortingOrder 23 sets the mix's draw
        // order against the other sprites in its layer.
        GameObject.Find("MBMix2").transform.SetParent(GameObject.Find("Bottom").transform);
        GameObject.Find("MBMix2").transform.DOLocalJump(new Vector3(0f, -1.4f, 0f), 3f, 1, 1f);
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder = 23;
        GameObject.Find("MBMix2").transform.DORotate(new Vector3(0f, 0f, 65f), 0.8f, RotateMode.LocalAxisAdd);
        GameObject.Find("MBMix2").transform.DOScale(1f, 1f);
        // The delays stagger the sequence: the Bowl leaves for x = -12 at 1 s, once the 1 s jump
        // has landed, and Hand1 moves in at 1.5 s.
        GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-12f, 2f, 0f), 1f).SetDelay(1f);
        GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(0f, -2.5f, 0f), 1f).SetDelay(1.5f);
    }

    /// <summary>
    /// Opens the tapping stage by showing the bar and enabling both touch paths, and ends the
    /// mixing sound at that moment.
    /// </summary>
    public void BarActive()
    {
        Bar.SetActive(true);
        isClickSpawn = true;
        GameObject.Find("SlimeMixing").GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Moves JelSet onto the big slime, then throws five fragments of the current colour.
    /// Instantiate's position is in world space even with a parent, so each fragment starts at the
    /// world origin. Each then makes one 1 s jump of height 2 to a random point local to JelSet.
    /// The x ranges step from [-3, -1.5] up to [2, 3], so the fragments fan out from left to right.
    /// </summary>
    void Blast()
    {
        GameObject.Find("JelSet").transform.position = GameObject.Find("MBMix3").transform.position;

        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-3f, -1.5f), Random.Range(-1f, 1f)), 2f, 1, 1f);

        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-2f, -1f), Random.Range(-1f, 2f)), 2f, 1, 1f);

        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-1f, 2f)), 2f, 1, 1f);

        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(1f, 2f), Random.Range(-1f, 2f)), 2f, 1, 1f);

        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(2f, 3f), Random.Range(-1f, 2f)), 2f, 1, 1f);
    }

     /// <summary>
     /// Starts a new round: count goes back to 0, the bar is emptied and shown, and the big slime
     /// grows back to full size with an overshoot. RestBtn moves away and GlowBtn comes back, and
     /// BtnCall brings in the Home, Rate and Back buttons.
     /// </summary>
     void Rest()
     {
         isClickSpawn = true;
         count = 0;
         Bar.SetActive(true);
         GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(0, 0.1f);
         GameObject.Find("MBMix3").transform.DOScale(Vector2.one, 0.5f).SetEase(Ease.OutBack);
         GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(-12f, -2f, 0f), 0.1f);
        BtnCall();
         SoundManager.PlaySfx("SlimePunch");
        GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(1.75f, 1f, 0f), 1f).SetDelay(0.1f);
    }

    /// <summary>
    /// A coroutine, so it only runs through StartCoroutine. It turns on Bloom and ValueLoops on the
    /// main camera and dims BgT and BgB to (0.4, 0.3, 0.4) for 4 s, then restores white and turns
    /// both effects off. Overlapping runs are not tracked, so the first run to finish ends the
    /// effect for all of them.
    /// </summary>
    public IEnumerator GlowBtn()
    {
        Camera.main.GetComponent<Bloom>().enabled = true;
        Camera.main.GetComponent<ValueLoops>().enabled = true;

        GameObject.Find("BgT").GetComponent<SpriteRenderer>().color = new Color(.4f, .3f, .4f, 1);
        GameObject.Find("BgB").GetComponent<SpriteRenderer>().color = new Color(.4f, .3f, .4f, 1);

        yield return new WaitForSeconds(4);
        GameObject.Find("BgT").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        GameObject.Find("BgB").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Camera.main.GetComponent<Bloom>().enabled = false;
        Camera.main.GetComponent<ValueLoops>().enabled = false;
   }

    /// <summary>
    /// Home, Rate and Back slide into place after 2.5 s; showAds lets the ad play only on the first
    /// call after Start.
    /// </summary>
    void BtnCall()
    {
        GameObject.Find("Home").transform.DOLocalMove(new Vector3(0.5f, 1f, 0f), 1f).SetDelay(2.5f);
        GameObject.Find("Rate").transform.DOLocalMove(new Vector3(-0.7f, 1f, 0f), 1f).SetDelay(2.5f);
        GameObject.Find("Back").transform.DOLocalMove(new Vector3(-2f, 1f, 0f), 1f).SetDelay(2.5f);

        if (!showAds)
        {
            showAds = true;
            AdsHandler.Instance.ShowUnityAd();
        }
    }

    public void Home()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("StartScreen1");
    }

    public void Rate()
    {
        SoundManager.PlaySfx("SlimePunch");
        // Opens the store listing for this build's Application.identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void Back()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SlimeSelection2");
    }

    /// <summary>
    /// Release path, active only on an instance named Box1–Box3. Counting waits for
    /// TouchPhase.Ended and places the piece at the hit collider's transform position, so a touch
    /// that ends off every collider adds nothing.
    /// </summary>
    void TouchInArea()
    {
        if (isClickSpawn && Input.touchCount > 0)
        {
            touchesOld = new GameObject[touchList.Count];
            touchList.CopyTo(touchesOld);
            touchList.Clear();

            foreach (Touch touch in Input.touches)
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (transform.name == "Box1" || transform.name == "Box2" || transform.name == "Box3")
                    {
                        switch (touch.phase)
                        {

                            case TouchPhase.Began:
                                offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 11));
                                break;

                            case TouchPhase.Moved:

                                break;

                            case TouchPhase.Ended:
                                // Same limit as the press path: at count 50 the next release
                                // bursts the slime, and the cleared isClickSpawn blocks both paths
                                // until Rest or BarActive runs.
                                if (count < 50)
                                {
                                    if (hit.collider.name == "Box1" || hit.collider.name == "Box2" || hit.collider.name == "Box3")
                                    {
                                        containInstance = Instantiate(clickIns, hit.transform.position, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                                        containInstance.GetComponent<SpriteRenderer>().sprite = ColorSpriteClick[GameManager.Instance.ItemColorSelect - 1];
                                        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
                                        containInstance.transform.DOScale(0.8f, 0.5f);
                                        count++;
                                    }
                                    else if (hit.collider.name == "Box4")
                                    {
                                        containInstance = Instantiate(clickIns, hit.transform.position, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                                        containInstance.GetComponent<SpriteRenderer>().sprite = FrontColorSpriteClick[GameManager.Instance.ItemColorSelect - 1];
                                        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
                                        containInstance.transform.DOScale(0.8f, 0.5f);
                                        count++;
                                    }

                                    GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount((float)count / 50, 0.5f);
                                    GameObject.Find("SlimePunch").GetComponent<AudioSource>().Play();
                                }
                                else
                                {
                                    isClickSpawn = false;
                                    GameObject.Find("MBMix3").transform.DOScale(Vector2.zero, 0.5f).SetEase(Ease.InBack);
                                    // As in Update, the deferred Destroy keeps childCount stable
                                    // for the whole loop.
                                    for (int i = 0; i < GameObject.Find("JelClickSet").transform.childCount; i++)
                                    {
                                        Destroy(GameObject.Find("JelClickSet").transform.GetChild(i).gameObject);
                                    }
                                    GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(0f, -4f, 0f), 0.1f).SetDelay(1.5f);
                                    GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(-11.5f, -1.8f, 0f), 1f).SetDelay(0.1f);

                                    Blast();
                                    SoundManager.PlaySfx("SlimeBreak");
                                    Bar.SetActive(false);
                                }

                                break;
                        }
                    }
                }
            }
        }
    }
}
