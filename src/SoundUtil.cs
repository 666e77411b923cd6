/*
 * ObjectSound plays its Sound through the AudioManager singleton, and ButtonSound triggers that
 * playback whenever a Button on the same GameObject raises ButtonDown.
 */
using UnityEngine;

public class ButtonSound : ObjectSound
{
    private Button button;

    protected void Awake()
    {
        button = GetComponent<Button>();

        if(button != null)
        {
            button.ButtonDown += HandleButtonDown;
        }
    }

    private void HandleButtonDown(Button button)
    {
        Play();
    }
}

public class ObjectSound : MonoBehaviour
{
    public Sound sound;

	public virtual void Play()
    {
        AudioManager.Instance.Play(sound);
    }
}
