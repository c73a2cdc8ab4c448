using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitialFire : MonoBehaviour
{
    public GameObject FirstFire;
    // Use this for initialization

    void OnEnable()
    {
        StartCoroutine("WaitToEnable");
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator WaitToEnable()
    {
        // FirstFire appears 15 s after each enable; disabling earlier cancels the wait.
        yield return new WaitForSeconds(15);
        FirstFire.SetActive(true);
    }
}
