/*
 * Drives a touch-and-mouse viewer in which a trackball transform turns toward an orientation built
 * from drags, and spins on its own when idle. Ten scene objects, "Point1" to "Point10", can be
 * tapped to focus the view on one of them. Update works as a state machine on openDetail. In
 * browse mode it raycasts clicks through titleCamera and sets popUp, selectedPoint and
 * myDetailTexture, and a hit on the "preview" collider sets openDetail to 1. OnGUI reads
 * openDetail, detailOffset, scrollOffset and myDetailTexture, which Update animates, to draw the
 * sliding detail panel and the header and button images.
 */
using UnityEngine;

[System.Serializable]
public class RotateScript : MonoBehaviour{
	public AudioClip confirmSound;
	public AudioClip backSound;
	public AudioClip openSound;
	public Texture2D greyBack;
	public Transform TrackBallX;
	public Transform hotspot;
	public Transform txtPreview;
	private int waiting = 100;
	/// <summary>
	/// 1 while a point is focused, which stops the idle spin and keeps the hotspot visible; 0 hides
	/// the hotspot each frame and lets the spin resume.
	/// </summary>
	private int popUp;
	/// <summary>
	/// 1 shows the detail panel and routes input to scrolling and its two buttons; 0 is browse
	/// mode.
	/// </summary>
	private int openDetail;
	/// <summary>
	/// Horizontal pixel offset of the panel. It starts offscreen and, while open, is multiplied by
	/// 0.75 each frame to ease toward 0, e.g. -1400, -1050, -787.
	/// </summary>
	private int detailOffset = -1400;
	/// <summary>
	/// Vertical pixel offset of the detail image; Update keeps it at or below 0 and above a
	/// per-point lower limit.
	/// </summary>
	private int scrollOffset;
	public Texture2D txt01;
	public Texture2D txt02;
	public Texture2D txt03;
	public Texture2D txt04;
	public Texture2D txt05;
	public Texture2D txt06;
	public Texture2D txt07;
	public Texture2D txt08;
	public Texture2D txt09;
	public Texture2D txt10;
	private Texture2D myDetailTexture;
	public Texture2D headerTexture;
	public Texture2D backTexture;
	public Texture2D siteTexture;
	private float hhh;
	public Quaternion trackBallQuat = Quaternion.Euler(0, 150, 0);
	public Quaternion targetTrackBallQuat= Quaternion.identity;
	/// <summary>
	/// x is the accumulated yaw in degrees from drags and the idle spin; y is the pitch, clamped to
	/// [-10, 10] in Update.
	/// </summary>
	public Vector2 trackBallOrientation = new Vector2(150,0);
	/// <summary>
	/// Screen position of the previous touch; -1 in x means none has been seen yet, so the first
	/// touch adds no rotation.
	/// </summary>
	public Vector2 lastPoint = new Vector2(-1,-1);
	private RaycastHit hit;
	private Ray ray;
	public Camera titleCamera;
	/// <summary>
	/// Ranges 1..10 and starts at 7 to match the txt07 chosen in Start. It picks the point name,
	/// the camera angle offset, the scroll limit and the shader offset.
	/// </summary>
	private int selectedPoint = 7;
	/// <summary>
	/// Set to 1 after a selection and cleared on every mouse press.
	/// </summary>
	private int ignoreTouches;
	/// <summary>
	/// Counts frames up to 30; mouse clicks only register once it reaches 30.
	/// </summary>
	private int waitTouches;
	/// <summary>
	/// Frames since the last input; the idle spin starts above 100.
	/// </summary>
	private int waitSpin = 200;
	private Vector3 firstPos;
	private AudioSource musicSource;
	public AudioClip ambient;
	/// <summary>
	/// -1 means no scroll drag is in progress.
	/// </summary>
	private int lastY = -1;
	
