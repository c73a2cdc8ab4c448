using System.Collections.Generic;
using UnityEngine;

public class Radar : MonoBehaviour
{
    public static List<GameObject> radarObjects = new List<GameObject>();
    public static List<GameObject> borderObjects = new List<GameObject>();
    public Transform Player;
    public float Range;

    // Update is called once per frame
    void Update()
    {
        // Marked objects within Range of the player show on the radar, those beyond on its border.
        List<GameObject> marked = new List<GameObject>(radarObjects);
        marked.AddRange(borderObjects);
        radarObjects.Clear();
        borderObjects.Clear();
        foreach (GameObject obj in marked)
        {
            (Vector3.Distance(obj.transform.position, Player.position) <= Range ? radarObjects : borderObjects).Add(obj);
        }
    }
}
