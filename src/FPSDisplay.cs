/*
 * Shows a smoothed frame rate on a UI Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour {

	float deltaTime;
	float fps ;

	public Text DisplayText;

	void Update(){
		// Moves the average 10% toward the latest frame time.
		deltaTime	+=	(Time.deltaTime	-	deltaTime)	*	0.1f;
		fps	=	(1.0f	/	deltaTime);

		DisplayText.text = "FPS is : " +  fps;
	}
}
