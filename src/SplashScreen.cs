/*
 * Holds the splash for four seconds, then loads build index 1 if ad consent was never recorded,
 * and otherwise the next scene, by name or by index as configured.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{


    [SerializeField]
    bool isNameofLoadingScreen;
    [SerializeField]
    int MainMenuScene;
    [SerializeField]
    string SceneName;
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(4);

        if (!Advertisements.Instance.UserConsentWasSet())
        {
            //Consent dialog not appeared before - show it
            SceneManager.LoadScene(1); 
        }
        else
        {
            // When set, SceneName is loaded and MainMenuScene is ignored.
            if (isNameofLoadingScreen)
            {
                SceneManager.LoadScene(SceneName);
            }
            else
                SceneManager.LoadScene(MainMenuScene);
        }

    }
   
   
}
