/*
 * Runs the main menu scene. Start sets up the social plugin, plays the saved music choice, keeps
 * the screen awake and pushes the text, logo and menu away from their rest positions. Update then
 * eases them back, animates the neon and car shading, and turns clicks on named colliders into
 * actions. Menu items pass a scene index through CameraFadingTipsScript.action and send fadeOut to
 * the main camera, whose fade script loads that scene once the screen is covered. A successful
 * login posts a fixed share message through the plugin.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MainMenuScript : MonoBehaviour
{
	public Texture2D text2D;
	private FacebookPlugin facebookPlugin;
	public string FACEBOOK_ID="YOUR_FACEBOOK_APP_ID";
	private bool isLoggedIn;
	private string palyerName="PlayerName";

	public AudioClip confirmSound;
	public AudioClip hipHop;
	public AudioClip rock;
	public AudioClip house;
	public AudioClip funk;
	public AudioClip dubstep;
	public AudioClip playSound;
	public AudioClip viewCarSound;
	public AudioClip musicSound;
	public AudioClip creditsSound;
	
	public int currentSelection=0;
	public Transform auto;
	public Transform testo;
	public Transform logo;
	public Transform menu;
	public Transform sparks;
	public Transform neon;
	Vector3 autoPos;
	Vector3 testoPos;
	Vector3 logoPos;
	Vector3 menuPos;
	Vector3 sparksPos;

	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.5f;
	public int drawDepth=-1000; 
	private float alpha = 1.0f;
	private int fadeDir=-1;

	private AudioSource musicSource;

	private float menuAnim;
	private float alphaAnimation=0.001f;
	private float neonAnimation=0.001f;

	private float neonDisturb;

	private RaycastHit hit;
	private Ray ray;
	public Camera mainCamera;


	public static int facebookLogged=0;
	public static int facebookShared=0;

	
	public virtual void onGetPlayerNameComplete(string name){
		palyerName = "PlayerName = " + name;
	}

	/// <summary>
	/// Handlers are added while the menu is enabled and removed in OnDisable, so a disabled or
	/// destroyed menu receives no further plugin events.
	/// </summary>
	public virtual void OnEnable()
	{
		FacebookEventManager.onLoginSuccess += onLoginSuccess;
		FacebookEventManager.onLogoutFinish += onLogoutFinish;
		FacebookEventManager.onGetPlayerNameComplete += onGetPlayerNameComplete;

	}

	public virtual void OnDisable()
	{
		FacebookEventManager.onLoginSuccess -= onLoginSuccess;
		FacebookEventManager.onLogoutFinish -= onLogoutFinish;
		FacebookEventManager.onGetPlayerNameComplete -= onGetPlayerNameComplete;
	}

	public virtual void onLoginSuccess()
	{
		Debug.Log( "onLoginSuccess" );
		isLoggedIn = true;

		string selection="Sto giocando a LET YOUR BODY DRIVE 208,\n"+
			"Il nuovo videogame Tordavik.\n"+
			"Supera ogni limite, lascia che sia il tuo corpo a sentire la guida della nuova 208.\n"+
			"Tordavik 208,\n"+
			"esperienza mozzafiato.";
		facebookPlugin.postMessageOnWall("Tordavik208","http://images.example/share.jpg",string.Empty,string.Empty,"Let your body drive!",selection);
		
	}

	

	public virtual void onLogoutFinish()
	{
		isLoggedIn = false;
	}

	public virtual void fadeIn(){
		fadeDir=-1;
	}

	public virtual void fadeOut(){
		fadeDir=1;
	}

	/// <summary>
	/// Each call creates a new GameObject with its own AudioSource and keeps that source in
	/// musicSource.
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

	public virtual void Start(){
		facebookPlugin = new FacebookPlugin();
		facebookPlugin.Init( FACEBOOK_ID );
		isLoggedIn = facebookPlugin.isLoggedIn();
	
		// GetInt gives 0 for a key that was never saved, so a first run plays hipHop, and values
		// outside 0 to 4 start no music.
		int music=PlayerPrefs.GetInt("SelectedMusic");
		if(music==0) PlayMusic(hipHop, this.transform.position,0.5f);
		else if(music==1) PlayMusic(rock, this.transform.position, 0.5f);
		else if(music==2) PlayMusic(house, this.transform.position, 0.5f);
		else if(music==3) PlayMusic(funk, this.transform.position, 0.5f);
		else if(music==4) PlayMusic(dubstep, this.transform.position, 0.5f);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		alpha=1;
		fadeIn();

		// Rest positions are captured before the offsets below, so Update eases each piece back to
		// where it was placed in the scene.
		autoPos=auto.position;
		testoPos=testo.position;
		logoPos=logo.position;
		menuPos=menu.position;

		testo.position=new Vector3(testo.position.x+40f, testo.position.y, testo.position.z);
		logo.position=new Vector3(logo.position.x,logo.position.y+10f, logo.position.z);
		menu.position=new Vector3(menu.position.x-20f, menu.position.y, menu.position.z);
	}

	public virtual void Update(){
		neonDisturb+=0.025f;
		if(neonDisturb>8) neonDisturb-=8;

		if(Input.GetMouseButtonDown(0)){
			ray = mainCamera.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast(ray.origin, ray.direction, out hit)){
				Debug.Log ("HIT! "+hit.collider.name);
				// PLAY also asks the camera for a random tip, so the tip shows over the fade into
				// scene 4.
				if(hit.collider.name=="PLAY"){
					AudioSource.PlayClipAtPoint(confirmSound, this.transform.position);
					AudioSource.PlayClipAtPoint(playSound, this.transform.position);
					CameraFadingTipsScript.action=4;
					Camera.main.SendMessage("randomTip");
					Camera.main.SendMessage("showTips");
					Camera.main.SendMessage("fadeOut");
				}
				if(hit.collider.name=="VIEW_208"){
					AudioSource.PlayClipAtPoint(confirmSound, this.transform.position);
					AudioSource.PlayClipAtPoint(viewCarSound, this.transform.position);
					CameraFadingTipsScript.action=3;
					Camera.main.SendMessage("fadeOut");
				}
				if(hit.collider.name=="CREDITS"){
					AudioSource.PlayClipAtPoint(confirmSound, this.transform.position);
					AudioSource.PlayClipAtPoint(creditsSound, this.transform.position);
					CameraFadingTipsScript.action=5;
					Camera.main.SendMessage("fadeOut");
				}
				if(hit.collider.name=="SHARE"){
					AudioSource.PlayClipAtPoint(confirmSound, this.transform.position);
					Application.OpenURL("http://www.facebook.com/brandpage");

				}
			}	
		}



		// Lerping from rest toward the current position by 0.9 keeps 90% of the offset each frame.
		// The text starting 40 units right is 36 off after one frame and 32.4 after two.
		auto.position=Vector3.Lerp(autoPos, auto.position, 0.9f);
		// alphaAnimation climbs by 0.06 per frame only once the text is within 0.1 of rest.
		if(testo.position.x<testoPos.x+0.1f && alphaAnimation<1.0f) alphaAnimation+=0.06f;
		int a=(int)(alphaAnimation*10f);
		if(alphaAnimation<0.5f){
			// Below 0.5, a%2 switches the cosine ramp on and off every 0.1 of progress, which
			// gives a flicker. At 0.13, a is 1 and the shading is about 0.33.
			neon.renderer.material.SetFloat("_Shading",(Mathf.Cos(alphaAnimation*3.14f*3f+3.14f)*0.5f+0.5f)*(a%2));
			auto.renderer.material.SetFloat("_Shading",(Mathf.Cos(alphaAnimation*3.14f*3f+3.14f)*0.5f+0.5f)*(a%2));
		}else{
			neonAnimation+=0.01f;
			// Afterwards the neon pulses slowly between 0.5 and 1.5 while the car stays at 1.
			neon.renderer.material.SetFloat("_Shading",Mathf.Cos(neonAnimation*3.14f+3.14f)*0.5f+1.0f);
			auto.renderer.material.SetFloat("_Shading",1.0f);
		}
		// neonDisturb cycles 0 to 8 in 0.025 steps, so this 0.2 window lasts about 8 frames in
		// every 320, and during it the neon blinks by a%4.
		if(neonDisturb>1.0f && neonDisturb<1.20f){
			alphaAnimation+=0.06f;
			if(a%4 < 2) neon.renderer.material.SetFloat("_Shading",1);
			else neon.renderer.material.SetFloat("_Shading",0);
		}
		testo.position=Vector3.Lerp(testoPos, testo.position, 0.9f);
		logo.position=Vector3.Lerp(logoPos, logo.position, 0.9f);
		Vector3 menuTemp= new Vector3();
		// The menu drifts up to 0.1 per axis on three sine periods around its rest point, smoothed
		// by the same 0.9 lerp.
		menuAnim+=0.01f;
		menuTemp=menuPos;
		menuTemp.x+=Mathf.Sin(menuAnim)*0.1f;
		menuTemp.y+=Mathf.Sin(menuAnim*0.333f)*0.1f;
		menuTemp.z+=Mathf.Sin(menuAnim*0.1234f)*0.1f;
		menu.position=Vector3.Lerp(menuTemp, menu.position, 0.9f);
	}
}
