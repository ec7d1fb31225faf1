/*
 * Draws a full-screen fade texture whose alpha moves by fadeDir times fadeSpeed per second and is
 * clamped to 0..1, so at the default 0.5 a full fade takes two seconds. Start makes the screen
 * opaque and fades in. Once fadeOut drives the screen fully opaque while the static action is set,
 * the scene with that build index loads.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CameraFadingScript : MonoBehaviour
{
	public static int loader=0;
	public static int action = -1;
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.5f;
	public Texture2D loadingTexture;
	public int drawDepth=-1000; 
	private float alpha = 1.0f;
	private int fadeDir=-1;

	public virtual void OnGUI()
	{
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		if(alpha>0.01f){
			Color tempColor = GUI.color;
			tempColor.a = alpha;
			GUI.color = tempColor;
			GUI.depth = drawDepth;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
			// The icon is centred: 64 pixels on 480-wide screens, 128 otherwise.
			if(loader!=0) 
				if(Screen.width==480) GUI.DrawTexture(new Rect(Screen.width/2-32, Screen.height/2-32, 64, 64), loadingTexture);
				else GUI.DrawTexture(new Rect(Screen.width/2-64, Screen.height/2-64, 128, 128), loadingTexture);

			if(fadeDir==1 && alpha>=1.0f && action != -1){
				Application.LoadLevel(action);
			}

		}
	}
	
	public virtual void fadeIn(){
		fadeDir=-1;
	}
	
	public virtual void fadeOut(){
		fadeDir=1;
	}

	public virtual void unfade(){
		alpha=0;
		fadeDir=0;
	}

	public virtual void Start(){
		loader=1;
		action=-1;
		alpha=1;
		fadeIn();
	}
}
