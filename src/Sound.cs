/*
 * Start runs as a coroutine that waits one second per loop forever and does nothing else; car and
 * MyAudio are not used.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Sound : MonoBehaviour
{
    public Transform car;
    public AudioClip MyAudio;
    
    // Use this for initialization
    public virtual IEnumerator Start()
    {
        while (true)
        {          
            yield return new WaitForSeconds(1);
        }

            
    }

    public virtual void Main()
    {    
    }
}
