/*
 * Drives the game-over screen from the static CarScript2 state. Start stores the rest positions
 * and scales, moves the parts to their entry points and collapses the buttons through Close. While
 * CarScript2.gameOver is 0, Update hides every part. Otherwise it shows them all, redraws the
 * score and high score digits, wobbles the whole screen and runs a timed entry: the two title
 * parts meet in front of the camera, then settle back while the plane, buttons and panels grow or
 * slide in one after another. CarScript2.pauseMenuSelection picks which button's texture is
 * shifted.
 */
using System;
using UnityEngine;

[Serializable]
public class GAMEOVERScript : MonoBehaviour {
	public Transform number0;
	public Transform number1;
	public Transform number2;
	public Transform number3;
	public Transform number4;
	public Transform numberDot;
	public Transform digitContainer;
	/// <summary>
	/// Start overwrites this with the container's local position, so an Inspector value is not
	/// kept; nowScoreDisplay places the container 0.1 left of it.
	/// </summary>
	public Vector3 originalContainerOffset;

	public Transform number0High;
	public Transform number1High;
	public Transform number2High;
	public Transform number3High;
	public Transform number4High;
	public Transform numberDotHigh;
	public Transform digitContainerHigh;
	public Vector3 originalContainerOffsetHigh;
	
	public Transform obscuration;
	public Transform score;
	public Transform highScore;
	public Vector3 scorePos;
	public Vector3 highScorePos;
	public Transform game;
	public Transform over;
	public Transform plane;
	public Transform share;
	public Transform restart;
	public Transform view208;
	public Transform quit;
	public Transform blackQuad;
	private Vector3 buttonsScale;
	private Vector3 quitScale;
	private Vector3 shareScale;
	private Vector3 view208Scale;
	private Vector3 gamePos;
	private Vector3 overPos;
	/// <summary>
	/// Grows by 0.01 each frame while the game is over. Passing 1.0, after about 100 such frames,
	/// ends the title phase and starts the panel and button phase. Only Start resets it, so it
	/// keeps its value if gameOver returns to 0.
	/// </summary>
	private float gameOverAnimStatus;
	private Vector3 originalPos;
	private float off = -0.04933f;
	/// <summary>
	/// Static, so it can be read without this object. Within this class, only Start sets it to 0,
	/// and Update sets it to 1 once the restart button is nearly full size.
	/// </summary>
	[NonSerialized]public static int showGameOverHighScore;
	
	private float anim;
	private float objAnim;
	
	public virtual void  Start (){
		showGameOverHighScore = 0;
		scorePos = score.localPosition;
		highScorePos = highScore.localPosition;
		// The score and high score panels begin 40 units right of their rest x; Update slides them
		// back in the late phase.
		Vector3 scoreStart = score.localPosition;
		scoreStart.x = score.localPosition.x + 40;
		score.localPosition = scoreStart;
		Vector3 highScoreStart = highScore.localPosition;
		highScoreStart.x = highScore.localPosition.x + 40;
		highScore.localPosition = highScoreStart;
		originalContainerOffset = digitContainer.localPosition;
		originalContainerOffsetHigh = digitContainerHigh.localPosition;
		
		gameOverAnimStatus = 0;
		gamePos = game.localPosition;
		overPos = over.localPosition;
		// The two title parts start 2 units in front of the camera and 0.2 below its centre, one 3
		// units to its left and one 3 units to its right.
		game.position = Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward * 2 +
		Camera.mainCamera.transform.up * -0.2f + 
		Camera.mainCamera.transform.right * -3;
		over.position = Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward * 2 + 
		Camera.mainCamera.transform.up * -0.2f + 
		Camera.mainCamera.transform.right * 3;
		originalPos = transform.localPosition;
		buttonsScale = restart.localScale;
		quitScale = quit.localScale;
		shareScale = share.localScale;
		view208Scale = view208.localScale;
		// Must follow the scale captures above, because Close sets the buttons to zero and those
		// captured values are the sizes Update grows them back to.
		Close();
		blackQuad.renderer.enabled = false;
	}
	
