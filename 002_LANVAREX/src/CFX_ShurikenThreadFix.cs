using UnityEngine;
using System.Collections;

//This script is used to prevent bugs that can occur with Shuriken particle systems due to multithreading, in which case particles won't show up.
//http://forum.unity3d.com/threads/227451-Particle-System-Multithreading-lt-Mac-Fix%29

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        // Emission is held off for one frame, then every system, children included, is restarted
        // together.
        foreach (ParticleSystem particle in systems) particle.enableEmission = false;
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        // Returning null waits exactly one frame.
        yield return null;
        foreach (ParticleSystem particle in systems)
        {
            particle.enableEmission = true;
            particle.Play(true);
        }
    }
}
