/*
 * Runs the title screen. On start it either shows the consent screen or goes straight to
 * StartScreen, which hides that screen, records consent as true if none was set, plays the play
 * button's tween and the music, starts ads and shows another ad two seconds later. Update melts
 * the title's liquid effect down to zero once ShowTitle is set, and Escape quits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class SlimeStartScreen1 : MonoBehaviour
{

    private bool ShowTitle;
    public GameObject GDPRScreen;
    public Sprite s_myObject;

    private IEnumerator Start()
    {

        // Without stored consent only the consent screen shows; SSCreen later runs the same
        // StartScreen.
        if (Advertisements.Instance.UserConsentWasSet())
        {
            StartCoroutine(StartScreen());
            Debug.Log("user consent set");

        }
        else
        {
            GDPRScreen.SetActive(true);
            Debug.Log("user consent  not   set");
        }




        yield return new WaitForSeconds(2);


    }
    public void SSCreen()
    {
        StartCoroutine(StartScreen());
    }
 

    public IEnumerator StartScreen()
    {
        GDPRScreen.SetActive(false);


        if (!Advertisements.Instance.UserConsentWasSet())
        {
            Advertisements.Instance.SetUserConsent(true);
        }





        GameObject.Find("PlayBtn").GetComponent<DOTweenAnimation>().DOPlay();
        SoundManager.PlayMusic("Bg");
        ShowTitle = true;
        AdsHandler.Instance.StartAds();
        yield return new WaitForSeconds(2);
        AdsHandler.Instance.ShowChartbost();

    }

    public void TermCondition()
    {
        Application.OpenURL("http://www.gamestudio.example/terms-and-conditions/");
    }

    public void Privacy()
    {
        Application.OpenURL("http://www.gamestudio.example/privacy-policy/");
    }


    void Update()
    {

        if (ShowTitle)
        {
            if (GameObject.Find("Title").GetComponent<_2dxFX_Slim>().TurnToLiquid > 0f)
            {
                // Lowers TurnToLiquid by one unit per second until it reaches zero or passes just
                // below it.
                GameObject.Find("Title").GetComponent<_2dxFX_Slim>().TurnToLiquid -= Time.deltaTime * 1f;
            }

        }
        if (Input.GetKey(KeyCode.Escape))
        {

            Application.Quit();

        }
    }

    IEnumerator NextScene()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("ActivityScreen2");
    }
}
