using UnityEngine;

//Simple rotate-around script used in CFX demo scenes
public class CFX_Demo_RotateCamera : MonoBehaviour
{
	public Transform rotationCenter;
	public float speed = 30f;
	/// <summary>
	/// Static, so one toggle pauses every rotating camera at once.
	/// </summary>
	public static bool rotating = true;
	
	void Update ()
	{		
		if (rotating) transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
