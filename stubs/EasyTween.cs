// Stand-in for the EasyTween Asset Store script: it plays no tween; OpenCloseObjectAnimation opens
// its object (active) when closed and closes it (inactive) when open.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public void OpenCloseObjectAnimation() => gameObject.SetActive(!gameObject.activeSelf);
}
