/*
 * Each frame, finds every particle emitter under this object, inactive ones included, and turns
 * them all on or off to match FlyScript.wingTrails.
 */
using UnityEngine;

public class activateTrails : MonoBehaviour
{
    public Component[] emitters;

    void Update()
    {

        emitters = GetComponentsInChildren<ParticleEmitter>(true);
        if (FlyScript.wingTrails)
        { // swithing trails on/off
            foreach (ParticleEmitter emitter in emitters)
                emitter.enabled = true;
        }
        else
        {
            foreach (ParticleEmitter emitter in emitters)
                emitter.enabled = false;
        }
    }
}
