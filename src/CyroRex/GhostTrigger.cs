/*
 * Starts ghost playback when a collider on the Vehicle layer enters, unless that collider's
 * grandparent is named "Trailer".
 */
using ParkingGame.Levels;
using UnityEngine;

namespace CyroRex
{
  public class GhostTrigger : LevelElement
  {
    private void OnTriggerEnter(Collider otherCollider)
    {
      if (((Object) otherCollider.transform.parent.transform.parent).name.Equals("Trailer") || otherCollider.gameObject.layer != LayerMask.NameToLayer("Vehicle"))
        return;
      GhostManager.Instance.PlayGhost();
    }
  }
}
