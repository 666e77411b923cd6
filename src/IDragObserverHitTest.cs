/*
 * Hit test returning an ObserverCollider; ref lets an implementation alter the caller's position.
 */
using UnityEngine;

public interface IDragObserverHitTest
{
	ObserverCollider HitTest(ref Vector3 position);
}
