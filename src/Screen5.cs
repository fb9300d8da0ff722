/*
 * Runs a slime screen with no tapping stage. Start colours the bowl mix and the static slime,
 * points the Anima2D SpriteMeshAnimation at the chosen colour's frame and hides the animated
 * slime. BowlClick tips the bowl and chains DOExtractFromBowl, as in Screen4, ending with Hand121
 * moving in. HandCall then runs ChangeRotation, which swaps in the animated slime and shows the
 * buttons five seconds later. GlowingBtn, Home, Rate and Back are public entry points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Anima2D;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class Screen5 : MonoBehaviour
{
    public Sprite[] BowlColorLayer;
    public Sprite[] ColorSpriteClick;

    public GameObject SlimeActive;

    /// <summary>
    /// Its frame is the colour index, ItemColorSelect - 1, the same index used for the sprite
    /// arrays.
    /// </summary>
    public SpriteMeshAnimation m_SpriteMesh;

    private GameObject containInstance;

    /// <summary>
    /// BtnCall activates elements 0, 1 and 2, so the array needs at least three entries.
    /// </summary>
    public GameObject[] Btns;

    // Use this for initialization
    void Start ()
    {
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];
        GameObject.Find("MBMix3").GetComponent<SpriteRenderer>().sprite = ColorSpriteClick[GameManager.Instance.ItemColorSelect - 1];
        m_SpriteMesh.frame = GameManager.Instance.ItemColorSelect - 1;
        // The animated slime stays hidden until ChangeRotation activates it.
        SlimeActive.SetActive(false);
        showAds = false;
    }

    // Update is called once per frame
    bool showAds;
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("SlimeSelection");
        }
    }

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
        GameObject.Find("MBMix2").transform.SetParent(GameObject.Find("Bottom").transform);
        GameObject.Find("MBMix2").transform.DOLocalJump(new Vector3(0f, -1.4f, 0f), 3f, 1, 1f);
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder = 23;
        GameObject.Find("MBMix2").transform.DORotate(new Vector3(0f, 0f, 65f), 0.8f, RotateMode.LocalAxisAdd);
        GameObject.Find("MBMix2").transform.DOScale(1f, 1f);
        GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-12f, 2f, 0f), 1f).SetDelay(1f);
        // Hand121 moves in 1.5 s after the extraction starts, once the Bowl has begun to leave.
        GameObject.Find("Hand121").transform.DOLocalMove(new Vector3(0f, -2.5f, 0f), 1f).SetDelay(1.5f);
    }

    /// <summary>
    /// Stops the mixing sound at once; the rest is timed by ChangeRotation, and each call starts a
    /// separate run of it.
    /// </summary>
    public void HandCall()
    {
        GameObject.Find("SlimeMixing").GetComponent<AudioSource>().Stop();
        StartCoroutine(ChangeRotation());
    }

    IEnumerator ChangeRotation()
    {
        // After 1 s the animated slime replaces MBMix3. Once deactivated, MBMix3 is no longer
        // found by GameObject.Find, so a second call skips it.
        yield return new WaitForSeconds(1);
        SlimeActive.SetActive(true);
        GameObject.Find("MBMix3")?.SetActive(false);
        m_SpriteMesh.frame = GameManager.Instance.ItemColorSelect - 1;
        yield return new WaitForSeconds(5);
        BtnCall();
    }

    /// <summary>
    /// Wrapper that starts GlowBtn, since calling a coroutine method directly does not run its
    /// body.
    /// </summary>
    public void GlowingBtn()
    {
        StartCoroutine(GlowBtn());
    }
    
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

    void BtnCall()
    {
        Btns[0].SetActive(true);
        Btns[1].SetActive(true);
        Btns[2].SetActive(true);

        // The ad plays only on the first BtnCall after Start.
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
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void Back()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SlimeSelection2");
    }
}
