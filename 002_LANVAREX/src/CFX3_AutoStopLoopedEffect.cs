using UnityEngine;

//This script allows a particle system to stop emission of particles after an effectDuration, and thus deactivate itself - meaning you can spawn the effect in your scene from script without worry that it will keep emitting forever

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{	
	public float effectDuration = 2.5f;
	
	private float d;
	
	void OnEnable ()
	{
		// Reset on every enable so a reactivated effect runs its full duration again.
		d = effectDuration;
	}
	
	void Update () 
	{
		// The stop runs once when d crosses zero; a duration of zero or less never stops.
		if (d > 0) {
			d -= Time.deltaTime;
			if (d <= 0) {
				particleSystem.Stop(true);
				CFX3_Demo_Translate tr = gameObject.GetComponent<CFX3_Demo_Translate>();
				if (tr != null) tr.enabled = false;
			}
		}
	}
}
