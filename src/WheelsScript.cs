/*
 * Turns the object about its local X axis each frame by CarScript2.globalSpeed times
 * gameOverRallenty; direction sets which way it turns.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class WheelsScript : MonoBehaviour
{
    public float direction = 1;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(-direction * CarScript2.globalSpeed * CarScript2.gameOverRallenty, 0, 0);
    }
}