	public virtual void  nowScoreDisplay (){
		// Splits the whole part of the distance into five decimal digits, with slot 0 the highest;
		// 12345 gives 1, 2, 3, 4, 5. A value of 100000 or more gives slot 0 a value above 9, which
		// lands on a third texture row.
		int sc = (int)CarScript2.meters;
		int thousandDigit = sc / 10000;
		int centenaryDigit = (sc % 10000) / 1000;
		int tensDigit = (sc % 1000) / 100;
		int onesDigit = (sc % 100) / 10;
		int decimalDigit = (sc % 10);
		
		digitContainer.localPosition = originalContainerOffset + new Vector3(-0.1f,0,0);
		
		// The texture is a grid of ninths with six cells per row. Digit d takes column d % 6 and
		// row d / 6 from the top, so 7 gives offset (0.1111, 0.7778). Leading slots the value does
		// not reach get an all-zero scale and offset instead. The last slot is always written, so
		// 0 still sets digit 0 there.
		if (!(sc >= 10000)) number0.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0, 0, 0, 0)); else number0.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (thousandDigit % 6), 0.8889f - 0.1111f * (thousandDigit / 6)));
		if (!(sc >= 1000)) number1.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0, 0, 0, 0)); else number1.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (centenaryDigit % 6), 0.8889f - 0.1111f * (centenaryDigit / 6)));
		if (!(sc >= 100)) number2.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0, 0, 0, 0)); else number2.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (tensDigit % 6), 0.8889f - 0.1111f * (tensDigit / 6)));
		if (!(sc >= 10)) number3.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0, 0, 0, 0)); else number3.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (onesDigit % 6), 0.8889f - 0.1111f * (onesDigit / 6)));
		number4.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (decimalDigit % 6), 0.8889f - 0.1111f * (decimalDigit / 6)));
		
		// Column 4 of row 1 is cell 10, the one after digit 9. Update enables this renderer just
		// before calling this method, so this branch decides whether it stays on.
		if (sc > 999){
			numberDot.renderer.material.SetVector("_UVScaleTranslate",
			new Vector4(0.1111f, 0.1111f, 0.1111f * 4, 0.8889f - 0.1111f * +1));	
			numberDot.renderer.enabled=true;
		}else{
			numberDot.renderer.enabled=false;
		}
	}
	
	public virtual void  highScoreDisplay (){
		// Uses the same digit and dot layout as nowScoreDisplay, read from CarScript2.highScore;
		// here the container stays at its stored offset with no shift.
		int sc = (int)CarScript2.highScore;
		int thousandDigit = sc / 10000;
		int centenaryDigit = (sc % 10000) / 1000;
		int tensDigit = (sc % 1000) / 100;
		int onesDigit = (sc % 100) / 10;
		int decimalDigit = (sc % 10);
		
		digitContainerHigh.localPosition = originalContainerOffsetHigh;

		if (!(sc >= 10000)) number0High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0, 0, 0, 0)); else number0High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (thousandDigit % 6), 0.8889f - 0.1111f * (thousandDigit / 6)));
		if (!(sc >= 1000)) number1High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0, 0, 0, 0)); else number1High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (centenaryDigit % 6), 0.8889f - 0.1111f * (centenaryDigit / 6)));
		if (!(sc >= 100)) number2High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0, 0, 0, 0)); else number2High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (tensDigit % 6), 0.8889f - 0.1111f * (tensDigit / 6)));
		if (!(sc >= 10)) number3High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0, 0, 0, 0)); else number3High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (onesDigit % 6), 0.8889f - 0.1111f * (onesDigit / 6)));
		number4High.renderer.material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (decimalDigit % 6), 0.8889f - 0.1111f * (decimalDigit / 6)));
		
		if (sc > 999){
			numberDotHigh.renderer.material.SetVector("_UVScaleTranslate",
			new Vector4(0.1111f, 0.1111f, 0.1111f * 4, 0.8889f - 0.1111f * +1));	
			numberDotHigh.renderer.enabled=true;
		}else{
			numberDotHigh.renderer.enabled=false;
		}
	}
	
	public virtual void  Update (){
		// Lerp factor for every eased move below: each frame covers 30% of the remaining gap.
		float iveSeenBetter=0.3f;
		objAnim=objAnim+0.01f;
		// Zero means play is on. Every part of the screen is hidden, and of the timers only
		// objAnim advances.
		if (CarScript2.gameOver == 0){
			obscuration.renderer.enabled=false;
			plane.renderer.enabled=false;
			share.renderer.enabled=false;
			restart.renderer.enabled=false;
			view208.renderer.enabled=false;
			quit.renderer.enabled=false;
			game.renderer.enabled=false;
			over.renderer.enabled=false;
			score.renderer.enabled=false;
			highScore.renderer.enabled=false;

			number0.renderer.enabled=false;
			number1.renderer.enabled=false;
			number2.renderer.enabled=false;
			number3.renderer.enabled=false;
			number4.renderer.enabled=false;
			numberDot.renderer.enabled=false;
			number0High.renderer.enabled=false;
			number1High.renderer.enabled=false;
			number2High.renderer.enabled=false;
			number3High.renderer.enabled=false;
			number4High.renderer.enabled=false;
			numberDotHigh.renderer.enabled=false;
		}else{
			obscuration.renderer.enabled=true;

			number0.renderer.enabled=true;
			number1.renderer.enabled=true;
			number2.renderer.enabled=true;
			number3.renderer.enabled=true;
			number4.renderer.enabled=true;
			numberDot.renderer.enabled=true;
			number0High.renderer.enabled=true;
			number1High.renderer.enabled=true;
			number2High.renderer.enabled=true;
			number3High.renderer.enabled=true;
			number4High.renderer.enabled=true;
			numberDotHigh.renderer.enabled=true;
			// Called after the enables above so the dot can be switched off again for values of
			// 999 or less.
			nowScoreDisplay();
			highScoreDisplay();
			
			gameOverAnimStatus=gameOverAnimStatus+0.01f;
			plane.renderer.enabled=true;
			share.renderer.enabled=true;
			restart.renderer.enabled=true;
			view208.renderer.enabled=true;
			quit.renderer.enabled=true;
			game.renderer.enabled=true;
			over.renderer.enabled=true;
			score.renderer.enabled=true;
			highScore.renderer.enabled=true;
			
			// Resetting to the rest position first keeps the sine offsets from adding up frame
			// after frame. Each axis then moves up to 0.2 at its own rate.
			transform.localPosition = originalPos; 
			Vector3 wobble = transform.localPosition;
			wobble.x = wobble.x + (Mathf.Sin(objAnim) * 0.2f);
			wobble.y = wobble.y + (Mathf.Sin(objAnim*0.333f) * 0.2f);
			wobble.z = wobble.z + (Mathf.Sin(objAnim*0.1234f) * 0.2f);
			transform.localPosition = wobble;
			
			if (gameOverAnimStatus > 1.0f){ 
				// The plane's z scale grows from 0 by about 10% of the gap per frame. Each step
				// below waits on one before it. Quit grows once the plane's z passes 0.9. View208
				// and the high score panel move once quit's x is within 0.1 of full, share follows
				// view208, and restart follows share. The score panel moves once the high score
				// panel is less than 8 right of its rest x. A rest x scale below 0.1 makes its
				// check true even at zero scale.
				plane.localScale = Vector3.Lerp(plane.localScale, new Vector3(1,1,1), iveSeenBetter*0.333f);
				if (highScore.localPosition.x < highScorePos.x + 8) score.localPosition = Vector3.Lerp(score.localPosition, scorePos, iveSeenBetter);
				if (quit.localScale.x > quitScale.x - 0.1f) highScore.localPosition = Vector3.Lerp(highScore.localPosition, highScorePos, iveSeenBetter);
				if (plane.localScale.z > 0.9f) quit.localScale = Vector3.Lerp(quit.localScale, quitScale, iveSeenBetter);
				if (quit.localScale.x > quitScale.x - 0.1f) view208.localScale = Vector3.Lerp(view208.localScale, view208Scale, iveSeenBetter);
				if (view208.localScale.x > view208Scale.x - 0.1f) share.localScale = Vector3.Lerp(share.localScale, shareScale, iveSeenBetter);
				if (share.localScale.x > shareScale.x - 0.1f) restart.localScale = Vector3.Lerp(restart.localScale, buttonsScale, iveSeenBetter);
				if (restart.localScale.x > buttonsScale.x - 0.1f) showGameOverHighScore = 1;
				// The title parts ease back from the shared centre to their stored local rest
				// positions.
				game.localPosition = Vector3.Lerp(game.localPosition, gamePos, iveSeenBetter);
				over.localPosition = Vector3.Lerp(over.localPosition, overPos, iveSeenBetter);
			}else{
				// Before the timer passes 1, both title parts ease toward one point 2 units ahead
				// of the camera and 0.2 below its centre, following the camera as it moves.
				game.position = Vector3.Lerp(game.position, Camera.mainCamera.transform.position +
				Camera.mainCamera.transform.forward * 2 + 
				Camera.mainCamera.transform.up * -0.2f, iveSeenBetter);
				over.position = Vector3.Lerp(over.position, Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward * 2 + 
				Camera.mainCamera.transform.up * -0.2f,iveSeenBetter);
			}
			// Both buttons are reset every frame, so only the current selection keeps the shifted
			// texture.
			restart.renderer.material.SetVector("_UVScaleTranslate", new Vector4(1, 1, 0, 0));
			quit.renderer.material.SetVector("_UVScaleTranslate", new Vector4(1, 1, 0, 0));
			// A selection of 1 shifts restart and 2 shifts quit, each down one ninth of the
			// texture; any other value shifts neither.
			if (CarScript2.pauseMenuSelection == 1){
				restart.renderer.material.SetVector("_UVScaleTranslate", new Vector4(1, 1, 0, -0.11111111f));
			}else  if (CarScript2.pauseMenuSelection == 2){
				quit.renderer.material.SetVector("_UVScaleTranslate", new Vector4(1, 1, 0, -0.11111111f));
			}
			anim += 0.01f;
		}
	}
	
	public virtual void  Open (){
		
	}
	
	public virtual void  Close (){
		// A zero z scale flattens the plane; Update grows it back to 1 and the quit button waits
		// for z above 0.9.
		plane.localScale = new Vector3(1,1,0);
		// Zero scale hides the buttons. Update grows them back to the sizes captured in Start, in
		// the chain that begins with the plane.
		restart.localScale = new Vector3(0,0,0);
		share.localScale = new Vector3(0,0,0);
		quit.localScale = new Vector3(0,0,0);
		view208.localScale = new Vector3(0,0,0);
	}
}
