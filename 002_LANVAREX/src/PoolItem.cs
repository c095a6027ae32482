using UnityEngine;

/// <summary>
/// An object kept by an ObjectPoolBase; ActiveObject is true while it is out in the game, and the
/// pool hands it out again once it is false.
/// </summary>
public class PoolItem : MonoBehaviour
{
    public bool ActiveObject { get; set; }
}
