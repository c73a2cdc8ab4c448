using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneStopAnim : MonoBehaviour {
    public float TimeToStop;
    // Use this for initialization
    void Start () {
        StartCoroutine("StopAnim");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public IEnumerator StopAnim()
    {
        yield return new WaitForSeconds(TimeToStop);
        // Speed 0 freezes the Animator on its current pose after TimeToStop seconds.
        gameObject.GetComponent<Animator>().speed = 0;
    }
}
