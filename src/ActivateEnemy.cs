/*
 * Keeps this trigger at ObjectToactivate's position every frame and, when the object named
 * "PlayerCollider" crosses it, activates that target. Enter mode reacts on entry and hides this
 * object and its marker; Exit mode reacts on leaving, shows the target's marker, then hides the
 * parent.
 */
using UnityEngine;

public class ActivateEnemy : MonoBehaviour {


    public GameObject ObjectToactivate;
    public bool Enter;
    public bool Exit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = ObjectToactivate.transform.position;
    }

    void OnTriggerEnter(Collider col)
    {
        if (Enter && col.gameObject.name == "PlayerCollider")
        {
            ObjectToactivate.SetActive(true);
            gameObject.SetActive(false);
            GetComponent<MapMarker>().hide();
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (Exit && col.gameObject.name == "PlayerCollider")
        {

            ObjectToactivate.SetActive(true);
            //Activate Object Map Marker
            ObjectToactivate.GetComponent<MapMarker>().show();



            // Deactivating the parent also deactivates this child, but the rest of this call still
            // runs.
            transform.parent.gameObject.SetActive(false);
            transform.parent.gameObject.GetComponent<MapMarker>().hide();
        }
    }
}