	public float  maxFrameRate = 70;
    public float minFrameRate = 60;
    public int switchThreshold = 30;
    public int upCounter;
    public int downCounter;
	
	public virtual void OnGUI() {
		if(openDetail == 1) {
			// info
			int infoX = 64;
			float infoW = Screen.width-2*infoX;
			float ratio = 1.81f;
			// Panel height follows its width, e.g. at 1024 px wide: infoW = 896, hhh = 1621.76.
			hhh = infoW*ratio;
			// sfondo
			GUI.DrawTexture( new Rect (0 + detailOffset,0, Screen.width,Screen.height), greyBack);
			// Top edge scales with screen height: at 768 px high baseW is 1.3, so the image starts
			// at 166.4 plus scrollOffset.
			float baseW = Screen.height/768f*1.3f;
			GUI.DrawTexture( new Rect (Screen.width/2-infoW/2+detailOffset, 128*baseW + scrollOffset, infoW, hhh), myDetailTexture);
		}
		
		// Header width is 64% of a 1024 reference, e.g. 257.92 x 122.24 at 1024 px, centred.
		float hw = Screen.width /1024f *0.64f;
		GUI.DrawTexture( new Rect (Screen.width/2-403*hw*0.5f, 0, 403*hw, 191*hw), headerTexture);
	
		// Back button rectangle in units of Screen.width/1024. Update hit-tests the same numbers,
		// so both places must change together.
		GUI.DrawTexture( new Rect (70*(Screen.width /1024f), 50*(Screen.width /1024f), 172*(Screen.width /1024f), 128*(Screen.width /1024f)), backTexture);
		// The site button mirrors the back button against the right edge.
		if(openDetail != 0)
			GUI.DrawTexture( new Rect (Screen.width-70*(Screen.width /1024f)- 172*(Screen.width /1024f), 50*(Screen.width /1024f), 172*(Screen.width /1024f), 128*(Screen.width /1024f)), siteTexture);
	}
	
	/* MUSIC FUNC ====================================================== */
	public virtual AudioSource PlayMusic (AudioClip clip, Vector3 position, float volume) {
		GameObject musicControl = new GameObject("Music");
		musicControl.transform.position = position;
		musicSource = (AudioSource)musicControl.AddComponent(typeof(AudioSource));
		musicSource.clip = clip;
		musicSource.volume = volume;
		musicSource.loop = true;
		musicSource.Play ();
		return musicSource; 
	}
	
	
	/* START ====================================================== */
	public virtual void Start() {
		PlayMusic(ambient, transform.position, 0.8f);
		firstPos = transform.position;
		myDetailTexture = txt07;
		float ay = 320;
		// Sets the starting yaw to 320 degrees through a copy, because eulerAngles must be
		// assigned as a whole.
		Vector3 ata = transform.eulerAngles;
		ata.y = ay;
		transform.eulerAngles = ata;
	}
	
