// Part of the stand-in for the platform's game service: what the game reports to it (achievement progress,
// leaderboard scores), kept as "id=value" lines in files under the data folder (Application.persistentDataPath),
// so that a later start on the same folder still shows it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class PlayGamesRecords
{
	static string FilePath(string records)
	{
		return Path.Combine(Application.persistentDataPath, "PlayGames" + records + ".txt");
	}

	public static Dictionary<string, float> Load(string records)
	{
		Dictionary<string, float> kept = new Dictionary<string, float>();
		if (File.Exists(FilePath(records)))
		{
			foreach (string line in File.ReadAllLines(FilePath(records)))
			{
				int eq = line.LastIndexOf('=');
				kept[line.Substring(0, eq)] = float.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
			}
		}
		return kept;
	}

	/// <summary>Keeps value under id when it is higher than the value kept, or none is; returns the value kept.</summary>
	public static float Raise(string records, string id, float value)
	{
		Dictionary<string, float> kept = Load(records);
		float old;
		if (!kept.TryGetValue(id, out old) || old < value)
		{
			kept[id] = value;
			File.WriteAllLines(FilePath(records), kept.Select(p => p.Key + "=" + Format(p.Value)));
		}
		return kept[id];
	}

	public static string Format(float value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}
}
