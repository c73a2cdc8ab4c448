/*
 * Gives a button a method that asks the application to quit.
 */
using UnityEngine;

public class exit : MonoBehaviour
{
    public void Exit()
    {
        Application.Quit();
    }
}
