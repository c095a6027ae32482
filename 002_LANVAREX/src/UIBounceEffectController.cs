/*
 * Makes a UI element hop and bounce on its starting height, repeating for as long as it stays
 * enabled. OnEnable records the ground height and a random forward speed. The coroutine then waits
 * bounceDelay seconds, simulates the fall and damped bounces until the motion settles, and starts
 * again.
 */
using UnityEngine;
using System.Collections;
using LANVAREX;

public class UIBounceEffectController : MonoBehaviour
{
    private float groundPos;
    public Vector3 velocity = Vector3.zero;
    private float sleepThreshold = 0.0025f;
    private float bounceCooef = 0.6f;
    private float gravity = -9.8f;

    private Vector3 randVelocity = Vector3.zero;

    public float bounceDelay = 3.0f;

    void OnEnable()
    {
        groundPos = transform.localPosition.y;
        randVelocity = transform.forward * UnityEngine.Random.Range(0.5f, 1.5f);
        Bouncy();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void ResetBouncy()
    {
        Bouncy();
    }

    void Bouncy()
    {
        velocity = randVelocity;
        velocity.y = 1.5f;
        StartCoroutine("BouncyEffect");
    }

    IEnumerator BouncyEffect()
    {
        yield return new WaitForSeconds(bounceDelay);

        // The loop ends once speed drops below 0.05, which is 0.0025 squared.
        while (velocity.sqrMagnitude > sleepThreshold)
        {

            if (transform.localPosition.y > groundPos)
            {
                velocity.y += gravity * Time.deltaTime;
            }

            transform.position += velocity * Time.deltaTime;

            // On landing, the element snaps to ground height with z set to 0, the vertical speed
            // flips, and all components lose 40%: a downward 1.5 returns upward at about 0.9.
            if (transform.localPosition.y <= groundPos)
            {
                transform.transform.localPosition = Vector3.right * transform.transform.localPosition.x + Vector3.up * groundPos;
                velocity.y = -velocity.y;
                velocity *= bounceCooef;
            }

            yield return null;
        }

        ResetBouncy();
    }
}
