/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;
using ParkingGame;
using ParkingGame.Gameplay;

public class LocalNotifications : MonoBehaviour
{
}
