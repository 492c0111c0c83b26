// Stand-in for iTween (global namespace): MoveTo and ShakePosition move the object over the given game time,
// stepped each frame by an iTween component that removes itself when done. Not iTween's code; written from the
// game's callers.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

public class iTween : MonoBehaviour
{
    static readonly System.Random shake = new(1);
    Vector3 from, to;
    float time, elapsed;
    bool isShake, local;

    public static void MoveTo(GameObject target, Vector3 position, float time) => Begin(target, position, time, false, false);
    public static void ShakePosition(GameObject target, Vector3 amount, float time) => Begin(target, amount, time, true, false);

    // A new tween of the same kind replaces a running one, as iTween does.
    internal static void Begin(GameObject target, Vector3 v, float time, bool isShake, bool local)
    {
        foreach (var old in target.comps.OfType<iTween>().Where(t => t.isShake == isShake).ToList()) { old.enabled = false; Destroy(old); }
        var t = (iTween)Engine.Add(target, typeof(iTween), false);
        t.from = local ? target.transform.localPosition : target.transform.position;
        t.to = v; t.time = time; t.isShake = isShake; t.local = local;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = time > 0 ? Math.Min(1f, elapsed / time) : 1f;
        Vector3 p = isShake
            ? (k >= 1 ? from : from + new Vector3(to.x * R(), to.y * R(), to.z * R()) * (1 - k))
            : from + (to - from) * k;
        if (local) transform.localPosition = p; else transform.position = p;
        if (k >= 1) Destroy(this);
    }
    static float R() => (float)(shake.NextDouble() * 2 - 1);
}
