/*
 * Declares a MonoBehaviour component that has no fields or methods.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ParkingGame.Cameras;
using Random = UnityEngine.Random;

public class CameraNumeric : MonoBehaviour {

}
