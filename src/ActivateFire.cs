using UnityEngine;

public class ActivateFire : MonoBehaviour {
    public GameObject Fire;
    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void Activate()
    {
        // Fire may be left unassigned, and then activating does nothing.
        if(Fire!=null)
        Fire.SetActive(true);
    }
}
