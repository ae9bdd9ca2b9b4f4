/*
 * Static clock and frame delta that ignore Time.timeScale, so they still advance when timeScale is
 * zero.
 */
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float time
	{
		get { return Time.unscaledTime; }
	}

	public static float deltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
