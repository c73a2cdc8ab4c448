/*
 * Keeps GameManager.EnemiesInRange in step with which Enemy-tagged objects are inside this
 * trigger, and calls GameManager.ShurikenBtn after each change so the shuriken control can be
 * refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyVisiblity : MonoBehaviour {


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            // The Contains check stops a second collider or a repeated enter from listing the same
            // enemy twice.
            if (!GameManager.EnemiesInRange.Contains(col.gameObject))
            {
                GameManager.EnemiesInRange.Add(col.gameObject);
                GameManager.ShurikenBtn();
            }

        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            if (GameManager.EnemiesInRange.Contains(col.gameObject))
            {
                GameManager.EnemiesInRange.Remove(col.gameObject);
                GameManager.ShurikenBtn();
            }
        }
    }
}
