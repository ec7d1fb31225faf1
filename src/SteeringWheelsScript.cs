/*
 * Each frame copies targetObject's rotation, then yaws the wheel by an eased
 * CarScript2.steeringInput and turns it on X by a speed-based amount; both turns are applied on
 * top of the fresh copy.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class SteeringWheelsScript : MonoBehaviour
{
    public float direction = 1;

    public Transform targetObject;

    public float steerBase;

    public float rot;
    public float steer;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.rotation = targetObject.rotation;
        rot += -direction * CarScript2.globalSpeed;

        float stNorm = 0;

        stNorm = CarScript2.steeringInput;

        // Eases 10% of the way toward the current input each frame.
        steer = Mathf.Lerp(steer, stNorm, 0.1f);

        float lostatus = steer * -10 + steerBase;

        // The yaw stays within 25 degrees of steerBase: a steer of 3 gives -30 plus steerBase,
        // which is clamped to -25 plus steerBase.
        lostatus = Mathf.Clamp(lostatus, -25 + steerBase, 25 + steerBase);

        transform.Rotate(0, lostatus * 1.0f, 0);

        transform.Rotate(-direction * CarScript2.globalSpeed * CarScript2.gameOverRallenty, 0, 0);
    }
}
