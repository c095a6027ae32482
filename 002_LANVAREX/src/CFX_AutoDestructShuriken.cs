/*
 * Removes a finished particle effect by a path chosen on enable: a timed destroy after waitTime
 * that shows the game panel's X mark and clears it on destroy, or a poll every waitTime seconds
 * that deactivates or destroys once no particles remain.
 */
using UnityEngine;
using System.Collections;

//This script lets you auto-destroy Shuriken particle systems

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : ParticleControllerBase
{
	public bool OnlyDeactivate;
	public bool isUseDisable;
	public float waitTime = 0.5f;

	protected override void OnThisEnable()
	{
		base.OnThisEnable ();

		if (isUseDisable)
		{
			// Cancelling first keeps a re-enable from stacking two pending calls.
			CancelInvoke("ParticleDisable");
			Invoke("ParticleDisable", waitTime);

			UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.SetXMark(true);
		}
		else
			StartCoroutine("CheckIfAlive");
	}

	public void FastDestroy()
	{
		UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.SetXMark(false);

		if (gameObject != null)
			Object.Destroy(gameObject);
	}

	void ParticleDisable()
	{
		UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.SetXMark(false);

		if (gameObject != null)
			Object.Destroy(gameObject);
	}
	
	IEnumerator CheckIfAlive()
	{
		while (true)
		{
			yield return new WaitForSeconds(waitTime);

			// IsAlive(true) includes child systems.
			if (!particleSystem.IsAlive(true)) {
				
				if (OnlyDeactivate) {
					if (gameObject != null) gameObject.SetActive(false);
				} else {
					if (gameObject != null) Object.Destroy(gameObject);
				}	

				break;
			}
		}
	}
}
