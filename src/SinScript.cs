/*
 * Holds local Y at its starting value plus a sine wave of amplitude 1.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class SinScript : MonoBehaviour
{
    public float firstLocalY;
    public float sinewave;

    public virtual void Start()
    {
        firstLocalY = transform.localPosition.y;
    }

    public virtual void Update()
    {
        // A step of 1.5 radians per frame makes one full cycle take about 4.2 frames.
        sinewave += 1.5f;

        var newPosition = firstLocalY + Mathf.Sin(sinewave);

        var pos = transform.localPosition;
        pos.y = newPosition;
        transform.localPosition = pos;
    }
}
