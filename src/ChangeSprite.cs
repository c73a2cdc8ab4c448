using UnityEngine;
using UnityEngine.UI;

public class ChangeSprite : MonoBehaviour
{
    


    public Sprite Sword;
    public Sprite Punch;
    public Image Img;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Change_Btn()
    {
        // Any sprite other than Sword, including none, becomes Sword, so only Sword turns into
        // Punch.
        if (Img.sprite == Sword)
        {
            Img.sprite = Punch;
        }
        else
        {
            Img.sprite = Sword;
        }
    }
}
