/*
 * Splash screen: Start asks the main camera to fade in and plays a full-screen movie. Update sends
 * fadeOut and sets CameraFadingScript.action to 1. OnGUI draws nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class MainSplashScript : MonoBehaviour
{
	public float progress;
	public Vector2 pos;
	public Vector2 size;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public virtual void OnGUI()
	{
	}
	public MainSplashScript()
	{
		progress = 20;
		pos = new Vector2(20f, 40f);
		size = new Vector2(60f, 20f);
	}
	public virtual void Start()
	{
		Camera.mainCamera.SendMessage("unfade");
		Handheld.PlayFullScreenMovie("tordavik_leone.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
	}
	public virtual void Update()
	{
		// progress reaches 0.5 after one second of game time, and from then on both steps repeat
		// every frame.
		progress = Time.time * 0.5f;
		if (progress >= 0.5f)
		{
			Camera.mainCamera.SendMessage("fadeOut");
			CameraFadingScript.action = 1;
		}
	}
}
