// Stand-in for 2D Toolkit's text mesh: keeps its text on an object that carries a MeshRenderer; draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
