// Stand-in for 2D Toolkit's tk2dUIBaseItemControl: base of the UI controls.
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
    public static void ChangeGameObjectActiveState(GameObject go, bool active)
    {
        go.SetActive(active);
    }
}
