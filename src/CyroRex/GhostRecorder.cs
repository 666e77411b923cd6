/*
 * Samples the player vehicle's body pose and two wheel rotations every 0.1 seconds into a
 * preallocated buffer while in the record state. Saving copies the filled part of the buffer into
 * a table, serializes it and passes it to GhostManager. Awake needs GameManager.Instance.Vehicle
 * with an Axles component. Record, Save and Cancel only move the state, and LateUpdate samples
 * only while the state is record.
 */
using ParkingGame.Gameplay;
using System;
using UnityEngine;

namespace CyroRex
{
  public class GhostRecorder : MonoBehaviour
  {
    public Transform bodyTrans;
    public Transform[] wheelsTrans;
    private GhostRecord[] ghostData;
    private int ghostDataIndex;
    public GhostRecorder.State state;
    public const float stepDeltaTime = 0.1f;
    private float nextUpdateTime;
    public GhostRecordsTable recordsToSave;

    /// <summary>
    /// Stores wheels 0 and 2 as the record's two wheel slots, so the vehicle needs at least three
    /// wheels. The time stamp is the game's elapsed time rather than Time.time.
    /// </summary>
    private void AddRecord() => this.ghostData[this.ghostDataIndex++] = new GhostRecord(this.bodyTrans.position, this.bodyTrans.rotation, this.wheelsTrans[0].localRotation, this.wheelsTrans[2].localRotation, GameManager.Instance.ElapsedTime);

    /// <summary>
    /// The total time here includes penalty time, while SaveToFile stores elapsed time alone.
    /// </summary>
    public GhostRecordsTable GetGhostSavedData() => new GhostRecordsTable(this.ghostDataIndex, this.ghostData, GameManager.Instance.ElapsedTime + GameManager.Instance.PenaltyTime);

    public void SaveToFile(GhostRecord[] _data, int _count, bool saveOnServer)
    {
      this.recordsToSave = new GhostRecordsTable(_count, _data, GameManager.Instance.ElapsedTime);
      GhostManager.Instance.Save(Serializer.Serialize(this.recordsToSave), ".bin", saveOnServer);
    }

    public void Record()
    {
      // Calling Record again while already recording keeps appending. Starting from idle or
      // end_record restarts at slot 0.
      if (this.state != GhostRecorder.State.record)
        this.ghostDataIndex = 0;
      this.state = GhostRecorder.State.record;
    }

    public void Save() => this.Save(false);

    public void Save(bool saveOnServer)
    {
      if (this.state != GhostRecorder.State.record)
        return;
      // Switching state first stops LateUpdate from adding more samples. The extra AddRecord then
      // captures the exact final pose.
      this.state = GhostRecorder.State.end_record;
      this.AddRecord();
      this.SaveToFile(this.ghostData, this.ghostDataIndex, saveOnServer);
    }

    public void Cancel()
    {
      if (this.state != GhostRecorder.State.record)
        return;
      // The index is kept, and the next Record resets it to 0.
      this.state = GhostRecorder.State.idle;
    }

    private void Awake()
    {
      this.recordsToSave = null;
      float recordMinutes = 10f;
      // 10 minutes × 60 / 0.1 s gives 6000 slots.
      this.ghostData = new GhostRecord[(int) (recordMinutes * 60f / stepDeltaTime)];
      Debug.Log("ghostData.Length = " + this.ghostData.Length + ", name = " + this.gameObject.name);
      this.state = GhostRecorder.State.idle;
      this.bodyTrans = GameManager.Instance.Vehicle.transform;
      Axles axles = GameManager.Instance.Vehicle.GetComponent<Axles>();
      this.wheelsTrans = new Transform[axles.NumberOfAllWheels()];
      for (int index = 0; index < axles.NumberOfAllWheels(); ++index)
        this.wheelsTrans[index] = axles.allWheels[index].transform.GetChild(0).transform;
    }

    private void LateUpdate()
    {
      if (this.bodyTrans == null)
        return;
      // nextUpdateTime starts at 0, so the first LateUpdate samples at once. It is advanced in
      // every state, so samples are at least 0.1 s apart.
      if (this.nextUpdateTime < Time.time)
      {
        this.nextUpdateTime = Time.time + stepDeltaTime;
        switch (this.state)
        {
          case GhostRecorder.State.idle:
            return;
          case GhostRecorder.State.record:
            this.AddRecord();
            break;
          default:
            return;
        }
      }
      else
        return;
    }

    public enum State
    {
      idle,
      record,
      end_record,
    }
  }
}
