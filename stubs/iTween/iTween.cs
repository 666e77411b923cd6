// Stand-in for iTween (tweening library for Unity): MoveTo as a component that moves its object over time, and Hash.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MoveTo adds an iTween component to the target; each Update it lerps the (local, when
/// "islocal") position from where it was at MoveTo to "position" over "time" seconds of
/// Time.deltaTime. At the end: LoopType.none stops there and removes the component, loop jumps
/// back to the start and repeats, pingPong runs back and forth. A new MoveTo on the same object
/// replaces the running move.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    public Vector3 startPosition;
    public Vector3 targetPosition;
    public bool isLocal;
    public float time = 1f;
    public LoopType loopType = LoopType.none;
    public float elapsed;
    private bool reversed;
    private bool finished;

    public static Hashtable Hash(params object[] args)
    {
        if (args == null) return new Hashtable();
        if (args.Length % 2 != 0)
            throw new ArgumentException("iTween.Hash needs key/value pairs (an even number of arguments).");
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (target == null) throw new ArgumentNullException(nameof(target));
        args = args ?? new Hashtable();

        foreach (iTween running in target.GetComponents<iTween>())
        {
            running.finished = true;
            running.enabled = false;
            Destroy(running);
        }

        bool local = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
        Transform t = target.transform;
        Vector3 current = local ? t.localPosition : t.position;

        iTween tween = target.AddComponent<iTween>();
        tween.isLocal = local;
        tween.startPosition = current;
        tween.targetPosition = args.ContainsKey("position") ? (Vector3)args["position"] : current;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.loopType = args.ContainsKey("looptype") ? ParseLoopType(args["looptype"]) : LoopType.none;
        tween.elapsed = 0f;
    }

    private static LoopType ParseLoopType(object value)
    {
        if (value is LoopType lt) return lt;
        if (value is string s) return (LoopType)Enum.Parse(typeof(LoopType), s, true);
        return (LoopType)Convert.ToInt32(value);
    }

    void Update()
    {
        if (finished) return;
        elapsed += Time.deltaTime;
        float fraction;
        if (time <= 0f)
            fraction = 1f;
        else
        {
            if (elapsed >= time && loopType != LoopType.none)
            {
                // Keep the overshoot so the cycle length stays exactly `time`.
                elapsed %= time;
                if (loopType == LoopType.pingPong) reversed = !reversed;
                fraction = elapsed / time;
            }
            else
                fraction = Mathf.Clamp01(elapsed / time);
        }

        Vector3 from = reversed ? targetPosition : startPosition;
        Vector3 to = reversed ? startPosition : targetPosition;
        Vector3 p = Vector3.Lerp(from, to, fraction);
        if (isLocal) transform.localPosition = p;
        else transform.position = p;

        if (loopType == LoopType.none && fraction >= 1f)
        {
            finished = true;
            Destroy(this);
        }
    }
}
