using UnityEngine;

public class DistanceCalculator : MonoBehaviour
{
    public static GameObject Cur_Enemy;
    public GameObject Companion;

    // Update is called once per frame
    void Update()
    {
        // The blade and LookAtEnemy aim at the enemy in range nearest to this object; none when the
        // range is empty.
        Cur_Enemy = null;
        foreach (GameObject enemy in GameManager.EnemiesInRange)
        {
            if (Cur_Enemy == null || Vector3.Distance(transform.position, enemy.transform.position) < Vector3.Distance(transform.position, Cur_Enemy.transform.position))
            {
                Cur_Enemy = enemy;
            }
        }
        CompanionDistance.Value = Vector3.Distance(transform.position, Companion.transform.position);
        CompanionDistance.UpdateValue = true;
    }
}
