using UnityEngine;
using LANVAREX;

/// <summary>
/// Moves its object left with the stage's flow: FlowSpeed.flowTranslateSpeed units a second times
/// FlowSpeed.flowSpeedMultiple (0 while the flow is stopped).
/// </summary>
public class FlowScroll : MonoBehaviour
{
	void Update()
	{
		transform.position += Vector3.left * FlowSpeed.flowTranslateSpeed * FlowSpeed.flowSpeedMultiple * Time.deltaTime;
	}
}
