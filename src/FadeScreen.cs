/*
 * Fades the loading screen by tweening the alpha of the Image at Panel/LoadingImg and of its child
 * Image to 0 to hide or to 1 to show, over the given seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class FadeScreen : MonoBehaviour
{
    public void FadeOutLoadingScreen(float time)
    {
        // Both fades start in the same call and run side by side.
        transform.gameObject.transform.Find("Panel/LoadingImg").GetComponent<Image>().DOFade(0, time);
        transform.gameObject.transform.Find("Panel/LoadingImg/Image").GetComponent<Image>().DOFade(0, time);
    }
    public void FadeInLoadingScreen(float time)
    {
        transform.gameObject.transform.Find("Panel/LoadingImg").GetComponent<Image>().DOFade(1, time);
        transform.gameObject.transform.Find("Panel/LoadingImg/Image").GetComponent<Image>().DOFade(1, time);
    }
}
