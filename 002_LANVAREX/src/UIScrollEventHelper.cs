using UnityEngine;

/// <summary>
/// Moves the staff roll back to its start when it reaches this trigger.
/// </summary>
public class UIScrollEventHelper : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter( Collider collider )
	{
		if( collider != null )
		{
			if (collider.tag == "StaffRoll") 
			{
				Transform parentTrans = collider.transform.parent;
				if( parentTrans )
				{
					// Resets the roll parent to y -170 so the credits scroll again.
					parentTrans.localPosition = Vector3.down * 170f;
				}
			}
		}
	}
}
