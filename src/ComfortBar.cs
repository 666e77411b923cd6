using ParkingGame.Gameplay;
using ParkingGame.GameConfiguration;
using ParkingGame.Scoring;
using UnityEngine;

/**
 *  Comfortscore bar drawer
 */
public class ComfortBar : MonoBehaviour
{
    public exSpriteFont scores;
    
    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // Subscribed in Awake so the handler is in place before the first vehicle load event, even
        // while the object is later deactivated.
        GameManager.Instance.VehicleLoaded += LevelLoaded;
    }
    
    /// <summary>
    /// Called when object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        // GameManager may already be destroyed during scene teardown, so the handler is only
        // removed while the instance still exists.
        if (GameManager.Instance != null)
        {
            GameManager.Instance.VehicleLoaded -= LevelLoaded;
        }
    }

    // Update is called once per frame
	private void Update () 
    {
        // Before a level is loaded ComfortPoints may hold stale or no data, so the text is left as
        // it is.
        if (GameManager.Instance.IsLevelLoaded)
        {            
            scores.text = ComfortPoints.Instance.currentPoints.ToString();
        }
	}

    /// <summary>
    /// Levels real started. gameobject active = scoring mode comfort
    /// </summary>
    private void LevelLoaded()
    {
        // The bar is only visible in comfort scoring mode; this runs on every vehicle load, so
        // switching modes between levels toggles it.
        if(GameConfigDataManager.Instance.Config.ScoringMode == ScoringMode.Comfort)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
