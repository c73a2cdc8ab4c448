using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireHurt : MonoBehaviour {
    public List<string> tags;
    public Damage damage;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider hit)
    {
        if (tags.Contains(hit.transform.tag))
        {
            StartCoroutine("TakeDamage", hit);
        }
    }
    void OnTriggerExit(Collider hit)
    {
        if (tags.Contains(hit.transform.tag))
        {
            StopCoroutine("TakeDamage");
        }
    }
    IEnumerator TakeDamage(Collider hit)
    {
        if(hit != null)
        { 
        damage.sender = transform;
        damage.hitPosition = transform.position;
        hit.transform.SendMessage("TakeDamage", damage, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("TakeDamage", hit);
        }
    }
}
