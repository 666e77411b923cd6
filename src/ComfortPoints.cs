using System.Collections;
using ParkingGame.Gameplay;
using UnityEngine;

/// <summary>
/// Scene singleton holding the comfort score of the round (ScoringMode Comfort): level elements and
/// buttons add and take points; each bonus flag is granted once per round. Also keeps the bus-stop
/// timetable the doors button is judged against. Everything resets when a level loads.
/// </summary>
public class ComfortPoints : MonoBehaviour
{
	public enum ComfortPointsType
	{
		Doors,
		Waypoint,
		Sign,
		Seatbelt
	}

	private static ComfortPoints instance;

	public float startPoints = 0f;

	/// <summary>
	/// Planned arrival times (seconds of elapsed game time) at the bus stops, in order.
	/// </summary>
	public float[] busStopTimes = new float[0];

	/// <summary>
	/// How long the car stands still at a bus stop.
	/// </summary>
	public float busStopCutsceneDuration = 3f;

	[HideInInspector]
	public float currentPoints;

	private int busStopIndex;

	public bool SeatbeltBonusGranted { get; set; }
	public bool HeadLightsBonusGranted { get; set; }
	public bool WipersBonusGranted { get; set; }

	public static ComfortPoints Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(ComfortPoints)) as ComfortPoints;
			}
			return instance;
		}
	}

	/// <summary>
	/// Planned time of the next bus stop; with no stop left there is no way to be late.
	/// </summary>
	public float NextBusStopTime
	{
		get { return busStopIndex < busStopTimes.Length ? busStopTimes[busStopIndex] : float.MaxValue; }
	}

	private void Awake()
	{
		ResetPoints();
		GameManager.Instance.LevelLoaded += ResetPoints;
	}

	private void OnDestroy()
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.LevelLoaded -= ResetPoints;
		}
		if (instance == this)
		{
			instance = null;
		}
	}

	public void IncreasePoints(ComfortPointsType type, float points)
	{
		currentPoints += points;
		if (type == ComfortPointsType.Seatbelt)
		{
			SeatbeltBonusGranted = true;
		}
	}

	public void DecreasePoints(ComfortPointsType type, float points)
	{
		currentPoints -= points;
	}

	/// <summary>
	/// The car stands at the stop for busStopCutsceneDuration; the timetable moves to the next stop.
	/// </summary>
	public void StartBussStopCutscene()
	{
		busStopIndex++;
		StartCoroutine(BusStopCutscene());
	}

	private IEnumerator BusStopCutscene()
	{
		Car car = GameManager.Instance.Vehicle as Car;
		if (car != null)
		{
			car.CanDrive = false;
		}
		yield return new WaitForSeconds(busStopCutsceneDuration);
		if (car != null)
		{
			car.CanDrive = true;
		}
	}

	private void ResetPoints()
	{
		currentPoints = startPoints;
		SeatbeltBonusGranted = false;
		HeadLightsBonusGranted = false;
		WipersBonusGranted = false;
		busStopIndex = 0;
	}
}
