/*
 * Starts looping ambient music at 0.8 volume when the scene begins. On each left mouse press it
 * sets CameraFadingScript.action to 1, tells the main camera to fade out and plays backSound at
 * the camera.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class CreditsScript : MonoBehaviour
{
    public AudioClip backSound;
    private AudioSource musicSource;
    public AudioClip ambient;

    /// <summary>
    /// Each call creates a new GameObject named Music and keeps only the latest source in
    /// musicSource.
    /// </summary>
    public virtual AudioSource PlayMusic(AudioClip clip, Vector3 position, float volume)
    {
        var go = new GameObject("Music");
        go.transform.position = position;
        musicSource = (AudioSource)go.AddComponent(typeof(AudioSource));
        musicSource.clip = clip;
        musicSource.volume = volume;
        musicSource.loop = true;
        musicSource.Play();
        return musicSource;
    }

    public virtual void Start()
    {
        PlayMusic(ambient, transform.position, 0.8f);
    }

    public virtual void Update()
    {
        var lButtonUp = Input.GetMouseButtonDown(0);
        if (lButtonUp == true)
        {
            CameraFadingScript.action = 1;
            Camera.mainCamera.SendMessage("fadeOut");
            AudioSource.PlayClipAtPoint(backSound, Camera.mainCamera.transform.position);
        }
    }
}
