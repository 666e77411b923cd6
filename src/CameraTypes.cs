/*
 * Holds a camera type together with a relative camera position. The constructor sets both, and
 * read-only properties expose them. Also declares a KeyC enum whose six values run from 0 to 5.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ParkingGame.Cameras;
using Random = UnityEngine.Random;

public class CameraTypes
{
    private CameraType currentType;
    private RelativeCameraPosition currentPosition;
    /// <summary>
    /// There are no setters, so changing either value needs a new instance.
    /// </summary>
    public CameraTypes(RelativeCameraPosition position, CameraType type)
    {
        this.currentPosition = position;
        this.currentType = type;
    }
    public CameraType Type
    {
        get
        {
            return this.currentType;
        }
    }
    public RelativeCameraPosition Position
    {
        get
        {
            return this.currentPosition;
        }
    }
    public enum KeyC 
    {
        Back = 0,
        Outside = 1,
        Center = 2,
        Front = 3,
        Right = 4,
        Left = 5
    }

}
