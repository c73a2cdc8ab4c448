using UnityEngine;

public class MapMarker : MonoBehaviour
{
    /// <summary>
    /// Puts this object on the radar; Radar then keeps it on radarObjects or borderObjects.
    /// </summary>
    public void show()
    {
        if (!Radar.radarObjects.Contains(gameObject) && !Radar.borderObjects.Contains(gameObject))
        {
            Radar.radarObjects.Add(gameObject);
        }
    }

    public void hide()
    {
        Radar.radarObjects.Remove(gameObject);
        Radar.borderObjects.Remove(gameObject);
    }
}
