using System.Collections.Generic;
using UnityEngine;

public class OnDestroy : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Runs on disable as well as on destroy, so the radar also drops hidden objects.
    /// </summary>
    void OnDisable()
    {
        if (Radar.radarObjects.Contains(this.gameObject))
        {
            Radar.radarObjects.Remove(this.gameObject);
        }
        if (Radar.borderObjects.Contains(this.gameObject))
        {
            Radar.borderObjects.Remove(this.gameObject);
        }
    }
}
