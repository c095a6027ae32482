/*
 * Static math helpers: Euclidean GCD, component-wise Vector3 arithmetic, a 0–360 angle between two
 * points, and random-draw wrappers over NGUITools.RandomRange. SetLocalPosition is an instance
 * method that reparents a child and places it.
 */
using UnityEngine;

public class MathHelper 
{
	/// <summary>
	/// Euclid's algorithm, e.g. GCD(12,18): (12,18)→(18,12)→(12,6)→(6,0), which returns 6. GCD(a,0)
	/// returns a, and GCD(0,0) returns 0.
	/// </summary>
	public static int GCD(int a, int b)
	{
		while (b != 0)
		{
			var temp = a % b;
			a = b;
			b = temp;
		}
		return a;
	}

    public static Vector3 VectorMultiply(Vector3 v1, Vector3 v2)
    {
        return new Vector3(v1.x * v2.x, v1.y * v2.y, v1.z * v2.z);
    }

    public static Vector3 VectorAdd(Vector3 v1, Vector3 v2)
    {
        return new Vector3(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z);
    }

    public static Vector3 VectorAbs(Vector3 v3)
    {
        // Only two arguments are passed, so the result's z is 0.
        return new Vector3(Mathf.Abs(v3.x), Mathf.Abs(v3.y));
    }

    public static float GetDegrees(Vector3 a, Vector3 b)
    {
        // x difference first, so 0° points along +y and 90° along +x; e.g. a−b=(−1,0) gives −90°,
        // which becomes 270°.
        float radians = Mathf.Atan2(a.x - b.x, a.y - b.y);
        float degrees = radians * 180 / Mathf.PI;

        if (degrees < 0f)
        {
            degrees += 360f;
        }

        if (degrees > 360f)
        {
            degrees -= 360f;
        }

        return degrees;
    }

    public void SetLocalPosition(GameObject parent, GameObject child, Vector3 localPos)
    {
        if( parent != null && child != null )
        {
            child.transform.parent = parent.transform;
            child.transform.localPosition = localPos;
        }
    }

    public static bool GetProbability(int min, int max, int percentage)
    {
        // The int overload uses a strict < test while the float overload uses <=.
        if (NGUITools.RandomRange(min, max) < percentage)
        {
            return true;
        }

        return false;
    }

    public static bool GetProbability(float min, float max, float percentage)
    {
        if (NGUITools.RandomRange(min, max) <= percentage)
        {
            return true;
        }

        return false;
    }

    public static float GetProbability(float min, float max)
    {
        return NGUITools.RandomRange(min, max);
    }

    public static int GetProbability(int min, int max)
    {
        return NGUITools.RandomRange(min, max);
    }
}
