/*
 * Hides any object named "Horse" on the player body layer that enters this trigger.
 */
using UnityEngine;
using LANVAREX;

public class HorseRemove : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != LayerNumber.PCBodyLayer)
        {
            return;
        }

        if (other.gameObject.name == "Horse")
        {
            other.gameObject.SetActive(false);
        }
    }
}
