/*
 * Moves the object along local Z by sin(jump)*0.2 each frame, bobbing it back and forth over about
 * 31 frames.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class JumpScript : MonoBehaviour
{
    private float jump;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        jump += 0.2f;
        transform.Translate(0, 0, Mathf.Sin(jump) * 0.2f);
    }
}
