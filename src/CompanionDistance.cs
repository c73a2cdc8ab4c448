using UnityEngine;
using UnityEngine.UI;

public class CompanionDistance : MonoBehaviour {
    public Image DistanceBar;
    public static float Value=0;
    public static bool UpdateValue;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (UpdateValue)
        {
            UpdateDistance();
            // Cleared so each request redraws the bar once.
            UpdateValue = false;
        }
	}
    public void UpdateDistance()
    {
        // A Value of 10 fills the bar; 5 gives a half-full bar.
        DistanceBar.fillAmount = Value/10f ;
    }
}
