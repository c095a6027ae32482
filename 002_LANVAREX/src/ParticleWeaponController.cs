/*
 * Drives a weapon effect that follows a target through ParticleControllerBase and reacts to the
 * target and to the player's death state. OnThisEnable scales the legacy emitters to 0.6 of the
 * values recorded on the first enable, and records or restores each ParticleSystem's startSize.
 * When the followed target goes inactive, ParticleDeActivate shrinks the emitters and waits for
 * the target to return before growing them and following again; without emitters, it zeroes
 * startSize and later restores it. In parallel, PlayerDieConfirm strips the horizontal force from
 * each ParticleAnimator while the player is dead and restores it afterwards, looping for the
 * object's lifetime.
 */
using UnityEngine;
using System.Collections;

public class ParticleWeaponController : ParticleControllerBase
{
	private ParticleEmitter [] particleEmitters;
	private ParticleAnimator [] particleAnimators;
	
	private float[] minsize;
	private float[] maxsize;
	private Vector3[] worldvelocity;
	private Vector3[] localvelocity;
	private Vector3[] rndvelocity;
	private Vector3[] scaleBackUp;
	private Vector3[] force;
	
	private ParticleSystem [] particleSystems;
    private float[] particleScale;
	
	
	private float scale = 1f;
	
    protected override void AwakeInit()
    {
        base.AwakeInit();
    }
	protected override void OnThisEnable()
	{
		base.OnThisEnable();
        // The emitter values captured at the first enable are set here to 60% of those values.
        // FireWallSlowBig later grows them back only to about 0.5.
        scale = 0.6f;
		particleEmitters = gameObject.GetComponentsInChildren<ParticleEmitter>(true);
		
		
		if(particleEmitters != null && particleEmitters.Length > 0)
		{
			// Animator forces are read on every enable, unlike the emitter values, so the later
			// restore uses whatever force was current at the most recent enable.
			particleAnimators = gameObject.GetComponentsInChildren<ParticleAnimator>(true);
			
			int particleAnimatorsCount = particleAnimators.Length;
			force = new Vector3[particleAnimatorsCount];
			
			for (int i=0; i<particleAnimatorsCount; i++)
			{
				force[i] = particleAnimators[i].force;
			}
			
			int Count = particleEmitters.Length;
			// Records values only on the first enable or when the emitter count changes; later
			// enables reuse the first snapshot, so scaling never compounds on values that were
			// already scaled.
			bool captureEmitters = minsize == null || minsize.Length != Count;
			
			if(captureEmitters)
			{
				minsize = new float[Count];
				maxsize = new float[Count];
				worldvelocity = new Vector3[Count];
				localvelocity = new Vector3[Count];
				rndvelocity = new Vector3[Count];
				scaleBackUp = new Vector3[Count];
			}
			
			for (int i=0; i<particleEmitters.Length; i++)
			{
				if(captureEmitters)
				{
					minsize[i] = particleEmitters[i].minSize;
					maxsize[i] = particleEmitters[i].maxSize;
					worldvelocity[i] = particleEmitters[i].worldVelocity;
					localvelocity[i] = particleEmitters[i].localVelocity;
					rndvelocity[i] = particleEmitters[i].rndVelocity;
					scaleBackUp[i] = particleEmitters[i].transform.localScale;
				}
				
				particleEmitters[i].minSize = minsize[i] * scale;
				particleEmitters[i].maxSize = maxsize[i] * scale;
				particleEmitters[i].worldVelocity = worldvelocity[i] * scale;
				particleEmitters[i].localVelocity = localvelocity[i] * scale;
				particleEmitters[i].rndVelocity = rndvelocity[i] * scale;
				particleEmitters[i].transform.localScale = scaleBackUp[i] * scale;
			}
		}
		
		
		particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);
		if(particleSystems != null && particleSystems.Length > 0)
		{
			// On the first enable startSize is recorded; on later enables the recorded size is
			// written back, which undoes a zero left by ParticleSystemDeActive.
			bool captureSystems = particleScale == null || particleScale.Length != particleSystems.Length;
			if(captureSystems)
			{
				particleScale = new float[particleSystems.Length];
			}
			
			int particleSystemsCount =  particleSystems.Length;
			for (int i=0; i<particleSystemsCount; i++)
			{
				if(particleSystems[i] != null)
				{
					if(captureSystems)
					{
						particleScale[i] = particleSystems[i].startSize;
					}
					else
					{
						particleSystems[i].startSize = particleScale[i];
					}
				}
			}
			
		}
	}
	
	protected override void Init()
	{
		base.Init();
		// Started from Start, so it begins after the first OnEnable has filled particleAnimators
		// and force.
		StartCoroutine("PlayerDieConfirm");
		
	}
	
	IEnumerator PlayerDieConfirm()
	{	
		while(!UnitySingleton<InGamePlayManager>.instance.GetPlayer.DieConfirm())
		{
			yield return null;
		}
		
		if(particleAnimators != null && particleAnimators.Length > 0)
		{
			for (int i=0; i<particleAnimators.Length; i++)
			{
				if(particleAnimators[i] != null)
				{
					// Keeps only the y component: a force of (3, -2, 5) becomes (0, -2, 0), which
					// drops z as well as x.
					particleAnimators[i].force = (Vector3.right * 0f) + (Vector3.up * particleAnimators[i].force.y) ;
				}
				yield return null;
			}
		}
		else
		{
			// With no animators there is nothing to toggle, so the watch ends here.
			StopCoroutine("PlayerDieConfirm");
			yield break;
		}
		
		
		while(UnitySingleton<InGamePlayManager>.instance.GetPlayer.DieConfirm())
		{
			yield return null;
		}
		
		if(particleAnimators != null && particleAnimators.Length > 0)
		{
			for (int i=0; i<particleAnimators.Length; i++)
			{
				if(particleAnimators[i] != null)
				{
					// force is indexed like particleAnimators, since both were filled in the same
					// OnThisEnable.
					particleAnimators[i].force = force[i];
				}
				yield return null;
			}
		}
		else
		{
			StopCoroutine("PlayerDieConfirm");
			yield break;
		}
		
		// Restarts itself to wait for the next death, so this watch repeats for as long as the
		// component runs.
		StartCoroutine("PlayerDieConfirm");
	}
	
	protected override void ParticleDeActivate()
	{
		base.ParticleDeActivate();
		if(particleEmitters != null && particleEmitters.Length > 0)
		{
			// The shrink runs while TargetActiveWait waits for the target to become active again.
			StartCoroutine("FireWallSlowSmall");
			
			StartCoroutine("TargetActiveWait",targetObject);
		}
		else
		{
			StartCoroutine("ParticleSystemDeActive");
		}
	}
	
	IEnumerator TargetActiveWait(Transform target)
	{
		if (target != null)
		{
			while (target.gameObject.activeSelf == false)
			{
				yield return null;
			}

			// FireWallSlowBig stops any shrink still running before it grows the emitters, and
			// following resumes on the same target.
			StartCoroutine("FireWallSlowBig");
			StartCoroutine(PositionSetting(target, Vector3.zero));
		}
		yield break;
	}
	
	IEnumerator ParticleSystemActive()
	{
		if(targetObject != null)
		{
			while(targetObject.gameObject.activeSelf == false)
			{
				yield return null;
			}
		
			if(particleSystems != null && particleSystems.Length > 0)
			{
				int  particleSystemsCount = particleSystems.Length;
				for (int i=0; i<particleSystemsCount; i++)
				{
					if(particleSystems[i] != null)
					{
						particleSystems[i].startSize = particleScale[i];
					}
				}
				
			}
			
			
			StartCoroutine(PositionSetting(targetObject, Vector3.zero));
		}
		yield break;
	}
	
	IEnumerator ParticleSystemDeActive()
	{
		if(targetObject != null)
		{
			// This is reached right after the target went inactive, so the wait normally ends at
			// once.
			while(targetObject.gameObject.activeSelf == true)
			{
				yield return null;
			}
		
			if(particleSystems != null && particleSystems.Length > 0)
			{
				int  particleSystemsCount = particleSystems.Length;
				for (int i=0; i<particleSystemsCount; i++)
				{
					if(particleSystems[i] != null)
					{
						// A zero start size makes newly emitted particles zero-sized while the
						// components stay enabled.
						particleSystems[i].startSize = 0f;
					}
				}
				
			}
			
			// Hands off to ParticleSystemActive, which waits for the target to return, writes back
			// the recorded sizes and follows it again.
			StartCoroutine("ParticleSystemActive",targetObject);
		}
		
		
		
		yield break;
	}
	
	IEnumerator FireWallSlowSmall()
	{
		// Both coroutines write scale, so each stops the other first to keep them from pushing it
		// in opposite directions.
		StopCoroutine("FireWallSlowBig");
		while(scale > 0f)
		{
			// From 0.6 the factor runs 0.5, 0.4 and so on down to about zero; each step yields
			// once per emitter and once more after.
			scale -= 0.1f;
			
			int Count = particleEmitters.Length;
			for (int  i = 0; i < Count; i++)
			{
				particleEmitters[i].minSize = minsize[i] * scale;
				particleEmitters[i].maxSize = maxsize[i] * scale;
				particleEmitters[i].worldVelocity = worldvelocity[i] * scale;
				particleEmitters[i].localVelocity = localvelocity[i] * scale;
				particleEmitters[i].rndVelocity = rndvelocity[i] * scale;
				particleEmitters[i].transform.localScale = scaleBackUp[i] * scale;
				
				yield return null;
			}
			
				
			yield return null;
		}
		
		yield break;
	}
	
	IEnumerator  FireWallSlowBig()
	{
		StopCoroutine("FireWallSlowSmall");
		// Grows by 0.1 until scale is at least 0.5, so from about zero it takes five or six steps,
		// depending on float rounding.
		while(scale < 0.5f)
		{
			scale += 0.1f;
			
			for (int i=0; i<particleEmitters.Length; i++)
			{
				particleEmitters[i].minSize = minsize[i] * scale;
				particleEmitters[i].maxSize = maxsize[i] * scale;
				particleEmitters[i].worldVelocity = worldvelocity[i] * scale;
				particleEmitters[i].localVelocity = localvelocity[i] * scale;
				particleEmitters[i].rndVelocity = rndvelocity[i] * scale;
				particleEmitters[i].transform.localScale = scaleBackUp[i] * scale;
				
				yield return null;
			}
			
			
			yield return null;
		}
		
		yield break;
	}
	
	
	protected override void OnThisDestroy()
	{
		base.OnThisDestroy();
	}
}
