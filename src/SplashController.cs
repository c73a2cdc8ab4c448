/*
 * Runs a timed transition when its object is enabled, with isSplash choosing the path. The
 * non-splash path waits four seconds, fades, then swaps PreviousPanel for CurrentPanel and plays
 * its opening animation. The splash path waits, fades, destroys a named leftover object if it
 * exists and loads another scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class SplashController : MonoBehaviour
{
    public GameObject PreviousPanel;
    public GameObject CurrentPanel;
    public GameObject FadeObject;
    public bool isSplash;
    void OnEnable()
    {
        if (!isSplash)
        {
            StartCoroutine("LoadScreen");
        }
        else
        {
            StartCoroutine("Splash");
        }
    }
    void Update()
    {

    }
    public IEnumerator LoadScreen()
    {
        yield return new WaitForSeconds(4f);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        // The second toggle runs in the same frame as the panel swap, so the swap happens as the
        // fade starts turning back.
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        PreviousPanel.SetActive(false);
        CurrentPanel.SetActive(true);
        CurrentPanel.GetComponent<MainMenuAnim>().MainMenuOpenAnim();
    }
    public IEnumerator Splash()
    {
        yield return new WaitForSeconds(4f);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(2f);
        if (GameObject.Find("ChartboostTimer") != null)
        {
            Destroy(GameObject.Find("ChartboostTimer"));
        }

        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        SceneManager.LoadScene(11);
    }

}
