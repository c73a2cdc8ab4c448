/*
 * Each time this object is enabled, it waits Time seconds, turns on ObjectToActivate if one is
 * set, then disables itself, so enabling it again restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class AutoDeactivate : MonoBehaviour
{

    public float Time;
    public GameObject ObjectToActivate;

    // Use this for initialization
    void OnEnable()
    {
        StartCoroutine("Deactivate");

    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator Deactivate()
    {
        // Uses scaled time, so a changed Time.timeScale stretches the wait.
        yield return new WaitForSeconds(Time);

        if (ObjectToActivate != null)
        {
            ObjectToActivate.SetActive(true);

        }
        gameObject.SetActive(false);

    }
}
