/*
 * Plays the "ResultBoxOpen" sound each time this object is enabled.
 */
using UnityEngine;

public class BoxItemSound : MonoBehaviour 
{

	#region MonoCustom Functions
	
	protected void OnEnable()
	{
        UnitySingleton<AudioManager>.instance.PlaySound("ResultBoxOpen");
	}

    void Start()
    {
       
    }

    #endregion
}
