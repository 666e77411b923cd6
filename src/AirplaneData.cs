/*
 * Serializable snapshot of an airplane's rotation, position and landed state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AirplaneData
{
    public Quaternion airplaneRot;
    public Vector3 airplanePos = Vector3.zero;
    
    public bool wasOnLand = true;
}
