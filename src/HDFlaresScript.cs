/*
 * Sets the material's _Shading to twice the squared facing toward world -Z: 2 when facing -Z, 0.5
 * at 60 degrees, and 0 when sideways or turned away.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class HDFlaresScript : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        var angle = Mathf.Max(Vector3.Dot(transform.forward, new Vector3(0, 0, -1)), 0);
        angle *= angle;
        angle *= 2;
        transform.renderer.material.SetFloat("_Shading", angle);
    }
}
