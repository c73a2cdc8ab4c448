/*
 * Draws the minimap render texture through MiniMapMaterial into a box at 4% and 25% of screen
 * size, 13% wide and 22% high.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	
	public RenderTexture MiniMapTexture;
    public Material MiniMapMaterial;
    public float offset;
	// Use this for initialization
	void Awake () {	
        offset = 10f;
	}

    void OnGUI()
    {
        Rect rect_minimap;
        rect_minimap = new Rect(0.04f * Screen.width, 0.25f * Screen.height,
        0.13f * Screen.width, 0.22f * Screen.height);
        // OnGUI fires for several events per frame, and drawing only on Repaint avoids extra
        // draws.
        if (Event.current.type == EventType.Repaint)
        {
            Graphics.DrawTexture(rect_minimap, MiniMapTexture, MiniMapMaterial);
        }

    }

}
