/*
 * Bundles a count of ghost records, a copy of the first Count entries and a total time. The
 * three-argument constructor needs _data to hold at least _count entries. The two-argument
 * constructor stores a time of 0.
 */
using System;

namespace CyroRex
{
  [Serializable]
  public class GhostRecordsTable
  {
    public GhostRecordsTable()
    {
    }

    public GhostRecordsTable(int _count, GhostRecord[] _data)
      : this(_count, _data, 0.0f)
    {
    }

    public GhostRecordsTable(int _count, GhostRecord[] _data, float _time)
    {
      this.Count = _count;
      this.Data = new GhostRecord[this.Count];
      this.Time = _time;
      for (int index = 0; index < this.Count; ++index)
        this.Data[index] = _data[index];
    }

    public GhostRecord[] Data { get; set; }

    public int Count { get; set; }

    public float Time { get; set; }
  }
}
