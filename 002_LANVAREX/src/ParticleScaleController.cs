/*
 * Shrinks every legacy ParticleEmitter under this object to nothing and then destroys the object.
 * On each enable it records each emitter's sizes, velocities and local scale and applies 35% of
 * them. It then starts FireWallSlowSmall, which lowers that factor step by step and reapplies it
 * to the same recorded values.
 */
using UnityEngine;
using System.Collections;


public class ParticleScaleController : ParticleControllerBase
{
	private ParticleEmitter [] particleEmitters;
	
	private float[] minsize;
	private float[] maxsize;
	private Vector3[] worldvelocity;
	private Vector3[] localvelocity;
	private Vector3[] rndvelocity;
	private Vector3[] scaleBackUp;
	
	private float scale = 1f;
	
	protected override void OnThisEnable()
	{
		base.OnThisEnable();
        scale = 0.35f;
		// Includes inactive children; the per-emitter arrays below are sized to this count and
		// share its indices.
		particleEmitters = gameObject.GetComponentsInChildren<ParticleEmitter>(true);
		
		
		int Count = particleEmitters.Length;
		
		minsize = new float[Count];
		maxsize = new float[Count];
		worldvelocity = new Vector3[Count];
		localvelocity = new Vector3[Count];
		rndvelocity = new Vector3[Count];
		scaleBackUp = new Vector3[Count];
		
		for (int i=0; i<particleEmitters.Length; i++)
		{
			minsize[i] = particleEmitters[i].minSize;
			maxsize[i] = particleEmitters[i].maxSize;
			worldvelocity[i] = particleEmitters[i].worldVelocity;
			localvelocity[i] = particleEmitters[i].localVelocity;
			rndvelocity[i] = particleEmitters[i].rndVelocity;
			scaleBackUp[i] = particleEmitters[i].transform.localScale;
			
			particleEmitters[i].minSize = minsize[i] * scale;
			particleEmitters[i].maxSize = maxsize[i] * scale;
			particleEmitters[i].worldVelocity = worldvelocity[i] * scale;
			particleEmitters[i].localVelocity = localvelocity[i] * scale;
			particleEmitters[i].rndVelocity = rndvelocity[i] * scale;
			particleEmitters[i].transform.localScale = scaleBackUp[i] * scale;
		}
		
		StartCoroutine("FireWallSlowSmall");
	}
	
	IEnumerator FireWallSlowSmall()
	{
		while(scale > 0f)
		{
			// Starting at 0.35 with steps of 0.05, it takes about seven passes to reach zero or
			// just below it, with float rounding deciding the last pass.
			scale -= 0.05f;

			for (int i=0; i<particleEmitters.Length; i++)
			{
				particleEmitters[i].minSize = minsize[i] * scale;
				particleEmitters[i].maxSize = maxsize[i] * scale;
				particleEmitters[i].worldVelocity = worldvelocity[i] * scale;
				particleEmitters[i].localVelocity = localvelocity[i] * scale;
				particleEmitters[i].rndVelocity = rndvelocity[i] * scale;
				particleEmitters[i].transform.localScale = scaleBackUp[i] * scale;
				
				// Because this yield sits inside the loop, one emitter updates per frame, so each
				// pass over N emitters takes N frames plus the 0.1 s wait.
				yield return null;
			}
			
			yield return new WaitForSeconds(0.1f);
		}

        if (gameObject != null)
        {
            // Reached once scale is no longer above zero; destroying the object ends this
            // coroutine with it.
            Destroy(gameObject);
        }
		yield break;
	}

}
