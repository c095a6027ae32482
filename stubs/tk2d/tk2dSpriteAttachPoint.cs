// Stand-in for tk2dSpriteAttachPoint (2D Toolkit): the attach-point transforms of a sprite.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAttachPoint : MonoBehaviour
{
    public List<Transform> attachPoints = new List<Transform>();
}
