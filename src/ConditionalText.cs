/*
 * Subclasses map a float to a group in Texts, and GetText returns a random string from that group.
 */
using UnityEngine;
using System.Linq;

public abstract class ConditionalText : MonoBehaviour
{
    public abstract string[][] Texts { get; }

    protected abstract int ConditionSelector(float input);

    public virtual string GetText(float value)
    {
        return GetRandomText(Texts[ConditionSelector(value)]);
    }

    public virtual string GetRandomText(string[] texts)
    {       
        // The integer Random.Range excludes its maximum, so every index stays in range.
        return texts.ElementAt(Random.Range(0, texts.Length));
    }
}
