using System;
using UnityEngine;

[Serializable]
public class SkyScript : MonoBehaviour
{
    public Transform targetObj;

    // Use this for initialization
    public virtual void Start()
    {    
    }

    // Update is called once per frame
    public virtual void Update ()
    {
        // Only position is copied, so the sky stays centred on the target and keeps its own
        // rotation.
        transform.position = targetObj.position;
    }

    public virtual void Main()
    {    
    }
}
