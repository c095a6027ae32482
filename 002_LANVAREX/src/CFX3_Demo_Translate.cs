using UnityEngine;

//Simple translate script used in CFX3 demo scenes

public class CFX3_Demo_Translate : MonoBehaviour
{
	public float speed = 30f;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;	//to set if you want a projectile to move in a different axis than Z (like when firing from an arrow etc)
	public bool gravity;
	
	Vector3 dir;
	
	void Start ()
	{
		dir = new Vector3(Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f));
		// Zeroes the random angle on any axis where rotation is 0; the default randomises only Z.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}
	
	void Update ()
	{
		// Moves along the local axis, so travel follows the random rotation.
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
