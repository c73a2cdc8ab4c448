using UnityEngine;
using UnityEngine.SceneManagement;

public class OnCollision : MonoBehaviour {
    public GameObject Prompt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Checked first so repeated player hits leave an already shown prompt alone.
            if(Prompt.activeInHierarchy ==false)
            Prompt.SetActive(true);
        }
    }
}
