using System.Collections;
using UnityEngine;

/// <summary>
/// One axe of a boss's volley: flies to its end point, spinning, then hides for reuse.
/// </summary>
public class SpecialAxeBehavior : MonoBehaviour
{
	public float moveSpeed = 12f;
	public float angleSpeed = 720f;

	public void StartAction(GameObject axe, Vector3 endPos)
	{
		StopAllCoroutines();
		StartCoroutine(Fly(axe.transform, endPos));
	}

	IEnumerator Fly(Transform axe, Vector3 endPos)
	{
		while (Vector3.Distance(axe.position, endPos) > 0.01f)
		{
			axe.position = Vector3.MoveTowards(axe.position, endPos, moveSpeed * Time.deltaTime);
			axe.Rotate(Vector3.forward, angleSpeed * Time.deltaTime);
			yield return null;
		}
		axe.rotation = Quaternion.identity;
		axe.gameObject.SetActive(false);
	}
}
