/*
 * Runs a fade-covered swap each time the object is enabled: FadeIn shows for two seconds, the
 * listed objects are toggled right after it is hidden, FadeOut is then shown, and two seconds
 * later the object disables itself, which also stops its coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneFade : MonoBehaviour {
    public GameObject FadeIn, FadeOut;
    public GameObject[] ObjectToactivate;
    public GameObject[] ObjectToDeactivate;
    // Use this for initialization
    void OnEnable () {
        // Both are turned off first so each enable starts the sequence with neither fade object
        // showing.
        FadeIn.SetActive(false);
        FadeOut.SetActive(false);
        StartCoroutine("Activate");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public IEnumerator Activate()
    {
        FadeIn.SetActive(true);
        yield return new WaitForSeconds(2);
        FadeIn.SetActive(false);
        for (int i = 0; i < ObjectToactivate.Length; i++)
        {
            ObjectToactivate[i].SetActive(true);
        }
        for (int i = 0; i < ObjectToDeactivate.Length; i++)
        {
            ObjectToDeactivate[i].SetActive(false);
        }
        FadeOut.SetActive(true);
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }
}
