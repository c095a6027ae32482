// Stand-in for tk2dTextMesh (2D Toolkit): holds its text and colour; Commit has nothing to rebuild.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";
    [SerializeField] Color _color = Color.white;

    public string text { get { return _text; } set { _text = value; } }
    public Color color { get { return _color; } set { _color = value; } }

    public void Commit() { }
}
