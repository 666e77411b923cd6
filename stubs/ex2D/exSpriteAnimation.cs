// Stand-in for ex2D (2D sprite/text toolkit for Unity): exSpriteAnimation, a frame-animation component, and its clip.
using System.Collections.Generic;
using UnityEngine;

/// <summary>An animation clip: a name, a frame count and a frame rate.</summary>
[System.Serializable]
public class exSpriteAnimClip
{
    public string name = "default";
    public int frameCount;
    public float frameRate = 30f;
    public bool loop;
}

/// <summary>
/// Holds the current animation name and frame. PlayDefault starts the default clip from frame 0;
/// while playing, Update advances the frame at the clip's frame rate (stopping on the last frame,
/// or wrapping when the clip loops). SetFrame shows one frame and stops playback.
/// </summary>
public class exSpriteAnimation : MonoBehaviour
{
    public exSpriteAnimClip defaultAnimation = new exSpriteAnimClip();
    public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();

    [SerializeField] private string currentAnimationName = string.Empty;
    [SerializeField] private int currentFrame;
    private bool playing;
    private float playTime;

    public string currentAnimation { get { return currentAnimationName; } }
    public int frame { get { return currentFrame; } }
    public bool isPlaying { get { return playing; } }

    public void PlayDefault()
    {
        if (defaultAnimation == null) return;
        Play(defaultAnimation.name);
    }

    public void Play(string name)
    {
        currentAnimationName = name;
        currentFrame = 0;
        playTime = 0f;
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    public void SetFrame(string name, int frame)
    {
        currentAnimationName = name;
        currentFrame = frame;
        playing = false;
    }

    public exSpriteAnimClip GetAnimation(string name)
    {
        if (defaultAnimation != null && defaultAnimation.name == name) return defaultAnimation;
        foreach (exSpriteAnimClip clip in animations)
            if (clip != null && clip.name == name) return clip;
        return null;
    }

    void Update()
    {
        if (!playing) return;
        exSpriteAnimClip clip = GetAnimation(currentAnimationName);
        if (clip == null || clip.frameCount <= 0 || clip.frameRate <= 0f) return;
        playTime += Time.deltaTime;
        int f = (int)(playTime * clip.frameRate);
        if (f >= clip.frameCount)
        {
            if (clip.loop)
                f %= clip.frameCount;
            else
            {
                f = clip.frameCount - 1;
                playing = false;
            }
        }
        currentFrame = f;
    }
}
