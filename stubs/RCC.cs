// Stand-in for the car-controller package (RCC_Settings, RCC_CarControllerV3, RCC_AICarController,
// RCC_Demo): no car physics. The host drives, sets driftingNow and moves the cars itself.
using System.Linq;
using UnityEngine;

public class RCC_Settings
{
	public enum BehaviorType { Fun, Drift }

	static RCC_Settings instance;
	public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings()); } }

	public BehaviorType behaviorType;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
	public bool driftingNow;
}

public class RCC_AICarController : MonoBehaviour
{
}

public class RCC_Demo : MonoBehaviour
{
	public Transform spawnPoint;

	// Puts the active car tagged "Player" back upright at the spawn point.
	public void Spawn()
	{
		RCC_CarControllerV3 car = FindObjectsOfType<RCC_CarControllerV3>().FirstOrDefault(c => c.gameObject.CompareTag("Player"));
		if (car == null) return;
		car.transform.position = spawnPoint.position;
		car.transform.rotation = spawnPoint.rotation;
	}
}
