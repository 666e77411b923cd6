/*
 * Holds one sampled frame of a vehicle: body position, body rotation, two wheel rotations and the
 * frame's time stamp. Every vector and quaternion is split into separate float properties, so a
 * record holds no Unity types, only floats and float arrays.
 */
using System;
using UnityEngine;

namespace CyroRex
{
  [Serializable]
  public class GhostRecord
  {
    /// <summary>
    /// Leaves position, rotation and time at zero and gives each wheel array only one slot, unlike
    /// the five-argument constructor, which fills two.
    /// </summary>
    public GhostRecord()
    {
      this.WheelsRotations_x = new float[1];
      this.WheelsRotations_y = new float[1];
      this.WheelsRotations_z = new float[1];
      this.WheelsRotations_w = new float[1];
    }

    public GhostRecord(
      Vector3 _bodyPosition,
      Quaternion _bodyRotation,
      Quaternion _wheelRotation1,
      Quaternion _wheelRotation2,
      float frameTime)
    {
      this.FrameTime = frameTime;
      this.BodyPosition_x = _bodyPosition.x;
      this.BodyPosition_y = _bodyPosition.y;
      this.BodyPosition_z = _bodyPosition.z;
      this.BodyRotation_x = _bodyRotation.x;
      this.BodyRotation_y = _bodyRotation.y;
      this.BodyRotation_z = _bodyRotation.z;
      this.BodyRotation_w = _bodyRotation.w;
      // Wheel i is rebuilt from x[i], y[i], z[i] and w[i], so the four arrays must keep the same
      // length and order: index 0 is the first wheel passed, index 1 the second.
      this.WheelsRotations_x = new float[2];
      this.WheelsRotations_y = new float[2];
      this.WheelsRotations_z = new float[2];
      this.WheelsRotations_w = new float[2];
      this.WheelsRotations_x[0] = _wheelRotation1.x;
      this.WheelsRotations_y[0] = _wheelRotation1.y;
      this.WheelsRotations_z[0] = _wheelRotation1.z;
      this.WheelsRotations_w[0] = _wheelRotation1.w;
      this.WheelsRotations_x[1] = _wheelRotation2.x;
      this.WheelsRotations_y[1] = _wheelRotation2.y;
      this.WheelsRotations_z[1] = _wheelRotation2.z;
      this.WheelsRotations_w[1] = _wheelRotation2.w;
    }

    public float BodyPosition_x { get; set; }

    public float BodyPosition_y { get; set; }

    public float BodyPosition_z { get; set; }

    public float BodyRotation_x { get; set; }

    public float BodyRotation_y { get; set; }

    public float BodyRotation_z { get; set; }

    public float BodyRotation_w { get; set; }

    public float[] WheelsRotations_x { get; set; }

    public float[] WheelsRotations_y { get; set; }

    public float[] WheelsRotations_z { get; set; }

    public float[] WheelsRotations_w { get; set; }

    public float FrameTime { get; set; }
  }
}
