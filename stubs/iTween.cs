// Replacement for the iTween package, written from the scripts' calls: a component added to the
// target that moves, turns, punches or shakes it over "time" seconds of scaled time, then sends
// "oncomplete" to the target and removes itself (pingPong loops for ever).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only two ease types and two loop types exist here; iTween also has others, such as
    /// easeOutBounce and the loop type loop.
    /// </summary>
    public enum EaseType { linear, easeInOutSine }
    public enum LoopType { none, pingPong }

    private enum Property { Position, Rotation, Scale }
    private enum Kind { To, Punch, Shake }

    private Property _property;
    private Kind _kind;
    private Vector3 _from, _to;
    private float _time, _elapsed;
    private EaseType _ease;
    private LoopType _loop;
    private string _onComplete;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Property.Position, Kind.To, false);
    public static void MoveAdd(GameObject target, Hashtable args) => Launch(target, args, Property.Position, Kind.To, true);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Property.Rotation, Kind.To, false);
    public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, Property.Scale, Kind.Punch, false);
    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, args, Property.Position, Kind.Shake, false);
    public static void ShakeRotation(GameObject target, Hashtable args) => Launch(target, args, Property.Rotation, Kind.Shake, false);

    private static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    private static void Launch(GameObject target, Hashtable args, Property property, Kind kind, bool add)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._property = property;
        tween._kind = kind;
        Vector3 from = tween._from = tween.Read();
        Vector3 baseline = add ? Vector3.zero : from;
        // Keys other than x, y, z, amount, time, easetype, looptype and oncomplete are ignored
        // here, whereas iTween also reads ones such as delay and speed.
        Vector3 to = new(Number(args, "x", baseline.x), Number(args, "y", baseline.y), Number(args, "z", baseline.z));
        tween._to = kind != Kind.To ? (Vector3)args["amount"] : add ? from + to : to;
        tween._time = Number(args, "time", 1);
        tween._ease = args["easetype"] is EaseType ease ? ease : EaseType.linear;
        tween._loop = args["looptype"] is LoopType loop ? loop : LoopType.none;
        tween._onComplete = args["oncomplete"] as string;
    }

    private Vector3 Read() => _property == Property.Position ? transform.position : _property == Property.Rotation ? transform.eulerAngles : transform.localScale;

    private void Write(Vector3 value)
    {
        if (_property == Property.Position) transform.position = value;
        else if (_property == Property.Rotation) transform.eulerAngles = value;
        else transform.localScale = value;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        float phase = _elapsed / _time;
        float t = _loop == LoopType.pingPong ? 1 - Math.Abs(phase % 2 - 1) : Math.Min(phase, 1);
        float eased = _ease == EaseType.easeInOutSine ? (1 - MathF.Cos(MathF.PI * t)) / 2 : t;
        float left = 1 - t;
        if (_kind == Kind.To) Write(_from + (_to - _from) * eased);
        else if (_kind == Kind.Punch) Write(_from + _to * (MathF.Sin(t * MathF.PI * 4) * left));
        else Write(_from + new Vector3(UnityEngine.Random.Range(-_to.x, _to.x), UnityEngine.Random.Range(-_to.y, _to.y), UnityEngine.Random.Range(-_to.z, _to.z)) * left);
        if (_loop == LoopType.none && phase >= 1)
        {
            Destroy(this);
            if (_onComplete != null) gameObject.SendMessage(_onComplete);
        }
    }
}
