// Stand-in for the tk2d GUI text input: holds the entered text (the host types into Text).
using UnityEngine;

public class tk2dUIGuiTextInput : MonoBehaviour
{
    [SerializeField] private string text = "";

    public string Text
    {
        get { return text; }
        set { text = value ?? ""; }
    }
}
