// Stand-in for UnityCar (vehicle-physics library): Setup, which takes a car-setup text, keeps its key=value entries and applies the axle ones.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// LoadSetup keeps the text it is given (the game downloads it as "&lt;car&gt;.txt"; its format
/// is not visible from the game's code). Lines of the form "key=value" are also collected into
/// `values`, under "Section.key" after a "[Section]" line; blank lines and lines starting with
/// '#', ';' or "//" are skipped. Entries of the sections [frontAxle] and [rearAxle] that name a
/// number field of Axle (e.g. brakeFrictionTorque=2000) are set on the car's Axles, and CarDynamics
/// then passes them on to the wheels.
/// </summary>
public class Setup : MonoBehaviour
{
    public string setupText;
    public bool loaded;
    public Dictionary<string, string> values = new Dictionary<string, string>();

    public bool LoadSetup(string data)
    {
        setupText = data;
        values.Clear();
        loaded = false;
        if (string.IsNullOrEmpty(data)) return false;

        string section = null;
        foreach (string rawLine in data.Split('\n'))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith("#") || line.StartsWith(";") || line.StartsWith("//")) continue;
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                section = line.Substring(1, line.Length - 2).Trim();
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq <= 0) continue;
            string key = line.Substring(0, eq).Trim();
            string value = line.Substring(eq + 1).Trim();
            values[string.IsNullOrEmpty(section) ? key : section + "." + key] = value;
        }
        loaded = true;
        ApplyToAxles();
        return true;
    }

    void ApplyToAxles()
    {
        Axles axles = GetComponent<Axles>();
        if (axles == null) return;
        foreach (KeyValuePair<string, string> entry in values)
        {
            string[] parts = entry.Key.Split('.');
            Axle axle = parts.Length != 2 ? null : parts[0] == "frontAxle" ? axles.frontAxle : parts[0] == "rearAxle" ? axles.rearAxle : null;
            System.Reflection.FieldInfo field = axle == null ? null : typeof(Axle).GetField(parts[1]);
            if (field != null && field.FieldType == typeof(float) && float.TryParse(entry.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
                field.SetValue(axle, number);
        }
        CarDynamics dynamics = GetComponent<CarDynamics>();
        if (dynamics != null)
        {
            dynamics.SetWheelsParams();
            dynamics.SetBrakes();
        }
    }
}
