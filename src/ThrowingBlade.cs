/*
 * Spawns a copy of Blade at the throwing arm and launches it at DistanceCalculator.Cur_Enemy.
 * attckBlade blocks further throws until EndThrowBlade clears it, so calls must pair.
 */
using UnityEngine;

public class ThrowingBlade : MonoBehaviour {
    public GameObject ThrowingArm, Blade;
    public bool attckBlade = false;
    public bool HideWeapon = true;
    // Use this for initialization
    void Start () {
	
	}
	

	
	// Update is called once per frame
	void Update () {
	
	}


    public void StartThrowBlade() {
        if (!attckBlade)
        {
            GameObject Temp_Blade = Instantiate(Blade, ThrowingArm.transform.position, Quaternion.identity);
            // With no current enemy, the blade is still spawned, but unrotated and with no force.
            if (DistanceCalculator.Cur_Enemy != null)
            {
                
                Temp_Blade.transform.LookAt( DistanceCalculator.Cur_Enemy.transform.position);
                Temp_Blade.GetComponent<Rigidbody>().AddForce(Temp_Blade.transform.forward * 5000f);
            }
            attckBlade = true;
            
        }
    }
    
    public void EndThrowBlade()
    {
        attckBlade = false;
    }
}
