/*
 * Gives AnalogBarController a public way to write the inherited input Value.
 */
using UnityEngine;

public class AnalogInputHelper : InputControll
{
    public void SetValue(float value)
    {
        Value = value;
    }
}
