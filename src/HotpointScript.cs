/*
 * Scales the object to one-eighth, then each frame aims it at mainCamera and pitches it so its
 * local Y axis faces the camera.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class HotpointScript : MonoBehaviour
{
    public Transform mainCamera;

    public virtual void Start()
    {
        transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
    }

    public virtual void Update()
    {
        transform.LookAt(mainCamera);
        transform.Rotate(90, 0, 0);
    }
}
