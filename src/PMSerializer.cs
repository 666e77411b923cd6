/*
 * Converts a List<PMProvider> to and from a line-based text format and refuses any other type,
 * returning null and logging in debug mode. The first line holds the list's runtime type name,
 * which is checked on read. Each later line is one provider as comma-separated fields: tag,
 * providerName, className, priority, type, a key count followed by that many keys, then an
 * alternative-tag count followed by that many tags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Class that can serialize/deserialize lists to/from string in custom way
/// </summary>
public static class PMSerializer {
  /// <summary>
  /// Serializes list to string.
  /// </summary>
  /// <returns>
  /// Serialized string.
  /// </returns>
  /// <param name='values'>
  /// Object that should be serialized.
  /// </param>
  public static string Serialize(object values) {
    // Only an exact type match is accepted; a subclass of List<PMProvider> is rejected.
    if (values.GetType() == typeof(List<PMProvider>)) {
      return SerializePMProviderList(values as List<PMProvider>);
    }
    if (BRANODEX.Utils.PMLogger.DEBUG) {
      BRANODEX.Utils.PMLogger.Log("PMSerializer can't serialize unknown type " + values.GetType());
    }
    return null;
  }
  /// <summary>
  /// Deserialize string to specific type
  /// </summary>
  /// <returns>
  /// Object of specific type
  /// </returns>
  /// <param name='input'>
  /// String with data
  /// </param>
  /// <typeparam name='T'>
  /// Type of result
  /// </typeparam>
  public static T Deserialize<T>(string input) where T : class {
    if (typeof(T) == typeof(List<PMProvider>)) {
      return DeserializePMProviderList(input) as T;
    }
    if (BRANODEX.Utils.PMLogger.DEBUG) {
      BRANODEX.Utils.PMLogger.Log("PMSerializer can't deserialize unknown type " + typeof(T));
    }
    return null;
  }

  private static string SerializePMProviderList(List<PMProvider> providers) {
    StringBuilder build = new StringBuilder();
    build.AppendLine(providers.GetType().ToString());
    for (int i = 0; i != providers.Count; i++) {
      // Enums are written by name; tag A, name N, class C, priority P, type T, keys k1 and k2 and
      // no alternatives give A,N,C,P,T,2,k1,k2,0.
      build.Append(providers[i].tag + "," + providers[i].providerName + "," + providers[i].className + "," + providers[i].priority + "," + providers[i].type);
      build.Append("," + providers[i].keys.Length);
      for (int j = 0; j != providers[i].keys.Length; j++) {
        build.Append("," + providers[i].keys[j]);
      }
      build.Append("," + providers[i].alternativeTag.Length);
      for (int j = 0; j != providers[i].alternativeTag.Length; j++) {
        build.Append("," + providers[i].alternativeTag[j]);
      }
      build.AppendLine();
    }
    return build.ToString();
  }

  private static List<PMProvider> DeserializePMProviderList(string input) {
    // Splitting on newline and trimming a trailing carriage return per line accepts the CRLF
    // endings AppendLine can produce; the empty last line and any line with fewer than six fields
    // are skipped.
    string[] lines = input.Split('\n');
    List<PMProvider> output = new List<PMProvider>();
    if (typeof(List<PMProvider>).ToString().Trim() != lines[0].Trim()) {
      if (BRANODEX.Utils.PMLogger.DEBUG) {
        BRANODEX.Utils.PMLogger.Log("PMSerializer can't deserialize unknown type " + typeof(List<PMProvider>));
      }
      return output;
    }
    for (int i = 1; i != lines.Length; i++) {
      string[] values = lines[i].TrimEnd('\r').Split(',');
      if (values.Length >= 6) {
        PMProvider provider = new PMProvider();
        provider.tag = values[0];
        provider.providerName = values[1];
        provider.className = values[2];
        // Enum.Parse reads back the names Serialize wrote.
        provider.priority = (PMProviderPriority)System.Enum.Parse(typeof(PMProviderPriority), values[3]);
        provider.type = (PMProviderType)System.Enum.Parse(typeof(PMProviderType), values[4]);
        int count = 0;
        if (!int.TryParse(values[5], out count)) {
          count = 0;
        }
        provider.keys = new string[count];
        for (int j = 6; j < 6 + count; j++) {
          provider.keys[j - 6] = values[j];
        }
        // newT is the index of the alternative-tag count, right after the keys, so the tags start
        // at newT + 1; with two keys newT is 8 and the tags start at index 9.
        int newT = 6 + count;
        int count2 = 0;
        if (!int.TryParse(values[newT], out count2)) {
          count2 = 0;
        }
        provider.alternativeTag = new string[count2];
        for (int j = newT; j < newT + count2; j++) {
          provider.alternativeTag[j - newT] = values[j + 1];
        }
        output.Add(provider);
      }
    }
    return output;
  }
}
