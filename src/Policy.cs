/*
 * Opens an account-specific privacy policy or terms page in the system browser, depending on the
 * selected account, and loads the main menu scene either by name or by build index. The three
 * public methods are independent of each other and share only the serialized settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Policy : MonoBehaviour
{
    public enum Acount { calderia, minonia,daltelin,minedor,bellelix,quaravia,obvolin,brivobex,torsara,None }
    /// <summary>
    /// Defaults to None, so PrivacyPolicy opens nothing and TermsAndCondition only logs a warning
    /// until an account is chosen, for example in the Inspector, since Unity serializes public
    /// fields.
    /// </summary>
    public Acount account = Acount.None;
    [SerializeField] private int MainMenuSceneNumber;
    [SerializeField] private string MainMenuSceneName;
    /// <summary>
    /// When true, LetsPlay uses MainMenuSceneName. When false, it uses MainMenuSceneNumber, which
    /// must be a valid index in the build settings.
    /// </summary>
    [SerializeField] private bool CallSceneWithName;


    private void Start()
    {
    }

    /// <summary>
    /// Walks an if/else chain on account and opens at most one page per call through
    /// Application.OpenURL. An account with no matching branch does nothing.
    /// </summary>
    public void PrivacyPolicy()
    {
        if (account == Acount.None)
        {

        }
        else if (account == Acount.calderia) {
            Application.OpenURL("http://www.soltevel.example/privacy-policy/");
            Debug.Log("soltevel");
        }
        else if (account == Acount.bellelix)
        {
            Application.OpenURL("http://bellelix.example/privacy-policy.htm");
 
        }    else if (account == Acount.quaravia)
        {
            Application.OpenURL("http://www.quaravia.example/privacy-policy/");

        }
        else if (account == Acount.obvolin)
        {
            Application.OpenURL("http://www.obvolin.example/privacy-policy/");

        }   else if (account == Acount.torsara)
        {
            Application.OpenURL("http://www.torsara.example/privacy-policy");

        }
        else if (account == Acount.brivobex)
        {
            Application.OpenURL("http://www.brivobex.example/privacy-policy/");

        } else if (account == Acount.minonia)
        {
            Application.OpenURL("https://www.dradavia.example/privacy-policy/");

        } else if (account == Acount.minedor)
        {
            Application.OpenURL("http://www.belneza.example/privacy-policy.html");

        } else if (account == Acount.daltelin)
        {

        }
    
    
    }

    public void TermsAndCondition()
    {
        // With no account selected, this only writes two log lines and opens no page.
        if (account == Acount.None)
        {
            Debug.Log("=====Warning=====");
            Debug.Log("Please! Select Account");

      
        } else if (account == Acount.calderia)
        {
        }
        else if (account == Acount.bellelix)
        {
            Application.OpenURL("http://www.bellelix.example/terms-and-conditions/");

        }
        else if (account == Acount.quaravia)
        {
        }
        else if (account == Acount.obvolin)
        {
            Application.OpenURL("http://www.obvolin.example/terms-and-conditions/");

        }
        else if (account == Acount.torsara)
        {

        }
        else if (account == Acount.brivobex)
        {
            Application.OpenURL("http://www.brivobex.example/terms-and-conditions/");

        }
        else if (account == Acount.minonia)
        {
            Application.OpenURL("https://www.dradavia.example/terms-and-conditions/");

        }
        else if (account == Acount.minedor)
        {

        } else if (account == Acount.daltelin)
        {
            Application.OpenURL("http://www.ralnerel.example/terms-and-conditions/");

        }

    }
    /// <summary>
    /// LoadScene replaces the current scene, because it uses the default single load mode.
    /// </summary>
    public void LetsPlay()
    {
        if (CallSceneWithName)
        {
            SceneManager.LoadScene(MainMenuSceneName);
        }
        else
        {
            SceneManager.LoadScene(MainMenuSceneNumber);
        }
    }
}
