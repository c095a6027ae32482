using UnityEngine;

//This script allows to auto-destroy a GameObject when it has no more children

public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{		
	void Update ()
	{
		// Checked every frame, so an object with no children is destroyed on its first Update.
		if (transform.childCount == 0) Object.Destroy(gameObject);
	}
} 
