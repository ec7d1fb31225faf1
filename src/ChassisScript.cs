/*
 * Each frame, unless CarScript2.paused is nonzero, runs two damped oscillators and tilts the
 * object by their output on top of targetObject's rotation. One oscillator is fed by the change in
 * the rotation quaternion's x. The other is fed by the change in its scaled z plus steering and
 * path-curvature terms. lastX and lastZ are read back after tilting, so each wobble feeds the next
 * frame's input.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class ChassisScript : MonoBehaviour
{
    public Transform targetObject;

    public float spring;
    public float springBuffer;
    public float springIncrement;
    public float springing;
    public float lastSpringIncrement;
    public float lastX;


    public float spring2;
    public float springBuffer2;
    public float springIncrement2;
    public float springing2;
    public float lastSpringIncrement2;
    public float lastZ;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (CarScript2.paused != 0)
            return;

        var randomize = 0;

        var rotx = transform.rotation.x;
        var a = -2;

        var freqCoeff = 7f;
        // Worked case: x rising 0.01 gives springBuffer -0.02, so spring eases from 0 to 0.2,
        // springIncrement becomes 0.16, and springing ends near 1.0, which is a pitch of about a
        // quarter degree.
        springBuffer = (rotx - lastX) * a + Random.Range(-0.001f, 0.0013f) * randomize;
        springBuffer = Mathf.Clamp(springBuffer, -1, 1);
        spring = Mathf.Lerp(spring, springBuffer * -100, 0.1f);
        springIncrement += spring;
        // Lerping a value toward its own negative by 0.1 scales it by 0.8, which damps the
        // accumulator each frame.
        springIncrement = Mathf.Lerp(springIncrement, -springIncrement, 0.1f);
        springing += (springIncrement - lastSpringIncrement) * freqCoeff;
        springing = Mathf.Lerp(springing, 0, 0.1f);
        lastSpringIncrement = springIncrement;
        springing = Mathf.Clamp(springing, -5, 5);

        var rotz = transform.rotation.z * 0.1f;
        rotz += (CarScript2.steeringInput * 0.01f - CarScript2.pathCurvature * 0.25f) * 2;
        var a2 = -2;
        springBuffer2 = (rotz - lastZ) * a2 ;
        springBuffer2 = Mathf.Clamp(springBuffer2, -1, 1);
        spring2 = Mathf.Lerp(spring2, springBuffer2 * -100, 0.1f);
        springIncrement2 += spring2;
        springIncrement2 = Mathf.Lerp(springIncrement2, -springIncrement2, 0.1f);
        springing2 += (springIncrement2 - lastSpringIncrement2) * freqCoeff;
        springing2 = Mathf.Lerp(springing2, 0, 0.1f);
        lastSpringIncrement2 = springIncrement2;
        springing2 = Mathf.Clamp(springing2, -10, 10);

        transform.rotation = targetObject.rotation;
        transform.Rotate(0, 0, springing2 * 0.125f);
        transform.Rotate(springing * 0.25f + 0, 0, 0);

        lastX = transform.rotation.x;

        lastZ = transform.rotation.z * 0.1f;
    }

}