	/* UPDATE ====================================================== */
	public virtual void Update () {

		if(waitTouches < 30)
			waitTouches++;
		
		GameObject go;
		
		if(openDetail == 1) {
			if((Input.GetMouseButtonDown(0))) {
				// GUI rectangles measure y downward while mousePosition measures it upward, hence
				// Screen.height minus y.
				if(Input.mousePosition.x > 70*(Screen.width /1024f) && Input.mousePosition.x < 70*(Screen.width /1024f)+ 172*(Screen.width /1024f))
					if(Screen.height-Input.mousePosition.y > 50*(Screen.width /1024f) && Screen.height-Input.mousePosition.y < 50*(Screen.width /1024f)+ 128*(Screen.width /1024f)) {
						AudioSource.PlayClipAtPoint(backSound, Camera.mainCamera.transform.position);
						openDetail = 0;
					}
				
				if(Input.mousePosition.x > Screen.width-70*(Screen.width /1024f)- 172*(Screen.width /1024f) && Input.mousePosition.x < Screen.width-70*(Screen.width /1024f))
					if(Screen.height-Input.mousePosition.y > 50*(Screen.width /1024f) && Screen.height-Input.mousePosition.y < 50*(Screen.width /1024f)+ 128*(Screen.width /1024f))
						Application.OpenURL ("http://www.carmaker.example/model/");
			}
			
			// A one-finger drag scrolls: moving up by 20 px lowers scrollOffset by 20.
			if(Input.touchCount == 1) {
				if(Input.touches[0].phase == TouchPhase.Began )
					lastY = (int)Input.touches[0].position.y; 
			 	else if (Input.touches[0].phase == TouchPhase.Ended)
    				lastY = -1;
			 	else if( lastY != -1)
					scrollOffset = (int)(scrollOffset - (Input.touches[0].position.y -lastY));
				// lastY is refreshed every frame so the next delta is incremental.
				lastY = (int)Input.touches[0].position.y;

				if(scrollOffset>0)
					scrollOffset = 0;
		
				// Limits are scaled from a 960 px reference width, e.g. point 7 at 1920 px wide
				// stops at -912.
				float sR =  Screen.width/960f;
				if(selectedPoint == 1) {
					if(scrollOffset< -1005*sR)
						scrollOffset = (int)(-1005*sR);
				} else if(selectedPoint == 2) {
					if(scrollOffset< -471*sR)
						scrollOffset = (int)(-471*sR);
				} else if(selectedPoint == 3) {
					if(scrollOffset< -797*sR)
						scrollOffset = (int)(-797*sR);
				} else if(selectedPoint == 4) {
					if(scrollOffset< -645*sR)
						scrollOffset = (int)(-645*sR);
				} else if(selectedPoint == 5) {
					if(scrollOffset< -564*sR)
						scrollOffset = (int)(-564*sR);
				} else if(selectedPoint == 6) {
					if(scrollOffset< -663*sR)
						scrollOffset = (int)(-663*sR);
				} else if(selectedPoint == 7) {
					if(scrollOffset< -456*sR)
						scrollOffset = (int)(-456*sR);
				} else if(selectedPoint == 8) {
					if(scrollOffset< -306*sR)
						scrollOffset = (int)(-306*sR);
				} else if(selectedPoint == 9) {
					if(scrollOffset< -305*sR)
						scrollOffset = (int)(-305*sR);
				} else if(selectedPoint == 10) {
					if(scrollOffset< -391*sR)
						scrollOffset = (int)(-391*sR);
				}
			}
					
			// While open, waitSpin stays above the spin threshold, the hotspot is hidden, and the
			// transform is pushed 100 units along the camera's right axis per frame until x
			// reaches 700.
			waitSpin = 1000;
			hotspot.localScale = new Vector3(0,0,0);
			detailOffset = (int)(detailOffset*0.75f);
			if(transform.position.x < 700)
				transform.position = transform.position + Camera.mainCamera.transform.right *100;
		} else {
			// On close, the panel slides left 1000 px per frame until it is past the screen width,
			// and the transform eases back to firstPos by 10% per frame.
			if(detailOffset > - Screen.width)
				detailOffset = detailOffset - 1000;
			scrollOffset = 0;
			
			transform.position =Vector3.Lerp (transform.position, firstPos, 0.1f);
			
			if((Input.GetMouseButtonDown(0))) 
				ignoreTouches = 0;
				
			// Any single touch, or a click allowed by the counters, shows every marker (the first
			// grandchild renderer) and resets waitSpin, so the spin pauses for 100 frames.
			if(Input.touchCount == 1 || (Input.GetMouseButtonDown(0) && ignoreTouches != 1 && waitTouches == 30)) {
				go = GameObject.Find("Point1");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point2");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point3");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point4");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point5");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point6");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point7");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point8");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point9");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				go = GameObject.Find("Point10");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = true;
				
				waitSpin = 0;
				if((Input.GetMouseButtonDown(0))) {
					if(Input.mousePosition.x > 70*(Screen.width /1024f) && Input.mousePosition.x < 70*(Screen.width /1024f)+ 172*(Screen.width /1024f))
						if(Screen.height-Input.mousePosition.y > 50*(Screen.width /1024f) && Screen.height-Input.mousePosition.y < 50*(Screen.width /1024f)+ 128*(Screen.width /1024f)) {
							AudioSource.PlayClipAtPoint(backSound, Camera.mainCamera.transform.position);
							// In browse mode the back button hands off to CameraFadingScript
							// through its static action field and a fadeOut message, and returns
							// before any selection.
							CameraFadingScript.action = 1;
							Camera.mainCamera.SendMessage("fadeOut");
							return;
						}
			
					// All points return to base scale first, so the point halved by the previous
					// selection is restored before a new one is halved.
					float sca = 35.88586f;
					go = GameObject.Find("Point1");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point2");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point3");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point4");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point5");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point6");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point7");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point8");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point9");
					go.transform.localScale = new Vector3(sca,sca,sca);
					go = GameObject.Find("Point10");
					go.transform.localScale = new Vector3(sca,sca,sca);
		
					if(popUp==1)
						popUp = 0;
					
					// A default Touch has phase Began, the first TouchPhase value, which lets
					// mouse clicks pass the check below.
					Touch myTouch = default(Touch);
					if(!Input.GetMouseButtonDown(0)) {
						myTouch =Input.touches[0];
						ray = titleCamera.ScreenPointToRay(Input.touches[0].position);
					} else {
						ray = titleCamera.ScreenPointToRay(Input.mousePosition);
					}
					
					if (myTouch.phase == TouchPhase.Began && Physics.Raycast (ray.origin, ray.direction, out hit)) {
						// "preview" opens the panel with the texture already chosen for
						// selectedPoint.
						if(hit.collider.name == "preview") {
							AudioSource.PlayClipAtPoint(confirmSound, Camera.mainCamera.transform.position); 
							ignoreTouches = 1;
							openDetail = 1;
							return;
						}
						// Halves the hit object's scale on each axis, e.g. 35.88586 to 17.94293.
						float h = hit.collider.transform.localScale.x*0.5f;
						Vector3 scale = hit.collider.transform.localScale;
						scale.x = h;
						hit.collider.transform.localScale = scale;
						h = hit.collider.transform.localScale.y*0.5f;
						scale = hit.collider.transform.localScale;
						scale.y = h;
						hit.collider.transform.localScale = scale;
						h = hit.collider.transform.localScale.z*0.5f;
						scale = hit.collider.transform.localScale;
						scale.z = h;
						hit.collider.transform.localScale = scale;
		
						hotspot.position = hit.collider.transform.position;
				
						// popUp is set for any hit collider; a collider that is not a point leaves
						// selectedPoint and the texture unchanged.
						popUp=1;
		
						if(hit.collider.name == "Point1") {
							selectedPoint = 1;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position); 
							myDetailTexture = txt01;
						} else if(hit.collider.name == "Point2") {
							selectedPoint = 2;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt02;
						} else if(hit.collider.name == "Point3") {
							selectedPoint = 3;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt03;
						} else if(hit.collider.name == "Point4") {
							selectedPoint = 4;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt04;
						} else if(hit.collider.name == "Point5") {
							selectedPoint = 5;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt05;
						} else if(hit.collider.name == "Point6") {
							selectedPoint = 6;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt06;
						} else if(hit.collider.name == "Point7") {
							selectedPoint = 7;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt07;
						} else if(hit.collider.name == "Point8") {
							selectedPoint = 8;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt08;
						} else if(hit.collider.name == "Point9") {
							selectedPoint = 9;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt09;
						} else if(hit.collider.name == "Point10") {
							selectedPoint = 10;
							AudioSource.PlayClipAtPoint(openSound, Camera.mainCamera.transform.position);
							myDetailTexture = txt10;
						}
						scrollOffset = 0;
						// The hotspot restarts from zero so the lerp below grows it again.
						hotspot.localScale = new Vector3(0,0,0);
						ignoreTouches = 1;
					}
				}
			}
				
			// Grows 10% of the remaining distance per frame: 0, 0.1, 0.19.
			hotspot.localScale = Vector3.Lerp (hotspot.localScale, new Vector3(1,1,1), 0.1f);
			
			if(popUp==0)
				hotspot.localScale = new Vector3(0,0,0);
			
			// With k = 0.4, a 100 px horizontal drag adds 40 degrees of yaw.
			foreach(Touch touch in Input.touches) {
        		if ((touch.phase != TouchPhase.Began) && lastPoint.x != -1) {
            		float k = 0.4f;
					trackBallOrientation.x += ( touch.position.x - lastPoint.x) * k;
            		trackBallOrientation.y += (touch.position.y - lastPoint.y)* k;
				}

				lastPoint.x = touch.position.x;
            	lastPoint.y = touch.position.y;
			}
		}

		// The pitch is clamped in both the local value and the stored field, so dragging past the
		// limit does not build up hidden rotation.
		targetTrackBallQuat= Quaternion.identity;
		float y = trackBallOrientation.y;
		if(y > 10) {
			y = 10;
			trackBallOrientation.y = 10;
		}
		if(y < -10) {
			y = -10;
			trackBallOrientation.y = -10;
		}

		targetTrackBallQuat*= ( Quaternion.Euler(y,0,0) * Quaternion.Euler(0,-trackBallOrientation.x,0) );
		
		if(popUp == 0) {
			// After 100 idle frames the yaw grows by 0.5 degrees per frame and the markers are
			// hidden again.
			waitSpin++;
			if(waitSpin > 100) {
				trackBallOrientation.x = trackBallOrientation.x +0.5f;
				go = GameObject.Find("Point1");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point2");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point3");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point4");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point5");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point6");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point7");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point8");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point9");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
				go = GameObject.Find("Point10");
				go.transform.GetChild(0).GetChild(0).renderer.enabled = false;
			}
				
			TrackBallX.rotation = Quaternion.Lerp(TrackBallX.rotation, targetTrackBallQuat, 0.1f);
		} else {
			// The point is looked up by name each frame, and the hotspot follows it.
			go = GameObject.Find("Point"+selectedPoint);
			hotspot.position = go.transform.position;
	
			Vector3 vvert = Vector3.Normalize(hotspot.TransformDirection(hotspot.position));
			// The base angle is the angle between world up and the hotspot direction plus 60.
			// Points 2 to 5 get no extra offset.
			float cameraAngle = Vector3.Angle(Vector3.up, vvert)+60;
	
			if(selectedPoint == 1)
				cameraAngle = cameraAngle+90;
			else if(selectedPoint == 7)
				cameraAngle = cameraAngle+30;
			else if(selectedPoint == 9)
				cameraAngle = cameraAngle-35;
			else if(selectedPoint == 6)
				cameraAngle = cameraAngle-130;
			else if(selectedPoint == 8)
				cameraAngle = cameraAngle+20;
			else if(selectedPoint == 10)
				cameraAngle = cameraAngle+160;
			TrackBallX.rotation = Quaternion.Lerp(TrackBallX.rotation, Quaternion.Euler(0,cameraAngle,0), 0.1f);
		}
			
		// The shader vector receives scales 1 and 0.1, offset 0, and a y offset of 1 - 0.1 *
		// selectedPoint, e.g. 0.9 for point 1 and 0.3 for point 7.
		txtPreview.renderer.material.SetVector("_UVScaleTranslate",  new Vector4 (1, 0.1f, 0, 1-0.1f*selectedPoint));
	}
}
