// Stand-in for iTween (old API) and iTweenNew (its Hashtable API) (outside code, not in this project): tweens a transform over the frames.
using System.Collections;
using UnityEngine;

// Old API: each call adds one tween component that waits its delay, then moves (local position),
// scales or rotates (local euler angles, the short way round) from the value at its start to the target.
public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Rotate, Shake }
    Kind kind;
    float time, elapsed;
    Vector3 from, to, span;
    bool started, done;

    static void Add(GameObject go, Kind kind, float time, float delay, Vector3 to)
    {
        iTween t = go.AddComponent<iTween>();
        t.kind = kind; t.time = time; t.elapsed = -delay; t.to = to;
    }

    public static void moveTo(GameObject target, float time, float delay, Vector3 position) { Add(target, Kind.Move, time, delay, position); }
    public static void scaleTo(GameObject target, float time, float delay, Vector3 scale) { Add(target, Kind.Scale, time, delay, scale); }
    public static void scaleTo(GameObject target, float time, float delay, float x, float y, float z) { Add(target, Kind.Scale, time, delay, new Vector3(x, y, z)); }
    public static void rotateTo(GameObject target, float time, float delay, Vector3 eulerAngles) { Add(target, Kind.Rotate, time, delay, eulerAngles); }
    // Jitters the position by up to amount on each axis for time, then puts it back.
    public static void shake(GameObject target, float time, float delay, Vector3 amount) { Add(target, Kind.Shake, time, delay, amount); }

    // Meant to be called every frame: one smooth step toward position (about 63% of the way per time seconds).
    public static void moveToUpdate(GameObject target, float time, Vector3 position)
    {
        Transform t = target.transform;
        t.localPosition = Vector3.Lerp(t.localPosition, position, 1f - (float)System.Math.Exp(-Time.deltaTime / time));
    }

    public static void stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Finish();
    }

    void Finish() { done = true; Destroy(this); }

    Vector3 Value
    {
        get { return kind == Kind.Scale ? transform.localScale : kind == Kind.Rotate ? transform.localEulerAngles : transform.localPosition; }
        set { if (kind == Kind.Scale) transform.localScale = value; else if (kind == Kind.Rotate) transform.localEulerAngles = value; else transform.localPosition = value; }
    }

    static float Turn(float a, float b) { float d = (b - a) % 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }

    void Update()
    {
        if (done || (elapsed += Time.deltaTime) < 0f) return;
        if (!started)
        {
            started = true;
            foreach (iTween o in GetComponents<iTween>()) // a tween that starts takes over from a running one of its kind
                if (o != this && o.kind == kind && o.started && !o.done) { if (kind == Kind.Shake) Value = o.from; o.Finish(); }
            from = Value;
            span = kind == Kind.Rotate ? new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z)) : to - from;
        }
        if (elapsed >= time) { Value = kind == Kind.Shake ? from : to; Finish(); }
        else if (kind == Kind.Shake) Value = from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z));
        else Value = from + span * (elapsed / time);
    }
}

// Hashtable API as src/ calls it: MoveTo along "path" (world positions, linear at even speed) over "time"
// (or at "speed"), after "delay", from the current position first if "movetopath", repeating per "loopType"
// ("loop", "pingpong", else once), facing the way it goes if "orienttopath".
public class iTweenNew : MonoBehaviour
{
    public enum EaseType { linear }
    Vector3[] points;
    float time, elapsed, length;
    string loop;
    bool orient, started, done;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTweenNew t = target.AddComponent<iTweenNew>();
        t.points = args["path"] is Transform[] ts ? System.Array.ConvertAll(ts, x => x.position) : (Vector3[])args["path"];
        if (args["movetopath"] is true)
        {
            Vector3[] p = new Vector3[t.points.Length + 1];
            p[0] = target.transform.position;
            t.points.CopyTo(p, 1);
            t.points = p;
        }
        for (int i = 1; i < t.points.Length; i++) t.length += Vector3.Distance(t.points[i - 1], t.points[i]);
        t.time = args["time"] != null ? System.Convert.ToSingle(args["time"]) : t.length / System.Convert.ToSingle(args["speed"]);
        t.elapsed = -System.Convert.ToSingle(args["delay"]);
        t.loop = args["loopType"] as string;
        t.orient = args["orienttopath"] is true;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTweenNew t in target.GetComponents<iTweenNew>()) t.Finish();
    }

    void Finish() { done = true; Destroy(this); }

    Vector3 At(float p)
    {
        float d = p * length;
        for (int i = 1; i < points.Length; i++)
        {
            float seg = Vector3.Distance(points[i - 1], points[i]);
            if (d < seg) return Vector3.Lerp(points[i - 1], points[i], d / seg);
            d -= seg;
        }
        return points[points.Length - 1];
    }

    void Update()
    {
        if (done || (elapsed += Time.deltaTime) < 0f) return;
        if (!started)
        {
            started = true;
            foreach (iTweenNew o in GetComponents<iTweenNew>()) // a new move takes over from a running one
                if (o != this && o.started && !o.done) o.Finish();
        }
        float p = elapsed / time;
        if (loop == "loop") p %= 1f;
        else if (loop == "pingpong") { p %= 2f; if (p > 1f) p = 2f - p; }
        else if (p >= 1f) p = 1f;
        Vector3 pos = At(p), dir = pos - transform.position;
        if (orient && dir != Vector3.zero)
            transform.eulerAngles = new Vector3(-System.MathF.Atan2(dir.y, System.MathF.Sqrt(dir.x * dir.x + dir.z * dir.z)), System.MathF.Atan2(dir.x, dir.z), 0f) * 57.29578f;
        transform.position = pos;
        if (p >= 1f && loop != "loop" && loop != "pingpong") Finish();
    }
}
