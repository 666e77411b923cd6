/*
 * When the game starts, plays the startEngine burst, then starts the smog 0.6 seconds later. From
 * then on, Update sets the smog start speed to the plane's speed every frame.
 */
using ParkingGame.Gameplay;
using UnityEngine;

public class ConcordeEngineSmog : MonoBehaviour
{
    private static ConcordeEngineSmog instance;
    public static ConcordeEngineSmog Instance
    {
        get
        {
            if (instance == null)
            {
                // The instance is found lazily on first access, by scene search.
                instance = FindObjectOfType(typeof(ConcordeEngineSmog)) as ConcordeEngineSmog;
            }
            return instance;
        }
    }

    public ParticleSystem smog;

    private bool isShow = false;
    
    public ParticleSystem startEngine;

    void Start()
    {
        // GameManager.Instance must already exist when Start runs.
        GameManager.Instance.GameStarted += HandleGameStarted;
    }

    void HandleGameStarted ()
    {
        isShow = true;
        startEngine.Play();
        // The 0.6 second delay lets the start burst play before the smog begins.
        Invoke("StartEngine", 0.6f);
    }
    
    void StartEngine()
    {
        smog.startSpeed = 1.0f;
        smog.startSize = 0.1f;
        smog.Play();
    }

    void Update()
    {
        if (isShow == true)
        {
            smog.startSpeed = FlyScript.speedAirPlane;
            smog.startSize = 0.1f;
        }
            
    }
}
