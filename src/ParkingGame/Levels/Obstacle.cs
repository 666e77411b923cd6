/*
 * A level element with a collision penalty; ReactToCollision does nothing unless overridden.
 */
using UnityEngine;

namespace ParkingGame.Levels {
	public class Obstacle : LevelElement {
		
		public float collisionPenalty;

		public virtual void ReactToCollision(Collision collision){
		}
	}
}
