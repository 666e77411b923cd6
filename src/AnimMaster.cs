using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Numbered tweens run as coroutines on one hidden object. Each tween ends by raising
/// stopAnimationEvent with its number, whether it finished or was stopped.
/// </summary>
public static class AnimMaster
{
	public static event StopAnimMasterCoroutine stopAnimationEvent;

	static AnimMasterRunner runner;
	static int lastId;
	static readonly Dictionary<int, Coroutine> running = new Dictionary<int, Coroutine>();

	/// <summary>
	/// Scales the object's local scale to the target over the given seconds; returns the tween's number.
	/// </summary>
	public static int ScaleTo(GameObject target, Vector3 scale, float time)
	{
		if (runner == null)
		{
			running.Clear();
			GameObject holder = new GameObject("AnimMaster");
			Object.DontDestroyOnLoad(holder);
			runner = holder.AddComponent<AnimMasterRunner>();
		}
		int id = ++lastId;
		running[id] = runner.StartCoroutine(Scale(id, target.transform, scale, time));
		return id;
	}

	public static void StopCoroutine(int id)
	{
		Coroutine coroutine;
		if (running.TryGetValue(id, out coroutine))
		{
			if (runner != null && coroutine != null)
			{
				runner.StopCoroutine(coroutine);
			}
			End(id);
		}
	}

	public static bool CoroutineStillAlive(int id)
	{
		return running.ContainsKey(id);
	}

	static IEnumerator Scale(int id, Transform target, Vector3 scale, float time)
	{
		Vector3 start = target.localScale;
		for (float t = 0f; t < time && target != null; t += Time.deltaTime)
		{
			target.localScale = Vector3.Lerp(start, scale, t / time);
			yield return null;
		}
		if (target != null)
		{
			target.localScale = scale;
		}
		End(id);
	}

	static void End(int id)
	{
		if (running.Remove(id) && stopAnimationEvent != null)
		{
			stopAnimationEvent(id);
		}
	}
}

/// <summary>
/// Runs AnimMaster's coroutines.
/// </summary>
public class AnimMasterRunner : MonoBehaviour
{
}
