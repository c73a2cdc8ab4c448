using UnityEngine;
using System.Collections;

public class Fade : MonoBehaviour
{

    public GameObject FadeIn;           // This game objects contains the images and animations that form the part of the 'Fade in'
    public GameObject FadeOut;		// This game objects contains the images and animations that form the part of the 'Fade out'
    public GameObject ActivateObject; // This is the object that will be activated once the screen has faded out

    // Use this for initialization
    void OnEnable()
    {
        FadeIn.SetActive(false);
        FadeOut.SetActive(false);

        StartCoroutine("Activate");

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs about four seconds: two of fade-in, then two of fade-out before the object disables
    /// itself.
    /// </summary>
    public IEnumerator Activate()
    {
        FadeIn.SetActive(true);

        yield return new WaitForSeconds(2);

        FadeIn.SetActive(false);

        if (ActivateObject != null)
        {
            ActivateObject.SetActive(true);
            // Cleared after use, so a later run activates nothing unless a new target is assigned.
            ActivateObject = null;
        }

        FadeOut.SetActive(true);

        yield return new WaitForSeconds(2);

        gameObject.SetActive(false);


    }
}
