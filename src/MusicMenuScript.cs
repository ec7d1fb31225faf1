/*
 * Runs the music selection screen. Start reads the saved track index into the static music, hides
 * every play marker, then plays and marks the saved track. Update animates the selected track's
 * equaliser strip and maps clicks onto a three-by-three grid. Grid cells choose a track, restart
 * the single music source with it and save the choice, while two cells leave the screen through
 * the camera's fade script.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MusicMenuScript : MonoBehaviour
{
	public Transform playHipHop;
	public Transform playRock;
	public Transform playHouse;
	public Transform playFunk;
	public Transform playDubstep;

	public Transform eqHipHop;
	public Transform eqRock;
	public Transform eqHouse;
	public Transform eqFunk;
	public Transform eqDubstep;
	
	public AudioClip hipHop;
	public AudioClip rock;
	public AudioClip house;
	public AudioClip funk;
	public AudioClip dubstep;

	private AudioSource musicSource;
	public static int music;
	private float eqAnim;


	public virtual void Start()
	{
		// Asks the camera's fade script to draw its tip image during this scene's fade-in.
		Camera.main.SendMessage("showTips");

		music = PlayerPrefs.GetInt("SelectedMusic");
		playHipHop.renderer.enabled=false;
		playRock.renderer.enabled=false;
		playHouse.renderer.enabled=false;
		playFunk.renderer.enabled=false;
		playDubstep.renderer.enabled=false;

		if(music==0){
			PlayMusic(hipHop, this.transform.position,0.5f)  ;
			playHipHop.renderer.enabled=true;
		}else if(music==1){
			PlayMusic(rock, this.transform.position,0.5f);
			playRock.renderer.enabled=true;
		}else if(music==2){
			PlayMusic(house, this.transform.position,0.5f);
			playHouse.renderer.enabled=true;
		}else if(music==3){
			PlayMusic(funk, this.transform.position,0.5f);
			playFunk.renderer.enabled=true;
		}else if(music==4){
			PlayMusic(dubstep, this.transform.position,0.5f);
			playDubstep.renderer.enabled=true;
		}
	}

	public virtual void Awake()
	{
	}
	
	public virtual void hidePlays(){
		playHipHop.renderer.enabled=false;
		playRock.renderer.enabled=false;
		playHouse.renderer.enabled=false;
		playFunk.renderer.enabled=false;
		playDubstep.renderer.enabled=false;
	}

	/// <summary>
	/// Builds the one AudioSource that the click handlers later reuse by swapping its clip.
	/// </summary>
	public virtual AudioSource PlayMusic(AudioClip clip, Vector3 position, float volume) {
		GameObject go = new GameObject("Music");
		go.transform.position = position;
		musicSource = (AudioSource) go.AddComponent(typeof(AudioSource));
		musicSource.clip = clip;
		musicSource.volume = volume;
		musicSource.Play();
		return musicSource;
	}	

	public virtual void Update(){
		// eqAnim wraps at 4, so a steps 0, 1, 2, 3, changing every five frames. The selected
		// strip's UV offset becomes 0.25 times a, showing one quarter of the texture: a=2 gives
		// 0.5.
		eqAnim+=0.2f;
		if(eqAnim>=4) eqAnim-=4;
		int a=(int)eqAnim;
		
		// EQ On hip hop
		if(music==0) eqHipHop.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.25f*a,0.0f));
		else eqHipHop.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.0f,0.0f));
		
		if(music==1) eqRock.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.25f*a,0.0f));
		else eqRock.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.0f,0.0f));
		
		if(music==2) eqHouse.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.25f*a,0.0f));
		else eqHouse.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.0f,0.0f));
		
		if(music==3) eqFunk.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.25f*a,0.0f));
		else eqFunk.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.0f,0.0f));
		
		if(music==4) eqDubstep.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.25f*a,0.0f));
		else eqDubstep.renderer.material.SetVector("_UVScaleTranslate",new Vector4(0.25f,1f,0.0f,0.0f));

		if(Input.GetMouseButtonDown(0)){
			// The screen is cut into thirds, with x counting columns from the left and y counting
			// rows from the top, since mouse y grows upward. On a 480x320 screen a click at (100,
			// 300) gives x 0 and y 0.
			int x=(int)(Input.mousePosition.x/(Screen.width/3));
			int y=(int)(3-Input.mousePosition.y/(Screen.height/3));

			// Top-left goes back to scene 1, and the other top cells do nothing.
			if(y==0){
				if(x==0){
					CameraFadingTipsScript.action=1;
					Camera.mainCamera.SendMessage("fadeOut");
				}
			}else if(y==1){
				if(x==0){
					hidePlays();
					playHipHop.renderer.enabled=true;
					// Setting the clip and calling Play restarts that source from the beginning.
					// The saved index is what MainMenuScript and this Start read next time.
					musicSource.clip=hipHop;
					musicSource.Play();
					music=0;
					PlayerPrefs.SetInt("SelectedMusic",music);
				}
				if(x==1){
					hidePlays();
					playRock.renderer.enabled=true;
					musicSource.clip=rock;
					musicSource.Play();
					music=1;
					PlayerPrefs.SetInt("SelectedMusic",music);
				}
				if(x==2){
					hidePlays();
					playHouse.renderer.enabled=true;
					musicSource.clip=house;
					musicSource.Play();
					music=2;
					PlayerPrefs.SetInt("SelectedMusic",music);
				}
			}else if(y==2){
				if(x==0){
					hidePlays();
					playFunk.renderer.enabled=true;
					musicSource.clip=funk;
					musicSource.Play();
					music=3;
					PlayerPrefs.SetInt("SelectedMusic",music);
				}
				if(x==1){
					hidePlays();
					playDubstep.renderer.enabled=true;
					musicSource.clip=dubstep;
					musicSource.Play();
					music=4;
					PlayerPrefs.SetInt("SelectedMusic",music);
				}
				// Bottom-right heads to scene 2 behind a random tip, and the tips fade script
				// holds that load until its two-second coroutine has run.
				if(x==2){
					CameraFadingTipsScript.action=2;
					Camera.mainCamera.SendMessage("randomTip");
					Camera.mainCamera.SendMessage("showTips");
					Camera.mainCamera.SendMessage("fadeOut");
				}
			}
		}




	}
}
