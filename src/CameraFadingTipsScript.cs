/*
 * Adds a tip image in the lower-left corner to the full-screen fade, chosen by currentTip while
 * tips is nonzero. Its static fields let menu scripts set action and then send randomTip, showTips
 * and fadeOut to the camera. Once the overlay is fully opaque, the scene numbered action loads.
 * Start resets tips, loader and action, then fades in from opaque.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class CameraFadingTipsScript : MonoBehaviour
{
	public static int loader=0;
	public static int action = -1;
	public static int tips=0;
	public static int currentTip=0;
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.5f;
	public Texture2D loadingTexture;
	public Texture2D tips0;
	public Texture2D tips1;
	public Texture2D tips2;
	public Texture2D tips3;
	public Texture2D tips4;
	public Texture2D tips5;
	public int drawDepth=-1000; 
	private float alpha = 1.0f;
	private int fadeDir=-1;
	private int www=0;

	/// <summary>
	/// Yields one frame at a time until delay seconds of Time.time have passed.
	/// </summary>
	public virtual IEnumerator MyWaitFunction(float delay) {
		float timer = Time.time + delay;
		while (Time.time < timer) {
			yield return null;
		}
		
	}
	public bool RandomPowerup_running;
	public virtual IEnumerator RandomPowerup() {
		
		yield return new WaitForSeconds(2);
		
		RandomPowerup_running = true;

	}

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
			if(loader!=0) if(Screen.width==480) GUI.DrawTexture(new Rect(Screen.width/2-32, Screen.height/2-32, 64, 64), loadingTexture); else GUI.DrawTexture(new Rect(Screen.width/2-64, Screen.height/2-64, 128, 128), loadingTexture);


			// Tip 0 and any value outside 1 to 5 draw tips0.
			if(tips!=0){
				Texture2D icon=tips0;
				if(currentTip==1) icon=tips1;
				else if(currentTip==2) icon=tips2;
				else if(currentTip==3) icon=tips3;
				else if(currentTip==4) icon=tips4;
				else if(currentTip==5) icon=tips5;
				if(Screen.width==480) GUI.DrawTexture(new Rect(0, (Screen.height-128), 200, 122), icon);
				else GUI.DrawTexture(new Rect(0, Screen.height-256, 400, 244), icon);
			}

			// For action 2 the load also waits for RandomPowerup to finish its two-second wait and
			// set RandomPowerup_running. Any other action loads on the first fully opaque frame.
			if(fadeDir==1 && alpha>=1.0f && action != -1){
				StartCoroutine(RandomPowerup());
				if(RandomPowerup_running || (action!=2)){
					Application.LoadLevel(action);
				}
			}
			
		}
	}
	
	public virtual void fadeIn(){
		fadeDir=-1;
	}
	
	public virtual void fadeOut(){
		fadeDir=1;
	}
	public virtual void randomTip(){
		// The int overload excludes 6, so the result is 0 to 5, one value per tips texture.
		currentTip=UnityEngine.Random.Range(0, 6);
	}

	public virtual void showTips(){
		tips=1;
	}

	public virtual void unfade(){
		alpha=0;
		fadeDir=0;
	}
	
	public virtual void Start(){

		// A fresh scene shows no tip until some caller sends showTips.
		tips=0;
		loader=1;
		action=-1;
		alpha=1;
		fadeIn();
	}
}
