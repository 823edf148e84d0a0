// Stand-in for the iTween tweening library: each call adds an iTween component to the tweened
// object, which moves, rotates, scales, shakes or counts a value in its Update (scaled time) and
// removes itself when done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each launch copies its hashtable into a case-insensitive dictionary on a new component. Update
/// waits out the delay and then has Begin take the start and goal values once, stopping a running
/// tween of the same kind. After that it applies the eased fraction each frame until Finish runs,
/// or for pingPong without end.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three of iTween's ease types exist here, so any other name makes Enum.Parse in Launch
    /// throw.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutElastic,
        spring
    }

    /// <summary>
    /// iTween also has a loop type that is missing here, so asking for it makes Enum.Parse in
    /// Launch throw.
    /// </summary>
    public enum LoopType
    {
        none,
        pingPong
    }

    private enum Kind
    {
        Move,
        Rotate,
        Scale,
        Value,
        Shake
    }

    private Kind kind;
    private bool scaleFrom;
    private Dictionary<string, object> args;
    private float time;
    private float delay;
    private bool isLocal;
    private EaseType easeType;
    private LoopType loopType;
    private float elapsed;
    private bool begun;
    private bool stopped;
    private bool[] axes = new bool[3];
    private Vector3 from;
    private Vector3 to;

    /// <summary>
    /// An odd number of arguments throws here, whereas iTween logs an error and returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            throw new ArgumentException("iTween.Hash needs key/value pairs.");
        }
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i].ToString()] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, false);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate, false);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale, false);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale, true);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Value, false);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Shake, false);
    }

    private static void Launch(GameObject target, Hashtable hash, Kind kind, bool scaleFrom)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.scaleFrom = scaleFrom;
        tween.args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in hash)
        {
            tween.args[entry.Key.ToString()] = entry.Value;
        }
        tween.time = tween.GetFloat("time", 1f);
        tween.delay = tween.GetFloat("delay", 0f);
        object local = tween.Get("islocal");
        tween.isLocal = local != null && Convert.ToBoolean(local, CultureInfo.InvariantCulture);
        object ease = tween.Get("easetype");
        tween.easeType = ease == null ? EaseType.linear : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString(), true);
        object loop = tween.Get("looptype");
        tween.loopType = loop == null ? LoopType.none : (LoopType)Enum.Parse(typeof(LoopType), loop.ToString(), true);
    }

    private void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!begun)
        {
            Begin();
        }
        float run = elapsed - delay;
        if (loopType == LoopType.pingPong)
        {
            float phase = time > 0f ? run / time : 1f;
            int leg = (int)Math.Floor(phase);
            float t = phase - leg;
            Apply(leg % 2 == 0 ? t : 1f - t);
        }
        else
        {
            float t = time > 0f ? Math.Min(run / time, 1f) : 1f;
            Apply(t);
            if (t >= 1f && !stopped)
            {
                Finish();
            }
        }
    }

    // Takes the start values and replaces a running tween of the same kind on this object.
    private void Begin()
    {
        begun = true;
        foreach (iTween other in gameObject.GetComponents<iTween>())
        {
            if (other != this && other.kind == kind && other.begun && !other.stopped)
            {
                other.Stop();
            }
        }

        bool wholeScale = kind == Kind.Scale && Get("scale") is Vector3;
        axes[0] = wholeScale || Get("x") != null;
        axes[1] = wholeScale || Get("y") != null;
        axes[2] = wholeScale || Get("z") != null;

        switch (kind)
        {
            case Kind.Move:
                from = isLocal ? transform.localPosition : transform.position;
                to = Goal(from);
                break;
            case Kind.Rotate:
                from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
                Vector3 angles = Goal(from);
                to = new Vector3(Nearest(from.x, angles.x), Nearest(from.y, angles.y), Nearest(from.z, angles.z));
                break;
            case Kind.Scale:
                Vector3 current = transform.localScale;
                if (scaleFrom)
                {
                    from = Goal(current);
                    to = current;
                }
                else
                {
                    from = current;
                    to = Goal(current);
                }
                break;
            case Kind.Value:
                from = new Vector3(GetFloat("from", 0f), 0f, 0f);
                to = new Vector3(GetFloat("to", 0f), 0f, 0f);
                break;
            case Kind.Shake:
                from = isLocal ? transform.localPosition : transform.position;
                to = Goal(Vector3.zero);
                break;
        }
    }

    private void Apply(float t)
    {
        float e = Ease(easeType, t);
        switch (kind)
        {
            case Kind.Move:
                SetPosition(from + (to - from) * e);
                break;
            case Kind.Rotate:
                Vector3 angles = from + (to - from) * e;
                if (isLocal)
                {
                    transform.localEulerAngles = angles;
                }
                else
                {
                    transform.eulerAngles = angles;
                }
                break;
            case Kind.Scale:
                transform.localScale = Masked(transform.localScale, from + (to - from) * e);
                break;
            case Kind.Value:
                // The value goes only to this object; an onupdatetarget argument, which iTween
                // honours, is ignored here.
                object method = Get("onupdate");
                if (method != null)
                {
                    gameObject.SendMessage(method.ToString(), from.x + (to.x - from.x) * e);
                }
                break;
            case Kind.Shake:
                if (t >= 1f)
                {
                    SetPosition(from);
                }
                else
                {
                    float fade = 1f - e;
                    SetPosition(from + new Vector3(
                        to.x * fade * UnityEngine.Random.Range(-1f, 1f),
                        to.y * fade * UnityEngine.Random.Range(-1f, 1f),
                        to.z * fade * UnityEngine.Random.Range(-1f, 1f)));
                }
                break;
        }
    }

    private void Finish()
    {
        stopped = true;
        Destroy(this);
        // The message is sent without an argument; an oncompleteparams value, which iTween passes
        // along, is ignored here.
        object method = Get("oncomplete");
        if (method == null)
        {
            return;
        }
        object target = Get("oncompletetarget");
        GameObject receiver = target == null ? gameObject : target as GameObject;
        if (receiver != null)
        {
            receiver.SendMessage(method.ToString());
        }
    }

    private void Stop()
    {
        stopped = true;
        if (kind == Kind.Shake)
        {
            SetPosition(from);
        }
        Destroy(this);
    }

    private void SetPosition(Vector3 position)
    {
        if (isLocal)
        {
            transform.localPosition = Masked(transform.localPosition, position);
        }
        else
        {
            transform.position = Masked(transform.position, position);
        }
    }

    // The given axes take the new value; the others keep the current one.
    private Vector3 Masked(Vector3 current, Vector3 value)
    {
        return new Vector3(axes[0] ? value.x : current.x, axes[1] ? value.y : current.y, axes[2] ? value.z : current.z);
    }

    private Vector3 Goal(Vector3 basis)
    {
        Vector3 result = basis;
        object scale = Get("scale");
        if (kind == Kind.Scale && scale is Vector3)
        {
            result = (Vector3)scale;
        }
        return new Vector3(GetFloat("x", result.x), GetFloat("y", result.y), GetFloat("z", result.z));
    }

    // The angle equal to "to" that lies nearest to "from", so a rotation takes the short way.
    private static float Nearest(float from, float to)
    {
        float turn = (to - from) % 360f;
        if (turn > 180f)
        {
            turn -= 360f;
        }
        else if (turn < -180f)
        {
            turn += 360f;
        }
        return from + turn;
    }

    private static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutElastic:
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                return (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t * 10.0 - 0.75) * (2.0 * Math.PI / 3.0)) + 1.0);
            case EaseType.spring:
                if (t >= 1f)
                {
                    return 1f;
                }
                return (float)(1.0 - Math.Cos(4.5 * Math.PI * t) * Math.Exp(-6.0 * t));
            default:
                return t;
        }
    }

    private object Get(string key)
    {
        object value;
        return args.TryGetValue(key, out value) ? value : null;
    }

    private float GetFloat(string key, float fallback)
    {
        object value = Get(key);
        return value == null ? fallback : Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }
}
