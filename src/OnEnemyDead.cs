/*
 * Applies kill-driven changes when EnemyDead is called on an enemy: it raises the shared
 * GameManager.EnemiesKilled count, shows or hides each listed object by its matching rule, drops
 * the enemy from the in-range list and destroys it four seconds later. The count is static and
 * shared by every enemy, so the NoOfEnemyKilled and AllEnemyKilled rules compare against the
 * running total, not this enemy alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnEnemyDead : MonoBehaviour {
    public GameObject[] ObjectsToActivate;
    public enum EnableAfter
    {
        AllEnemyKilled,
        ThisEnemyKilled,
        NoOfEnemyKilled,
    }
    public enum DisAbleAfter
    {
        AllEnemyKilled,
        ThisEnemyKilled,
        NoOfEnemyKilled,
    }
    /// <summary>
    /// Read by index alongside ObjectsToActivate, so it needs at least as many entries;
    /// DisableAfter pairs with ObjectsToDeActivate the same way.
    /// </summary>
    public EnableAfter[] enableAfter;
    public int NoOfEnemies;
    public GameObject[] ObjectsToDeActivate;
    public DisAbleAfter[] DisableAfter;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void EnemyDead()
    {
        GameManager.EnemiesKilled += 1;
        for (int i=0;i<ObjectsToActivate.Length;i++)
        {
            if (enableAfter[i] == EnableAfter.AllEnemyKilled)
            {
                if (GameManager.EnemiesToKill == GameManager.EnemiesKilled)
                {
                    ObjectsToActivate[i].SetActive(true);
                }
            }
            else if (enableAfter[i] == EnableAfter.ThisEnemyKilled)
            {
                ObjectsToActivate[i].SetActive(true);
            }
            else if (enableAfter[i] == EnableAfter.NoOfEnemyKilled)
            {
                // Exact equality: with NoOfEnemies at 3, only the call that raises the total from
                // 2 to 3 fires this; later kills do not fire it again.
                if(GameManager.EnemiesKilled == NoOfEnemies)
                ObjectsToActivate[i].SetActive(true);
            }
        }
        for (int i = 0; i < ObjectsToDeActivate.Length; i++)
        {
            if (DisableAfter[i] == DisAbleAfter.AllEnemyKilled)
            {
                if (GameManager.EnemiesToKill == GameManager.EnemiesKilled)
                {
                    ObjectsToDeActivate[i].SetActive(false);
                }
            }
            else if (DisableAfter[i] == DisAbleAfter.ThisEnemyKilled)
            {
                ObjectsToDeActivate[i].SetActive(false);
            }
            else if (DisableAfter[i] == DisAbleAfter.NoOfEnemyKilled)
            {
                if (GameManager.EnemiesKilled == NoOfEnemies)
                    ObjectsToDeActivate[i].SetActive(false);
            }
        }
        // Removed here because a destroyed object gets no trigger exit, so EnemyVisiblity would
        // not take it off the list.
        if (GameManager.EnemiesInRange.Contains(gameObject))
        {
            GameManager.EnemiesInRange.Remove(gameObject);
            GameManager.ShurikenBtn();
        }
        Destroy(gameObject, 4);
    }
}
