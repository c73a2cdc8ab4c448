/*
 * Types out a story one line at a time with a typewriter effect and a Next button, then either
 * flags the level complete or sets up the objective. OnEnable hides the objects and images to
 * reveal, clears the objective text and calls Btn_Next to start the first line. PlayText and
 * Btn_Next pass control back and forth through the button. Once the lines run out, the listed
 * objects and images are shown, others hidden, and this dialogue disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AutoType : MonoBehaviour
{
    public string[] Story;
    public Text txt;
    public GameObject NextBtn;

    private int CurrentIndex;
    public GameObject[] ObjectToActivate;
    public GameObject[] ObjectToDeActivate;
    public Image[] ImageToActivate;
    public string Objective;
    public Text Current_Text;
    public bool WinTrigger;
    public GameObject ObjectAfterFade;
    void OnEnable()
    {
        Current_Text.text = string.Empty;
        for (int i = 0; i < ObjectToActivate.Length; i++)
        {
            ObjectToActivate[i].SetActive(false);
        }
        for (int j = 0; j < ImageToActivate.Length; j++)
        {
            ImageToActivate[j].enabled = false;
        }

        // CurrentIndex is not reset here, so a dialogue enabled again continues from the line it
        // had reached.
        Btn_Next();
    }

    IEnumerator PlayText()
    {
        string text = Story[CurrentIndex];
        for (int i = 0; i < text.Length; i++)
        {
            char letter = text[i];
            txt.text += letter;

            yield return new WaitForSeconds(.05f);
        }
        NextBtn.SetActive(true);
        // The index advances only after typing ends, so with three lines the fourth press of Next
        // takes the finishing branch.
        CurrentIndex++;
    }


    public void Btn_Next()
    {
        if (CurrentIndex < Story.Length)
        {
            txt.text = string.Empty;
            StartCoroutine("PlayText");
            // The button is hidden while typing and shown again only when PlayText finishes, so
            // one line cannot be started twice.
            NextBtn.SetActive(false);
        }
        else
        {
            if(WinTrigger)
                GameManager.Level_Complete = true;
            else
            {
                for (int i = 0; i < ObjectToActivate.Length; i++)
                {
                    ObjectToActivate[i].SetActive(true);
                    if (ObjectToActivate[i].GetComponent<Fade>() != null && ObjectAfterFade !=null)
                    {
                        ObjectToActivate[i].GetComponent<Fade>().ActivateObject = ObjectAfterFade;
                    }
                }
                for (int j = 0; j < ImageToActivate.Length; j++)
                {
                    ImageToActivate[j].enabled = true;
                }
                for(int i=0;i<ObjectToDeActivate.Length;i++)
                {
                    ObjectToDeActivate[i].SetActive(false);
                }
                Current_Text.text = Objective;
                gameObject.SetActive(false);
            }
        }
    }
}
