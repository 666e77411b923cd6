using System.Collections;
using System.Collections.Generic;
using ParkingGame.VehicleSettings;
using UnityEngine;

/// <summary>
/// Shows particle effects at vehicle collision points, taking systems in turn from a pool. Contacts
/// within 0.4 units and 0.2 seconds of a logged one are dropped. Accepted collisions play one frame
/// later and are logged for that check.
/// </summary>
public class VehicleEffectsManager : MonoBehaviour
{
    public ParticleSystem[] collisionEffect;
    /// <summary>
    /// This index walks the pool round-robin. For example, with 3 systems the fourth collision
    /// reuses system 0 even if it is still playing.
    /// </summary>
    private int currentFree;

    public Vehicle vehicle;

    private List<CollisionLog> collisions = new List<CollisionLog>();

    private float minDistance = .4f;
    private float minTime = .2f;


    private void Awake()
    {
        // The vehicle must be assigned before Awake runs, or no collisions are ever received.
        if (vehicle != null)
        {
            vehicle.VehicleCollision += HandleVehicleCollision;
        }
    }

    private void OnDestroy()
    {
        if (vehicle != null)
        {
            vehicle.VehicleCollision -= HandleVehicleCollision;
        }
    }

    private void HandleVehicleCollision(Collision obj)
    {
        if (IsCollisionValid(obj))
        {
            StartCoroutine(WaitAndPlay(obj));
        }
    }

    public void StopAllEffects()
    {
        if(collisionEffect.Length > 0)
        {
            for (int i = 0; i < collisionEffect.Length; i++)
            {
                collisionEffect[i].Stop();
            }
        }
    }

    private IEnumerator WaitAndPlay(Collision obj)
    {
        // Waiting one frame means the contact data is read on the frame after the collision event.
        yield return null;

        PlayCollision(obj);
    }

    private void PlayCollision(Collision obj)
    {
        // An empty pool does nothing, which also keeps the modulo below from dividing by zero.
        if (collisionEffect.Length > 0)
        {
            // get the first particle from the list of available ones, marked as free
            ParticleSystem t_particle = collisionEffect[currentFree];

            // set this one to used, and move the index
            currentFree = (currentFree + 1) % collisionEffect.Length;

            // move the next in line to the next index  
            t_particle.transform.position = obj.contacts[0].point + Vector3.up;

            t_particle.Play();

            // The raw contact point is logged, not the raised particle position, so the distance
            // check compares contact against contact.
            collisions.Add(new CollisionLog()
            {
                time = Time.time,
                position = obj.contacts[0].point
            });
        }
    }

    private class CollisionLog
    {
        public float time;
        public Vector3 position;
    }

    private bool IsCollisionValid(Collision collision)
    {
        // Iterating backward lets RemoveAt drop expired entries without skipping any. An early
        // return on a duplicate leaves older entries for a later call.
        for (int i = collisions.Count - 1; i >= 0; i--)
        {
            if ((Time.time - collisions[i].time) < minTime)
            {
                if (Vector3.Distance(collisions[i].position, collision.contacts[0].point) < minDistance)
                {
                    return false;
                }
            }
            else
            {
                // Entries are pruned once they are 0.2 seconds or older, since they can no longer
                // block anything.
                collisions.RemoveAt(i);
            }
        }

        return true;
    }
}
