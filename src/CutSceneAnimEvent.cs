/*
 * Waits WaitTime seconds after start, then writes Value into the float parameter EventName on this
 * object's Animator, so any animator condition on that parameter changes only after the delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CutSceneAnimEvent : MonoBehaviour
{
    public string EventName;
    public float Value;
    public float WaitTime;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("ChangeEvent");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public IEnumerator ChangeEvent()
    {
        yield return new WaitForSeconds(WaitTime);
        gameObject.GetComponent<Animator>().SetFloat(EventName, Value);
    }
}
