// Small working replacement for the iTween plug-in: Hash, the two ease types used and MoveBy.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutQuad, easeInCubic }

    Vector3 amount;
    float time = 1, delay, elapsed, done;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the object by x/y/z over "time" after "delay" with "easeType"; two moves on one object add up.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
        tween.time = args.ContainsKey("time") ? Get(args, "time") : 1;
        tween.delay = Get(args, "delay");
        if (args["easeType"] is EaseType e) tween.ease = e;
    }

    static float Get(Hashtable args, string key) => args[key] == null ? 0 : System.Convert.ToSingle(args[key]);

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01((elapsed - delay) / time);
        float eased = ease == EaseType.easeOutQuad ? 1 - (1 - t) * (1 - t) : t * t * t;
        transform.localPosition += amount * (eased - done);
        done = eased;
        if (t >= 1) Destroy(this);
    }
}
