/*
 * Drives a step-by-step slime-making scene: two glue presses, two hand-wash presses, shaving cream
 * that grows until the color panel opens, a color pick and pour, and eight mixing presses, after
 * which a further press brings in the next button. Most steps end by sliding the next tool into
 * view. Scene objects are looked up by name with GameObject.Find on every use, so each one must be
 * active when its step runs. Timing comes from DOTween delays and coroutine waits, and isclick is
 * a single lock shared by the glue, wash and color steps.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using DG.Tweening;

public class SlimeScene2 : MonoBehaviour

{


    public GameObject LoadingScene;
    public GameObject mixingBar;
    /// <summary>
    /// Counts CallGlue calls; only the second call starts the glue hand.
    /// </summary>
    private int count;
    /// <summary>
    /// clickGlueCount and clickcountWash count the presses of the glue and wash steps, each capped
    /// at two; the count times 0.33 gives the fill scale.
    /// </summary>
    private int clickGlueCount;
    private int clickcountWash;
    private int clickcountShave;
    /// <summary>
    /// Shared lock: while it is set, presses for glue, wash and color selection are all ignored,
    /// and each of these steps clears it when its wait ends.
    /// </summary>
    private bool isclick;
    /// <summary>
    /// While this is set, Update grows the cream blob each frame; HandShakeup clears it to pause
    /// the growth.
    /// </summary>
    private bool ShaveClick;
    public GameObject ColorPanel;
    /// <summary>
    /// Each array is indexed by the 1-based color number minus one, so it needs an entry for every
    /// color offered.
    /// </summary>
    public Sprite[] ColorBotle, ColorSplash, SemiFinalLayer, FinalLayer;
    /// <summary>
    /// Tints for the shared drop particle; these are used only for color numbers below 10.
    /// </summary>
    public Color[] ColorGradient;
    /// <summary>
    /// Index of the next Mixanim frame, shared by HandHit and ChangeImage and capped at eight, so
    /// Mixanim needs at least eight sprites.
    /// </summary>
    private int HandHitCount;
    public Sprite[] Mixanim;
    /// <summary>
    /// Set by HandHit and cleared only by HandsOff, so mixing presses must alternate with HandsOff.
    /// </summary>
    private bool handHits;


    private void Awake()
    {

    }
    private void OnDisable()
    {

    }
    void Start()
    {

        // Resets progress, hides the loading and mixing overlays, then asks AdsHandler to load an
        // interstitial.
        LoadingScene.SetActive(false);
        HandHitCount = 0;
        count = 0;
        clickGlueCount = 0;
        isclick = false;
        ShaveClick = false;
        mixingBar.SetActive(false);
        AdsHandler.Instance.LoadIntestitialApplovin();

    }
    void RemoveScreen()
    {
        LoadingScene.SetActive(false);
        GameObject.Find("HeartParticle (2)").GetComponent<ParticleSystem>().Play();
    }

    void LoadToFailAd()
    {
        GameObject.Find("HeartParticle (1)").GetComponent<ParticleSystem>().Play();
    }

    private void Update()
    {
        if (ShaveClick)
        {
            // Grows BSHCream by 0.008 per frame until its local x scale reaches 1; from zero that
            // takes about 125 frames. The next value is read from lossyScale, the world scale.
            if (GameObject.Find("BSHCream").transform.localScale.x < 1f)
            {
                GameObject.Find("BSHCream").transform.localScale = new Vector2(GameObject.Find("BSHCream").transform.lossyScale.x + 0.008f, GameObject.Find("BSHCream").transform.lossyScale.y + 0.008f);
            }
            else
            {
                // Finish the shave step: send the cream off to x -12, disable its button, open the
                // color panel, and clear ShaveClick so this branch runs once.
                GameObject.Find("SHCream").transform.DOLocalMove(new Vector2(-12f, 0f), 1f).SetDelay(0.5f);
                GameObject.Find("SHCream").GetComponent<cs2dButton>().enabled = false;
                ColorPanel.SetActive(true);
                GameObject.Find("HeartParticle").GetComponent<ParticleSystem>().Play();

                ShaveClick = false;

            }
        }
        if (Input.GetKey(KeyCode.Escape))
        {


        }
    }

    public void CallGlue()
    {
        count += 1;
        // Only the second call starts the glue hand and its sound after 1 s; the first call and
        // any later ones do nothing visible.
        if (count == 2)
        {
            GameObject.Find("GlueHand").GetComponent<DOTweenAnimation>().DOPlay();
            GameObject.Find("Glue").GetComponent<AudioSource>().PlayDelayed(1);
        }
    }
    IEnumerator GlueHandClick()
    {
        // Ignored while any locked step is animating, or once two presses have been made.
        if (isclick == false && clickGlueCount < 2)
        {
            isclick = true;
            clickGlueCount += 1;
            GameObject.Find("GlueHand").GetComponent<cs2dButton>().enabled = false;


            if (clickGlueCount < 3)
            {
                // The glue fill scales to 0.33 after the first press and to 0.66 after the second.
                GameObject.Find("BGlue").transform.DOScale(0.33f * clickGlueCount, 0.5f).SetDelay(0.5f);
                // Six yoyo loops of 30 degrees rock the hand out and back three times, ending
                // where it began.
                GameObject.Find("GlueHand").transform.DORotate(new Vector3(0, 0, 30), 0.3f, RotateMode.LocalAxisAdd).SetLoops(6, LoopType.Yoyo);
                GameObject.Find("GlueParticle").GetComponent<ParticleSystem>().Play();
                SoundManager.PlaySfx("Glue");

                if (clickGlueCount == 2)
                {
                    // The second press hands over to the wash step: the glue hand leaves after 1.5
                    // s as HWHand slides in, and its sound follows at 2.5 s.
                    GameObject.Find("GlueHand").transform.DOLocalMove(new Vector2(-12f, 0f), 1f).SetDelay(1.5f);
                    GameObject.Find("HWHand").transform.DOLocalMove(new Vector2(2.71f, 0.14f), 1f).SetDelay(1.5f);
                    GameObject.Find("HandWash").GetComponent<AudioSource>().PlayDelayed(2.5f);
                    GameObject.Find("HeartParticle").GetComponent<ParticleSystem>().Play();
                }

                // After 2 s the lock clears and the button comes back; once two presses are done,
                // the count check makes further presses do nothing.
                yield return new WaitForSeconds(2);
                isclick = false;
                GameObject.Find("GlueHand").GetComponent<cs2dButton>().enabled = true;
            }
        }
    }
    IEnumerator HandWashClick()
    {
        if (isclick == false && clickcountWash < 2)
        {
            isclick = true;
            clickcountWash += 1;
            GameObject.Find("HWHand").GetComponent<cs2dButton>().enabled = false;
            if (clickcountWash < 3)
            {
                // Same pattern as the glue step: two presses fill BHWash to 0.33 and then 0.66,
                // and the second press sends the wash hand off to x 12 and brings the shaving
                // cream in.
                GameObject.Find("HWHand").transform.DORotate(new Vector3(0, 0, 10), 0.3f, RotateMode.LocalAxisAdd).SetLoops(4, LoopType.Yoyo).SetEase(Ease.InOutQuint);
                GameObject.Find("BHWash").transform.DOScale(0.33f * clickcountWash, 0.5f).SetDelay(0.5f);
                GameObject.Find("HWHand").GetComponent<Animator>().SetTrigger("Spray1");
                GameObject.Find("HWPart").GetComponent<ParticleSystem>().Play();
                SoundManager.PlaySfx("oil");
                if (clickcountWash == 2)
                {
                    GameObject.Find("HWHand").transform.DOLocalMove(new Vector2(12f, 0f), 1f).SetDelay(1.5f);
                    GameObject.Find("SHCream").transform.DOLocalMove(new Vector2(-2.71f, 0.14f), 1f).SetDelay(1.5f);
                    GameObject.Find("ShavingCream").GetComponent<AudioSource>().PlayDelayed(2f);
                    GameObject.Find("HeartParticle").GetComponent<ParticleSystem>().Play();
                }
                yield return new WaitForSeconds(2);
                isclick = false;
                GameObject.Find("HWHand").GetComponent<cs2dButton>().enabled = true;
            }
        }
    }


    private void HandShaveClick()
    {
        if (ShaveClick == false)
        {
            // Tilts the cream -15 degrees and starts the spray; Update keeps growing the foam
            // while ShaveClick stays set.
            ShaveClick = true;
            GameObject.Find("SHCream").transform.Rotate(new Vector3(0f, 0f, -15f), Space.Self);
            GameObject.Find("ShCreamParticle").GetComponent<ParticleSystem>().Play();
            GameObject.Find("SHCream").GetComponent<Animator>().SetTrigger("Spray1");
            SoundManager.PlaySfx("shavingCream");
        }

    }

    private void HandShakeup()
    {
        // Reverses HandShaveClick: stops the spray, tilts back by 15 degrees and pauses the
        // growth. Both tilts are relative, so only paired calls return the can to its start angle.
        GameObject.Find("ShCreamParticle").GetComponent<ParticleSystem>().Stop();

        GameObject.Find("SHCream").transform.Rotate(new Vector3(0f, 0f, 15f), Space.Self);
        ShaveClick = false;
        SoundManager.StopSfx();
    }


    public void colorBottleSelection(int num)
    {
        // num is 1-based, so choosing 1 uses element 0 of each sprite array in ColorSelect; the
        // choice is stored in GameManager so ColorDrop can read it back.
        if (isclick == false)
        {
            isclick = true;
            GameManager.Instance.ItemColorSelect = num;

            StartCoroutine(ColorSelect(num));
            SoundManager.PlaySfx("SlimePunch");
        }

    }
    IEnumerator ColorSelect(int num)
    {
        // The bottle slides out for 0.5 s, its sprite and the mix layers are swapped while it is
        // away, then it slides back; the lock clears 0.1 s after the return tween ends.
        GameObject.Find("BotleColor").transform.DOLocalMove(new Vector2(6, 1.5f), 0.5f).SetEase(Ease.InBack);
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("BotleColor").GetComponent<SpriteRenderer>().sprite = ColorBotle[num - 1];
        GameObject.Find("BSplash").GetComponent<SpriteRenderer>().sprite = ColorSplash[num - 1];
        GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = SemiFinalLayer[num - 1];
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sprite = FinalLayer[num - 1];
        GameObject.Find("MBMix11").GetComponent<SpriteMask>().sprite = FinalLayer[num - 1];
        GameObject.Find("BotleColor").transform.DOLocalMove(new Vector2(2.3f, 0.5f), 0.5f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(0.6f);
        isclick = false;

    }
    public void ColorDrop()
    {

        // Pours at once, then after 3 s tilts back the same 65 degrees and leaves. The mixing hand
        // arrives at 4 s, and its tween's completion shows the mixing bar.
        GameObject.Find("BotleColor").transform.DORotate(new Vector3(0f, 0f, 65f), 0.6f, RotateMode.LocalAxisAdd);
        GameObject.Find("BotleColor").transform.DOLocalMove(new Vector2(2, 0f), 0.5f).SetEase(Ease.InBack);
        // Colors 1 to 9 share one particle tinted from ColorGradient; a higher number, for example
        // 12, plays its own object named ColorDropParticle12.
        if (GameManager.Instance.ItemColorSelect < 10)
        {
            ParticleSystem part = GameObject.Find("ColorDropParticle").GetComponent<ParticleSystem>();
            part.startColor = ColorGradient[GameManager.Instance.ItemColorSelect - 1];
            part.Play();
            SoundManager.PlaySfx("oil", 1);
        }
        else
        {
            GameObject.Find("ColorDropParticle" + GameManager.Instance.ItemColorSelect).GetComponent<ParticleSystem>().Play();
        }

        GameObject.Find("BotleColor").transform.DORotate(new Vector3(0f, 0f, -65f), 0.6f, RotateMode.LocalAxisAdd).SetDelay(3);
        GameObject.Find("BotleColor").transform.DOLocalMove(new Vector2(12f, 0f), 1f).SetEase(Ease.InBack).SetDelay(3);

        GameObject.Find("BSplash").transform.DOScale(1, 1).SetDelay(1.5f);
        GameObject.Find("MHand1").transform.DOLocalMove(new Vector2(0, -2.5f), 1f).SetEase(Ease.InBack).SetDelay(4).OnComplete(MixBarActive);
        GameObject.Find("MBMix").transform.DOScale(1, 0.1f).SetDelay(4);
        GameObject.Find("MixingTime").GetComponent<AudioSource>().PlayDelayed(2);
        // The panel hides at once while the delayed tweens keep running.
        PanelOff();
    }
    private void MixBarActive()
    {
        mixingBar.SetActive(true);
    }

    public void PanelOff()
    {
        ColorPanel.SetActive(false);

    }
    public void PanelOn()
    {
        ColorPanel.SetActive(true);

    }

    private void HandHit()
    {
        // Repeat presses are blocked until HandsOff, and the button is disabled as well.
        if (handHits == false)
        {
            handHits = true;

            GameObject.Find("MHand").GetComponent<cs2dButton>().enabled = false;
            if (HandHitCount < 8)
            {
                // A frame advances only while the Animator's Mix flag is off; each press shows the
                // next frame and raises Mix.
                if (GameObject.Find("MHand").GetComponent<Animator>().GetBool("Mix") == false)
                {
                    GameObject.Find("MBMix").GetComponent<SpriteRenderer>().sprite = Mixanim[HandHitCount];
                    HandHitCount += 1;
                    GameObject.Find("MHand").GetComponent<Animator>().SetBool("Mix", true);
                }
            }
            else
            {

                // After eight frames, the next press fades MBMix1 to opaque white and brings in
                // the next button, while the button and handHits stay locked until HandsOff.
                GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 1f);
                GameObject.Find("NextBtn").transform.DOLocalMove(new Vector2(2.19f, -2.13f), 1f).SetDelay(1);




            }

        }
    }

    public void HandsOff()
    {
        GameObject.Find("MHand").GetComponent<Animator>().SetBool("Mix", false);
        GameObject.Find("MHand").GetComponent<cs2dButton>().enabled = true;
        handHits = false;
    }
    /// <summary>
    /// Shows Mixanim[0] to Mixanim[7], as HandHit does. It shares the counter with HandHit, so
    /// each call uses up one of the eight steps.
    /// </summary>
    public void ChangeImage()
    {

        if (HandHitCount < 8)
        {
            GameObject.Find("MBMix").GetComponent<SpriteRenderer>().sprite = Mixanim[HandHitCount];
            HandHitCount += 1;
        }

    }
    public void HideBar()
    {
        mixingBar.SetActive(false);

    }
    IEnumerator NextScene()
    {
        // Shows the cover, fades a LoadingCanvas prefab from Resources in over 0.1 s, requests an
        // interstitial, fades the canvas out over 1.4 s and loads SlimeSelection2, about 1.9 s
        // after it starts. The prefab must carry FadeScreen.
        LoadingScene.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        GameObject loading = Instantiate(Resources.Load("LoadingCanvas") as GameObject);
        loading.GetComponent<FadeScreen>().FadeInLoadingScreen(0.1f);
        AdsHandler.Instance.ShowIntestitialAdmob();
        yield return new WaitForSeconds(.4f);
        loading.GetComponent<FadeScreen>().FadeOutLoadingScreen(1.4f);
        SoundManager.PlaySfx("SlimePunch");
        yield return new WaitForSeconds(1.4f);

        SceneManager.LoadScene("SlimeSelection2");


    }
}
