// Stand-in for UIFollowTarget (NGUI HUD Text add-on): keeps a HUD element over the object it follows; with one screen and no
// cameras here it takes the target's position.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null) transform.position = target.position;
    }
}
