/*
 * Caches the TrailRenderer on this object at Start and sets its end width to CarScript2.turbo
 * every frame.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class TiresTrail : MonoBehaviour
{
    private TrailRenderer trail;

    public virtual void Start()
    {
        trail = (TrailRenderer)GetComponent(typeof(TrailRenderer));
    }

    public virtual void Update()
    {
        trail.endWidth = CarScript2.turbo;
    }
}
