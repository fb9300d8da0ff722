// Stand-in for the iTween animation library: RotateTo adds a component that turns its object's z angle to the target
// over the given time, linearly, and with looptype pingPong back again, for ever.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }

    public enum EaseType { linear }

    float from, to, time, elapsed;
    LoopType loopType;

    /// <summary>A table of the name, value pairs given.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.localEulerAngles.z;
        tween.to = Convert.ToSingle(args["z"]);
        tween.time = Convert.ToSingle(args["time"]);
        tween.loopType = args["looptype"] is LoopType loop ? loop : LoopType.none;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        int round = (int)(elapsed / time);
        float f = elapsed / time - round;
        if (loopType == LoopType.none && round > 0)
            f = 1;
        else if (loopType == LoopType.pingPong && round % 2 == 1)
            f = 1 - f;
        transform.localEulerAngles.z = from + (to - from) * f;
    }
}
