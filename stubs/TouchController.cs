// Stand-in for the TouchController Asset Store script: its sticks, each with an on-screen control
// that DisableGUI hides.
using System;
using UnityEngine;

public class TouchController : MonoBehaviour
{
    public TouchStick[] sticks;
}

[Serializable]
public class TouchStick
{
    public bool guiVisible = true;

    public void DisableGUI() => guiVisible = false;
}
