/*
 * Switches two configured sets of objects when AnimEnd is called: every entry in ObjectToactivate
 * is shown, then every entry in ObjectToDeactivate is hidden.
 */
using UnityEngine;

public class CutSceneAnim : MonoBehaviour {
    public GameObject[] ObjectToactivate;
    public GameObject[] ObjectToDeactivate;
    // Use this for initialization
    void Start () {
        		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void AnimEnd()
    {
        for(int i=0;i<ObjectToactivate.Length;i++)
        {
            ObjectToactivate[i].SetActive(true);
        }
        for(int i=0;i<ObjectToDeactivate.Length;i++)
        {
            ObjectToDeactivate[i].SetActive(false);
        }
    }
}
