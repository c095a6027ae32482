/*
 * Animates a UILabel counting up to a target. StartNumberPlus arms it, and each Update adds a
 * random step from randValue, clamps to the target and writes the value with group separators. On
 * reaching the target, or on NumberPlusEventStop, it writes the final value, runs the callback
 * once and destroys itself. NGUIHelper adds this component on demand.
 */
using UnityEngine;

public class NGUINumberPlus : MonoBehaviour 
{
	private System.Action numberEventCallBack;
	private UILabel numberShowLabel;
	private int maxAddNumber;
	private int addNumber;
	private bool isNumberEventPlaying = false;

	/// <summary>
	/// Step sizes; one is picked per frame.
	/// </summary>
	private int[] randValue = { 1029, 1285, 369, 992, 1428, 1234, 295, 632, 827, 1053, 1092 };

	public void NumberPlusEventStop()
	{
		AddNumberEventEnd();
	}

	public void StartNumberPlus( ref UILabel addNumberShowLabel, int maxNumber, System.Action callBack )
	{
		// A second start while counting is ignored, keeping the original target and callback.
		if( isNumberEventPlaying )
		{
			return;
		}

		addNumber = 0;

		maxAddNumber = maxNumber;
		numberShowLabel = addNumberShowLabel;

		if( callBack != null )
		{
			numberEventCallBack = callBack;
		}

		isNumberEventPlaying = true;
	}

	void Update()
	{
		if( isNumberEventPlaying )
		{
			// Picks a random index from the range 0 to Length-1 of the step table.
			int currentAddValue = randValue[MathHelper.GetProbability(0, (randValue.Length - 1))];

			addNumber += currentAddValue;
			// Clamp, e.g. target 2000: 1500 + 1029 = 2529 → 2000, which ends the count.
			addNumber = addNumber >= maxAddNumber ? maxAddNumber : addNumber;

			// The "#,###" format shows nothing for 0.
			numberShowLabel.text = string.Format("{0:#,###}", addNumber);

			if( addNumber >= maxAddNumber )
			{
				AddNumberEventEnd();
			}
		}
	}

	private void AddNumberEventEnd()
	{
		isNumberEventPlaying = false;

		// With a target of 0 or less, the label keeps the value from the last Update.
		if( maxAddNumber > 0 && numberShowLabel != null )
		{
			numberShowLabel.text = string.Format("{0:#,###}", maxAddNumber);
		}

		if( numberEventCallBack != null )
		{
			numberEventCallBack();
			numberEventCallBack = null;
		}

		// Removing the component means the next count adds a fresh one with reset state.
		MonoBehaviour.Destroy( this );
	}
}
