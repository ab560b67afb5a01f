// Working replacement for iTween (an Asset Store script that no registry serves): MoveTo, ScaleTo and RotateTo as
// components that run in the engine's frames, with one plain linear interpolation for every ease type, a delay,
// ping-pong loops until stopped, Stop, and the oncomplete message.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInOutBounce }
    public enum LoopType { none, pingPong }

    string type;
    Hashtable args;
    float elapsed;
    bool running;
    Vector3 from, to;

    // Keys in any case: "Scale" and "scale" are one.
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "MoveTo", args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "ScaleTo", args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "RotateTo", args);
    }

    // Ends the target's tweens of that type ("MoveTo", "ScaleTo", "RotateTo").
    public static void Stop(GameObject target, string type)
    {
        foreach (var tween in target.components.OfType<iTween>().Where(t => t.type == type).ToArray()) Destroy(tween);
    }

    static void Launch(GameObject target, string type, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = args;
    }

    float Number(string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    Vector3 Value
    {
        get { return type == "MoveTo" ? transform.position : type == "ScaleTo" ? transform.localScale : transform.eulerAngles; }
        set
        {
            if (type == "MoveTo") transform.position = value;
            else if (type == "ScaleTo") transform.localScale = value;
            else transform.eulerAngles = value;
        }
    }

    void Update()
    {
        float delay = Number("delay", 0), time = Number("time", 1);
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!running)
        {
            running = true;
            from = Value;
            to = args[type == "MoveTo" ? "position" : type == "ScaleTo" ? "scale" : "rotation"] as Vector3? ?? from;
            to = new Vector3(Number("x", to.x), Number("y", to.y), Number("z", to.z));
        }
        float progress = (elapsed - delay) / time;
        bool pingPong = args["looptype"] is LoopType.pingPong;
        if (pingPong) progress = (int)progress % 2 == 0 ? progress % 1 : 1 - progress % 1;
        Value = Vector3.Lerp(from, to, progress);
        if (pingPong || progress < 1) return;
        Destroy(this);
        var message = args["oncomplete"] as string;
        if (!string.IsNullOrEmpty(message)) ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message);
    }
}
