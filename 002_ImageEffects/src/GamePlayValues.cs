/*
 * Holds game-wide flags as static fields that any script can read without an instance; steering
 * control and music start on.
 */
using UnityEngine;

public class GamePlayValues : MonoBehaviour
{
	public static bool isSteeringConrtol =true;
	public static bool isButtonsConrtol;
	public static bool isAccelerometerConrtol;
	public static bool isMusicOn = true;
	public static bool isGamePaused ;
	public static bool islevelCompleted;
	public static bool isLevelFailed;
}
