/*
 * Fades a set of sprites through a GameObjectAnimation whenever the recorder enters or leaves a
 * chosen state. Start sets this up only when recording is enabled: it resolves the animation and
 * sprites, primes the start values, then listens for state changes. Entering stateTransparent
 * plays forward and any other state plays in reverse. On a disabled or inactive object, the
 * matching end frame is set at once instead.
 */
using UnityEngine;

public class MakeSpriteTransparentWithGameRecorderState : MonoBehaviour
{
	public GameStateRecorder.RecorderState stateTransparent;
    public GameObjectAnimation gameObjectAnimation = null;
    public exSprite[] sprites;
    void Start()
    {
        if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled)
        {
            InitGameObjectAnimation();
            GameStateRecorder.Instance.StateChanged += HandleStateChanged;
        }    
    }
    private void InitGameObjectAnimation()
    {
        if (gameObjectAnimation == null)
        {
            gameObjectAnimation = gameObject.GetComponent<GameObjectAnimation>();
        }
        if(sprites == null || sprites.Length == 0)
        {
            // Passing true also collects sprites on inactive children.
            sprites = GetComponentsInChildren<exSprite>(true);
        }
        gameObjectAnimation.sprites = sprites;
        gameObjectAnimation.InitStartValues();
    }
    void OnDestroy()
    {
        if (GameStateRecorder.Instance != null)
        {
            GameStateRecorder.Instance.StateChanged -= HandleStateChanged;
        }
    }
    private void HandleStateChanged(GameStateRecorder.RecorderState state)
    {
        SetState(state);
    }
    private void SetState()
    {
        if (GameStateRecorder.Instance != null)
        {
            SetState(GameStateRecorder.Instance.State);
        }
    }
    private void SetState(GameStateRecorder.RecorderState elementState)
    {
        if (elementState == stateTransparent)
        {
            // Playback is attempted only on an enabled, active object; otherwise the end frame is
            // applied directly, so the look still matches the state.
            if (this.enabled && this.gameObject.activeInHierarchy)
            {
                gameObjectAnimation.Play();
            }
            else
            {
                gameObjectAnimation.SetLastFrame();
            }
        }
        else
        {
            if (this.enabled && this.gameObject.activeInHierarchy)
            {
                gameObjectAnimation.PlayReverse();
            }
            else
            {
                gameObjectAnimation.SetLastFrameReversed();
            }
        }
    }
}
