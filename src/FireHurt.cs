using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireHurt : MonoBehaviour {
    public List<string> tags;
    public Damage damage;
    // The damage coroutine now running for each object inside, so one leaving stops only its own.
    Dictionary<Collider, Coroutine> burning = new Dictionary<Collider, Coroutine>();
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
            // Re-entry replaces the stored coroutine; enter and exit use the same Collider as key.
            burning[hit] = StartCoroutine("TakeDamage", hit);
        }
    }
    void OnTriggerExit(Collider hit)
    {
        if (tags.Contains(hit.transform.tag) && burning.ContainsKey(hit))
        {
            StopCoroutine(burning[hit]);
        }
    }
    /// <summary>
    /// Deals damage every 1.5 s while inside; a destroyed collider compares equal to null and ends
    /// the loop.
    /// </summary>
    IEnumerator TakeDamage(Collider hit)
    {
        if(hit != null)
        { 
        damage.sender = transform;
        damage.hitPosition = transform.position;
        hit.transform.SendMessage("TakeDamage", damage, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        // The newest coroutine of the chain is stored, because stopping the first one would not
        // stop its successors.
        burning[hit] = StartCoroutine("TakeDamage", hit);
        }
    }
}
