using UnityEngine;
using System.Collections;

public class Hints_ : MonoBehaviour {

    public GameObject[] Hints;
    private int CurrentHint;
    // Use this for initialization
    void OnEnable () {
        StartCoroutine("UpdateHint");
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Picks a random hint different from the current one, when there is another. A repeat restarts
    /// the coroutine without waiting.
    /// </summary>
    IEnumerator UpdateHint() {

        if (Hints.Length == 0) yield break;
        int r = Random.Range(0, Hints.Length);
        if (r == CurrentHint && Hints.Length > 1)
        {
            StartCoroutine("UpdateHint");
            yield break;
        }
        else
        {
            CurrentHint = r;
            for (int i = 0; i < Hints.Length; i++)
            {
                Hints[i].SetActive(false);
            }
            Hints[r].SetActive(true);
        }
        // Each hint stays visible for 3 seconds before the next pick.
        yield return new WaitForSeconds(3f);
        StartCoroutine("UpdateHint");
    }
}
