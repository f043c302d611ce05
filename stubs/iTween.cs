// Stand-in for iTween, a free tween library: a small working replacement. Each call adds a tween to the
// object which, after "delay" seconds of scaled time, moves (world position), scales, rotates (Euler
// angles) or fades (the GUITexture colour's alpha) it to the values in the hash over "time" seconds.
// Only the axes given change. Easing is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Rotate, Fade }

    Kind kind;
    Hashtable args;
    float delay, time, elapsed;
    bool begun;
    Vector3 from, to;

    public static Hashtable Hash(params object[] pairs)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, Kind.Move, args);
    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, Kind.Scale, args);
    public static void RotateTo(GameObject target, Hashtable args) => Add(target, Kind.Rotate, args);
    public static void FadeTo(GameObject target, Hashtable args) => Add(target, Kind.Fade, args);

    // Sets the alpha given at once, and fades back to the alpha the object had.
    public static void FadeFrom(GameObject target, Hashtable args)
    {
        var gui = target.GetComponent<GUITexture>();
        if (!gui) return;
        var back = (Hashtable)args.Clone();
        back["alpha"] = gui.color.a;
        back.Remove("a");
        gui.color.a = Number(args, "alpha") ?? Number(args, "a") ?? gui.color.a;
        Add(target, Kind.Fade, back);
    }

    static float? Number(Hashtable args, string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : (float?)null;

    static void Add(GameObject target, Kind kind, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = Number(args, "delay") ?? 0;
        tween.time = Number(args, "time") ?? 1;
    }

    Vector3 Current
    {
        get
        {
            switch (kind)
            {
                case Kind.Move: return transform.position;
                case Kind.Scale: return transform.localScale;
                case Kind.Rotate: return transform.eulerAngles;
                default: var gui = GetComponent<GUITexture>(); return new Vector3(gui ? gui.color.a : 0, 0, 0);
            }
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            from = Current;
            to = kind == Kind.Fade
                ? new Vector3(Number(args, "alpha") ?? Number(args, "a") ?? from.x, 0, 0)
                : new Vector3(Number(args, "x") ?? from.x, Number(args, "y") ?? from.y, Number(args, "z") ?? from.z);
        }
        float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
        switch (kind)
        {
            case Kind.Move: transform.position = Vector3.Lerp(from, to, t); break;
            case Kind.Scale: transform.localScale = Vector3.Lerp(from, to, t); break;
            case Kind.Rotate: transform.eulerAngles = new Vector3(Mathf.LerpAngle(from.x, to.x, t), Mathf.LerpAngle(from.y, to.y, t), Mathf.LerpAngle(from.z, to.z, t)); break;
            default: var gui = GetComponent<GUITexture>(); if (gui) gui.color.a = Mathf.Lerp(from.x, to.x, t); break;
        }
        if (t >= 1) Destroy(this);
    }
}
