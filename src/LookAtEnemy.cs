using UnityEngine;

public class LookAtEnemy : MonoBehaviour
{
    // Use this for initialization
    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Faces DistanceCalculator.Cur_Enemy every frame, so that must be assigned while enabled.
        transform.LookAt(DistanceCalculator.Cur_Enemy.transform);
    }
    public void Look_()
    {
    }
}
