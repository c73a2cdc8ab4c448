/*
 * Drives the main menu's tweens as one group: open and close both go through a single loop. It
 * compares each element's active flag with the wanted state before toggling it, and an empty array
 * does nothing.
 */
using UnityEngine;

public class MainMenuAnim : MonoBehaviour
{
    public EasyTween[] MenuElements;

    public void MainMenuOpenAnim()
    {
        Animate(true);
    }

    public void MainMenuCloseAnim()
    {
        Animate(false);
    }

    // Only the elements not yet open (or closed) are toggled.
    void Animate(bool open)
    {
        for (int i = 0; i < MenuElements.Length; i++)
        {
            if (MenuElements[i].gameObject.activeSelf != open)
            {
                MenuElements[i].OpenCloseObjectAnimation();
            }
        }
    }
}
