// Stand-in for the iTween library: MoveTo and ScaleTo of a GameObject, linear over the given
// seconds; a new call of the same kind starts again from where the object is.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private class Tween
    {
        public Vector3 from, to;
        public float time, elapsed;
        public Action<Vector3> apply;
    }

    private readonly Dictionary<string, Tween> tweens = new Dictionary<string, Tween>();

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Begin(target, "move", target.transform.position, position, time, p => target.transform.position = p);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Begin(target, "scale", target.transform.localScale, scale, time, s => target.transform.localScale = s);
    }

    private static void Begin(GameObject target, string kind, Vector3 from, Vector3 to, float time, Action<Vector3> apply)
    {
        var tweener = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tweener.tweens[kind] = new Tween { from = from, to = to, time = time, apply = apply };
    }

    private void Update()
    {
        foreach (var tween in tweens.Values)
        {
            tween.elapsed += Time.deltaTime;
            tween.apply(Vector3.Lerp(tween.from, tween.to, tween.elapsed / tween.time));
        }
    }
}
