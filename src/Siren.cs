/*
 * Runs a siren that alternates a signal material between red and blue, toggles a light object and
 * plays audio. Play and Stop each cancel the other's material coroutine before starting their own,
 * and both share the progress field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Siren : MonoBehaviour
{
    private static Siren instance;
    public static Siren Instance
    {
        get
        {
            // The lookup is cached once found. While no Siren exists, every access searches the
            // scene again and returns null.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(Siren)) as Siren;
            }

            return instance;
        }
    }

    public GameObject light;
    public AudioSource audio;
    public Material signalLightMat;

    private float progress;

    private bool isPlayingLight = true;
    private float durationTotal = 0.5f;
    private float durationColorChange = 0.15f;
    private Color[] colors = new Color[] { Color.red, new Color(0.1f, 0.2f, 1.0f) };


    private void Awake()
    {
        if (signalLightMat)
        {
            // This starts the material dark and red, so nothing shows until Play raises
            // _Intensity.
            signalLightMat.color = colors[0];
            signalLightMat.SetFloat("_Intensity", 0.0f);
        }
    }

    public void Play()
    {
        if (signalLightMat)
        {
            // StopCoroutine by name only cancels coroutines started by name, which is why both are
            // started with strings.
            StopCoroutine("StopLightMat");
            StartCoroutine("PlayLightMat");
        }

        if (light)
        {
            light.SetActive(true);
        }

        if (audio)
        {
            audio.Play();
        }
    }

    private IEnumerator PlayLightMat()
    {
        signalLightMat.SetFloat("_Intensity", 0.4f);

        int destinationColor = 1;
        // Starting at half of 0.15 makes the first frame a 50% blend of red and blue.
        progress = durationColorChange / 2;
        int startColor = 0;

        while (isPlayingLight)
        {
            signalLightMat.color = Color.Lerp(colors[startColor], colors[destinationColor], progress / durationColorChange);

            progress += Time.deltaTime;

            // Each cycle blends for 0.15 seconds, holds the target colour until 0.5 seconds, then
            // swaps start and target. The overshoot is kept by subtracting durationTotal rather
            // than zeroing it.
            if ((progress / durationColorChange) >= 1.0f)
            {
                while (progress < durationTotal)
                {
                    progress += Time.deltaTime;
                    yield return 0;
                }

                destinationColor = (destinationColor + 1) % colors.Length;
                startColor = (startColor + 1) % colors.Length;

                progress -= durationTotal;
            }
            yield return null;
        }
    }

    private IEnumerator StopLightMat()
    {
        // Loops while progress is at or below the total duration, fading the colour before it
        // resets.
        progress = 0f;
        while ((progress / durationTotal) <= 1f)
        {
            signalLightMat.color = Color.Lerp(signalLightMat.color, colors[colors.Length - 1], progress / durationColorChange);

            progress += Time.deltaTime;
            yield return null;
        }

        signalLightMat.SetFloat("_Intensity", 0f);
        signalLightMat.color = colors[0];
    }

    public void Stop()
    {
        if (signalLightMat)
        {
            StopCoroutine("PlayLightMat");
            StartCoroutine("StopLightMat");
        }

        if (light)
        {
            light.SetActive(false);
        }

        if (audio)
        {
            audio.Stop();
        }
    }
}
