/*
 * Types each string in Story into txt one character every 0.05 seconds, pausing one second and
 * clearing the text between entries, then toggles the listed objects after the last one. PlayText
 * restarts itself once per entry, with CurrentIndex carrying the position between runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutSceneStory : MonoBehaviour {
    public string[] Story;
    public Text txt;
    int CurrentIndex = 0;
    public GameObject[] ObjectsToActivate;
    public GameObject[] ObjectsToDeActivate;
    // Use this for initialization
    void OnEnable()
    {
        StartCoroutine("PlayText");
    }
    void Update()
    {

    }
    IEnumerator PlayText()
    {
        string text = Story[CurrentIndex];
        for(int j=0;j<text.Length ; j++)
        {
            txt.text += text[j];
            // At 0.05 seconds per character, a 40-character entry takes two seconds to appear.
            yield return new WaitForSeconds(0.05f);
        }
        CurrentIndex += 1;
        if(CurrentIndex < Story.Length)
        {
            yield return new WaitForSeconds(1);
            txt.text = string.Empty;
            StartCoroutine("PlayText");
        }
        else
        {
            for (int j = 0; j < ObjectsToActivate.Length; j++)
            {
                ObjectsToActivate[j].SetActive(true);
            }
            for (int j = 0; j < ObjectsToDeActivate.Length; j++)
            {
                ObjectsToDeActivate[j].SetActive(false);
            }

        }
    }


}
