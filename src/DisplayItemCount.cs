/*
 * Shows an integer on a Label and, when animation is on, animates each change with two coroutines.
 * One counts the text from the old value toward the new. The other briefly scales the label up for
 * increases, or down otherwise, and then restores the base scale that Awake cached.
 */
using UnityEngine;
using System.Collections;

public class DisplayItemCount : MonoBehaviour {

    public enum AnimationType
    {
        None = -1,
        Lerp = 0,
        Beat = 1
    }

    public Label label;

    Vector3 baseTextScale;
    
    int count;
    public int Count
    {
        get { return count; }
        set
        {
            // Animation needs the component enabled, animate set and the object active, since
            // coroutines cannot start on an inactive object; otherwise the value is only stored
            // and the label text stays as is.
            if (enabled && animate && gameObject.activeInHierarchy)
            {
                if (count < value)
                {
                    // With scaleFactor 1.25 the label grows to 125% over 0.15 s and holds for the
                    // rest of baseAnimationtime (0.35 s at 0.5) before resetting; an equal value
                    // takes the shrink branch to 80%.
                    StartCoroutine(AnimateBeatText(baseTextScale, Vector3.Scale(baseTextScale, new Vector3(scaleFactor, scaleFactor, 1)), 0.15f, baseAnimationtime - 0.15f));
                }
                else
                {
                    StartCoroutine(AnimateBeatText(baseTextScale, Vector3.Scale(baseTextScale, new Vector3(1 / scaleFactor, 1 / scaleFactor, 1)), 0.15f, baseAnimationtime - 0.15f));
                }
                StartCoroutine(AnimationLerpText(count, value, baseAnimationtime));
            }

            count = value;
        }
    }

    public bool animate = true;
    public float baseAnimationtime = 0.5f;
    public float animationDelay = 0.5f;
    public float scaleFactor = 1.25f;
    public string displayFormat = string.Empty;

    void Awake()
    {
        if (label == null)
        {
            label = GetComponent<Label>();
        }

        baseTextScale = label.transform.localScale;
    }
    
    IEnumerator AnimationLerpText (int from, int to, float animationTime)
    {
        float startTime = Time.realtimeSinceStartup;
        float elapsedTime = 0;

        int currentValue = from;
        do
        {
            // Each step lerps from the previous frame's value with a growing fraction and
            // truncates to int; at current 40, target 100 and half the time gone, the next value
            // is 70.
            currentValue = (int) Mathf.Lerp(currentValue, to, elapsedTime / animationTime);
            elapsedTime = Time.realtimeSinceStartup - startTime;
            SetLabelText(currentValue.ToString());
            yield return 0;
        }
        while (elapsedTime < animationTime);

        SetLabelText(to.ToString());
    }

    void SetLabelText(string value)
    {
        if (string.IsNullOrEmpty(displayFormat))
        {
            label.Text = value;
        }
        else
        {
            label.Text = string.Format(displayFormat, value);
        }
    }

    IEnumerator AnimateBeatText(Vector3 from, Vector3 to, float animationTime, float waitTime)
    {
        float startTime = Time.realtimeSinceStartup;
        float elapsedTime = 0;

        do
        {
            label.transform.localScale = Vector3.Lerp(label.transform.localScale, to, elapsedTime / animationTime);
            elapsedTime = Time.realtimeSinceStartup - startTime;
            yield return 0;
        }
        while (elapsedTime < animationTime);

        while (elapsedTime < animationTime + waitTime)
        {
            elapsedTime = Time.realtimeSinceStartup - startTime;
            yield return 0;
        }

        label.transform.localScale = from;
    }
}
