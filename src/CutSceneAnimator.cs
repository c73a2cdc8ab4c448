/*
 * Controls this object's Animator for a cutscene: Start sets its playback speed to AnimSpeed, and
 * AnimStop disables it and enables every Animator in AnimToPlay, handing playback over to them.
 */
using UnityEngine;

public class CutSceneAnimator : MonoBehaviour {
    public bool InitialAnim = false;
    public float AnimSpeed;
    public Animator[] AnimToPlay;
    // Use this for initialization
    void Start () {
        gameObject.GetComponent<Animator>().speed = AnimSpeed;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Acts only while InitialAnim is false, and in that case leaves the object's own Animator
    /// disabled with its speed set to AnimSpeed.
    /// </summary>
    public void Initial()
    {
        if (!InitialAnim)
        {
            if (InitialAnim)
            {
                gameObject.GetComponent<Animator>().enabled = true;
            }
            else
            {
                gameObject.GetComponent<Animator>().enabled = false;
            }
            gameObject.GetComponent<Animator>().speed = AnimSpeed;
        }
    }
    public void AnimStop()
    {
        gameObject.GetComponent<Animator>().enabled = false;
        for(int i=0;i< AnimToPlay.Length;i++)
        {
            AnimToPlay[i].enabled = true;
        }
    }
}
