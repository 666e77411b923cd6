/*
 * At start, spawns the splash prefab from Resources under this object at its position, and hands
 * the splash transform to BoatController as the engine spume.
 */
using UnityEngine;

public class WaterSplashCreator : MonoBehaviour
{
    private void Start()
    {
        GameObject splash = Object.Instantiate(Resources.Load("Prefabs/ParticleAnimations/Water Surface Splash")) as GameObject;
        splash.transform.parent = base.gameObject.transform;
        splash.transform.position = base.gameObject.transform.position;
        BoatController.Instance.engineSpume = splash.transform;
    }
}
