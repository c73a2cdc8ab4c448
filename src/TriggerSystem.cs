using UnityEngine;
using UnityEngine.UI;

public class TriggerSystem : MonoBehaviour
{

    public GameObject[] ObjectsToActivate; // This are the objects to be activated by this Trigger system
    public GameObject[] ObjectsToDeactivate; // These are the objects to be deactivated by this trigger system
    public Image[] Img; // Sprites that are to disableted after the trigger is on.
    public GameObject ObjectAfterFade;
    public string Tag; // This tag will be use to know the target that will trigger the event
    public bool ToDestroy; // If set to true, this trigger will be Destroyed after every use;
    public bool WinTrigger; // If set to true, this Trigger will call the GameManager.Level_Complete code;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {


        if (col.gameObject.tag == Tag)
        {

            // A win trigger only raises the flag; its activate, deactivate and image lists are
            // ignored.
            if (WinTrigger)
            {
                GameManager.Level_Complete = true;
            }
            else
            {
                // Every array must be assigned with no null entries, or the loop throws and later
                // steps are skipped.
                for (int a = 0; a < ObjectsToActivate.Length; a++)                  // There might be more than just 1 object to activate, so a loop goes through all of them
                {

                    ObjectsToActivate[a].SetActive(true);

                    // SetActive has already started Fade's coroutine, but it reads ActivateObject
                    // only after its two-second wait, so this late assignment still takes effect.
                    if (ObjectsToActivate[a].GetComponent<Fade>() != null && ObjectAfterFade != null)
                    {
                        ObjectsToActivate[a].GetComponent<Fade>().ActivateObject = ObjectAfterFade;
                    }

                }

                for (int b = 0; b < Img.Length; b++)                          // Because there might be more than just 1 Image element that needs to be desactivated, a loop is needed to ensure the disabling process
                {

                    Img[b].enabled = false;

                }

                for (int c = 0; c < ObjectsToDeactivate.Length; c++)             // Same here, a loop is needed to make sure all objects have been deactivated
                {

                    ObjectsToDeactivate[c].SetActive(false);

                }
            }


            // Applies to win triggers too; Destroy takes effect at the end of the frame.
            if (ToDestroy)                                                  //  if set, the game object will Destroy itself after triggered.
            {

                Destroy(gameObject);

            }
        }
    }
}
