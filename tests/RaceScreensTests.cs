/*
 * Covers the screens around the drive: low energy and game over, the high score in PlayerPrefs,
 * the pause menu and its confirmation step, the game-over screen, the HUD, the tutorial and
 * posting after sign-in. Digits are checked through each digit material's _UVScaleTranslate
 * vector. Glyph builds the expected sheet cell, Shown reads it and AssertNear compares all four
 * parts within 0.001. Game over is forced by setting energy to -0.1, and 125-frame waits after a
 * confirmed choice let the fade load the next level.
 */
using UnityEngine;
using Xunit;

public class RaceScreensTests
{
	/// <summary>
	/// The cell of the digit sheet that shows digit.
	/// </summary>
	private static Vector4 Glyph(int digit)
	{
		// Cells are a ninth of the sheet each way, six digits to a row. The column is digit % 6
		// and the row steps down from 0.8889 by digit / 6, so 7 maps to an offset of (0.1111,
		// 0.7778).
		return new Vector4(0.1111f, 0.1111f, 0.1111f * (digit % 6), 0.8889f - 0.1111f * (digit / 6));
	}

	private static Vector4 Shown(Transform digit)
	{
		return digit.renderer.material.GetVector("_UVScaleTranslate");
	}

	private static void AssertNear(Vector4 expected, Vector4 actual)
	{
		Assert.Equal(new[] { expected.x, expected.y, expected.z, expected.w }, new[] { actual.x, actual.y, actual.z, actual.w }, (a, b) => Mathf.Abs(a - b) < 0.001f);
	}

	[Fact]
	public void EnergyDrainsAfterTheCountdownAlertsBelowAFifthAndAtMinusATenthTheGameIsOverWithTheBeatenRecordSaved()
	{
		Play.Start(2);
		PlayerPrefs.SetFloat("HighScore", 150f);
		Play.Type("wait 1");
		// Energy 0.15 is below a fifth, so the low-energy alarm plays and alertOpacity climbs past
		// 0.5 while the countdown ends.
		CarScript2.progress = 0.15f;
		Play.Type("wait 75");
		Assert.Contains("play lowEnergySound", Play.Log);
		Assert.Contains("play goSound", Play.Log);
		Assert.True(CarScript2.alertOpacity > 0.5f);
		Play.Type("wait 110");
		// At 186 frames energy has not drained yet, but the distance has passed the 150 record and
		// lit the stars; by 206 frames it drains.
		Assert.Equal(0.15f, CarScript2.progress);
		Assert.Contains("play newRecordSound", Play.Log);
		Assert.True(Play.Find("stars").renderer.enabled);
		Play.Type("wait 20");
		Assert.True(CarScript2.progress < 0.15f);
		// Energy at -0.1 ends the game on the next frame, stops the one-shot audio and saves
		// meters as the record, since they beat 150.
		CarScript2.progress = -0.1f;
		Play.Type("wait 1");
		Assert.Equal(1, CarScript2.gameOver);
		Assert.Contains("play gameOverSound", Play.Log);
		Assert.Contains("play gameOverSound2", Play.Log);
		Assert.Contains("play brakeSound", Play.Log);
		Assert.False(((AudioSource)GameObject.Find("One shot audio").GetComponent(typeof(AudioSource))).isPlaying);
		Assert.Equal(CarScript2.meters, PlayerPrefs.GetFloat("HighScore"));
		Assert.True(CarScript2.meters > 150f);
		Play.Type("wait 60");
		// Sixty frames later meters still equal the saved record, so the distance stops counting
		// after game over.
		Assert.Equal(PlayerPrefs.GetFloat("HighScore"), CarScript2.meters);
	}

	[Fact]
	public void AGameOverShortOfTheRecordLeavesItAsItWas()
	{
		Play.Start(2);
		// A 5000 record is not reached in 11 frames, so it stays and no record sound plays.
		PlayerPrefs.SetFloat("HighScore", 5000f);
		Play.Type("wait 10");
		CarScript2.progress = -0.1f;
		Play.Type("wait 1");
		Assert.Equal(1, CarScript2.gameOver);
		Assert.Equal(5000f, PlayerPrefs.GetFloat("HighScore"));
		Assert.DoesNotContain("play newRecordSound", Play.Log);
	}

	[Fact]
	public void ATapAfterTheCountdownPausesTheWorldAndTheMenuResumesOrRestartsOnConfirmation()
	{
		Play.Start(2);
		// A tap at 100 frames falls inside the countdown and does not pause; the one at 220 does.
		Play.Type("wait 100", "click 500 400");
		Assert.Equal(0, CarScript2.paused);
		Play.Type("wait 120", "click 500 400");
		Assert.Equal(1, CarScript2.paused);
		Assert.Contains("play menuConfirm", Play.Log);
		Transform car = Play.Find("Car");
		Vector3 at = car.position;
		float sign = Play.Find("sign").localPosition.y;
		Play.Type("wait 30");
		// While paused, the car and sign stay put for 30 frames and the resume button grows to
		// 1.2.
		Assert.Equal(0f, Vector3.Distance(at, car.position));
		Assert.Equal(sign, Play.Find("sign").localPosition.y);
		Assert.Equal(1.2f, Play.Find("resume").localScale.x, 2);
		Play.ClearLog();
		Play.Type("click resume", "wait 1");
		Assert.Equal(0, CarScript2.paused);
		Assert.Contains("play menuBack", Play.Log);
		Assert.Equal(0f, Play.Find("resume").localScale.x);
		Assert.True(Vector3.Distance(at, car.position) > 1f);

		// Restart asks for confirmation: selection 1 shows the si button. Either no or a tap
		// elsewhere, such as 900 100, resets it to 0, while si reloads level 2 and clears the
		// pause.
		Play.Type("click 500 400", "wait 20", "click reestart", "wait 5");
		Assert.Equal(1, CarScript2.pauseMenuSelection);
		Assert.True(Play.Find("si").renderer.enabled);
		Play.Type("click no");
		Assert.Equal(0, CarScript2.pauseMenuSelection);
		Play.Type("click reestart", "wait 5", "click 900 100");
		Assert.Equal(0, CarScript2.pauseMenuSelection);
		Play.ClearLog();
		Play.Type("click reestart", "wait 5", "click si", "wait 125");
		Assert.Contains("load level 2", Play.Log);
		Assert.Equal(0, CarScript2.paused);
	}

	[Fact]
	public void QuitConfirmedFromThePauseMenuGoesToTheMainMenu()
	{
		Play.Start(2);
		Play.Type("wait 220", "click 500 400", "wait 20", "click quit", "wait 5");
		// Quit uses selection 2, and a confirmed quit loads level 1.
		Assert.Equal(2, CarScript2.pauseMenuSelection);
		Play.Type("click si", "wait 125");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void WhilePausedTheBottomLeftCornerCyclesTheTrackAndEightTopRightTapsTurnTheCheatOn()
	{
		// Music index 3 is set before the start. The bottom-left corner advances it to 4 (logged
		// as gameMusic4, labelled DUBSTEP) and then wraps it to 0 (HIP HOP).
		MusicMenuScript.music = 3;
		Play.Start(2);
		Play.Type("wait 220", "click 500 400", "click 10 10");
		Assert.Contains("play gameMusic4", Play.Log);
		Play.Type("wait 1");
		Assert.Contains("label DUBSTEP ( Tap to change )", GUI.draws[GUI.draws.Count - 1]);
		Play.Type("click 10 10", "wait 1");
		Assert.Equal(0, MusicMenuScript.music);
		Assert.Contains("label HIP HOP ( Tap to change )", GUI.draws[GUI.draws.Count - 1]);

		// After seven taps, the eighth logs only menuConfirm and leaves the game paused.
		for (int tap = 0; tap < 7; tap++)
			Play.Type("click 1010 760");
		Play.ClearLog();
		Play.Type("click 1010 760");
		Assert.Equal("play menuConfirm", Play.Log.Trim());
		Assert.Equal(1, CarScript2.paused);
		Play.Type("click resume", "wait 1");
		CarScript2.turbo = 1f;
		Play.Type("wait 1");
		// With the cheat on, turbo 1 loses exactly 0.003125 in a frame, and an energy taken at 0
		// fills almost fully.
		Assert.Equal(1f - 0.003125f, CarScript2.turbo, 5);
		CarScript2.progress = 0f;
		Play.Drop("energyObject");
		Play.Type("wait 1");
		Assert.True(CarScript2.progress > 0.99f);
	}

	[Fact]
	public void TheGameOverScreenRevealsScoreAndRecordInStagesAndItsButtonsLeadOn()
	{
		Play.Start(2);
		PlayerPrefs.SetFloat("HighScore", 12345f);
		GAMEOVERScript screen = (GAMEOVERScript)GameObject.Find("gameOver").GetComponent(typeof(GAMEOVERScript));
		// Game over comes at frame 251. At 50 frames later the obscuration shows and quit is
		// hidden; by 125 quit shows and restart is hidden; by 225 restart is at 0.9.
		Play.Type("wait 250");
		CarScript2.progress = -0.1f;
		Play.Type("wait 50");
		Assert.True(screen.obscuration.renderer.enabled);
		Assert.Equal(0f, screen.quit.localScale.x);
		Play.Type("wait 75");
		Assert.True(screen.quit.localScale.x > 0f);
		Assert.Equal(0f, screen.restart.localScale.x);
		Play.Type("wait 100");
		Assert.Equal(0.9f, screen.restart.localScale.x, 2);
		int score = (int)CarScript2.meters;
		Assert.InRange(score, 100, 999);
		// A three-digit score leaves number1 all zero and puts hundreds, tens and units in number2
		// to number4, e.g. 347 shows 3, 4 and 7. The 12345 record starts with 1, ends with 5 and
		// shows its dot.
		AssertNear(new Vector4(0f, 0f, 0f, 0f), Shown(screen.number1));
		AssertNear(Glyph(score / 100), Shown(screen.number2));
		AssertNear(Glyph(score / 10 % 10), Shown(screen.number3));
		AssertNear(Glyph(score % 10), Shown(screen.number4));
		Assert.False(screen.numberDot.renderer.enabled);
		AssertNear(Glyph(1), Shown(screen.number0High));
		AssertNear(Glyph(5), Shown(screen.number4High));
		Assert.True(screen.numberDotHigh.renderer.enabled);

		// Sharing logs an open command ending in the score, and restart reloads level 2 after the
		// fade.
		Play.Type("click share_score");
		Assert.Contains("open http://share.example/game/sharefb.php?score=" + score, Play.Log);
		Play.ClearLog();
		Play.Type("click restart_gameover", "wait 125");
		Assert.Contains("load level 2", Play.Log);
	}

	[Theory]
	[InlineData("quit_gameover", 1)]
	[InlineData("view_208", 3)]
	public void GameOverButtonsFadeToTheirLevels(string button, int level)
	{
		Play.Start(2);
		Play.Type("wait 10");
		CarScript2.progress = -0.1f;
		// After 200 frames of game over, each button loads its level within 125 more frames.
		Play.Type("wait 200", "click " + button, "wait 125");
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void TheHudShowsDistanceEnergyAndPercentGrowsWithTurboWobblesItsPauseLabelAndHidesDigitsAtGameOver()
	{
		Play.Start(2);
		HUDScript hud = (HUDScript)GameObject.Find("HUD").GetComponent(typeof(HUDScript));
		Play.Type("wait 1");
		// At 1234 meters number0 is blank, number1 shows 1, number4 the units, and the dot and
		// number6 are shown. At 56, number2 is blank, number3 shows 5 and the dot hides.
		CarScript2.meters = 1234f;
		CarScript2.progress = 0.9f;
		Play.Type("wait 1");
		int shown = (int)CarScript2.meters;
		AssertNear(new Vector4(0f, 0f, 0f, 0f), Shown(hud.number0));
		AssertNear(Glyph(1), Shown(hud.number1));
		AssertNear(Glyph(shown % 10), Shown(hud.number4));
		Assert.True(hud.numberDot.renderer.enabled);
		Assert.True(hud.number6.renderer.enabled);
		CarScript2.meters = 56f;
		Play.Type("wait 1");
		AssertNear(new Vector4(0f, 0f, 0f, 0f), Shown(hud.number2));
		AssertNear(Glyph(5), Shown(hud.number3));
		Assert.False(hud.numberDot.renderer.enabled);
		Play.Type("wait 60");
		// After 60 frames the bar has eased to the 0.9 energy, and its colour blends yellow to
		// blue by (0.9 − 0.666) × 3 = 0.702. The percent shows 9 and 0, with the hundreds digit
		// hidden.
		Assert.Equal(0.9f, hud.energyBar.localScale.y, 2);
		Vector4 yellow = new Vector4(1f, 0.9019f, 0f, 1f);
		Vector4 blue = new Vector4(0.2117f, 0.6431f, 1f, 1f);
		AssertNear(Vector4.Lerp(yellow, blue, (hud.energyBar.localScale.y - 0.666f) * 3f), hud.energyBar.renderer.material.GetVector("_Color"));
		Assert.False(hud.number0p.renderer.enabled);
		AssertNear(Glyph(9), Shown(hud.number1p));
		AssertNear(Glyph(0), Shown(hud.number2p));
		// At 0.2 energy the bar turns red and the tens digit shows 2.
		CarScript2.progress = 0.2f;
		Play.Type("wait 60");
		AssertNear(new Vector4(1f, 0f, 0f, 1f), hud.energyBar.renderer.material.GetVector("_Color"));
		AssertNear(Glyph(2), Shown(hud.number1p));
		CarScript2.turbo = 2f;
		Play.Type("wait 1");
		// The HUD scales by 1 + turbo / 4, so turbo 2 gives 1.5.
		Assert.Equal(1f + CarScript2.turbo * 0.25f, hud.transform.localScale.x, 3);

		// The pause label shows and moves over 30 frames, resume hides it, and a game over hides
		// the distance digits and dot.
		Play.Type("wait 100", "click 500 400", "wait 1");
		Assert.True(hud.pauseObj.GetChild(0).renderer.enabled);
		Vector3 label = hud.pauseObj.localPosition;
		Play.Type("wait 30");
		Assert.True(Vector3.Distance(label, hud.pauseObj.localPosition) > 0.01f);
		Play.Type("click resume", "wait 1");
		Assert.False(hud.pauseObj.GetChild(0).renderer.enabled);
		CarScript2.meters = 1234f;
		CarScript2.progress = -0.1f;
		Play.Type("wait 2");
		Assert.False(hud.number4.renderer.enabled);
		Assert.False(hud.number6.renderer.enabled);
		Assert.False(hud.numberDot.renderer.enabled);
	}

	[Fact]
	public void TheTutorialCountsEnergiesOnTheHudAndAtTwentySaysWellDoneAndStartsTheRaceAgain()
	{
		// tutorial is static and outlives the test, so finally resets it to 0.
		CarScript2.tutorial = 1;
		try
		{
			Play.Start(2);
			HUDScript hud = (HUDScript)GameObject.Find("HUD").GetComponent(typeof(HUDScript));
			Play.Type("wait 1");
			Assert.Contains("label Tutorial: Take 10 energies consecutively!", GUI.draws[GUI.draws.Count - 1]);
			// Waits up to 400 frames for the first energy. The HUD then counts 1 in number4 with
			// number5 hidden, and meters stay at 0 during the tutorial.
			for (int frame = 0; CarScript2.tutorialProgress == 0 && frame < 400; frame++)
				Play.Type("wait 1");
			Play.Type("wait 1");
			Assert.Equal(1, CarScript2.tutorialProgress);
			AssertNear(Glyph(1), Shown(hud.number4));
			Assert.False(hud.number5.renderer.enabled);
			Assert.Equal(0f, CarScript2.meters);
			// Jumping to 19 means the next energy reaches 20, which shows WELL DONE, clears the
			// tutorial flag and reloads level 2.
			CarScript2.tutorialProgress = 19;
			for (int frame = 0; CarScript2.tutorialProgress == 19 && frame < 400; frame++)
				Play.Type("wait 1");
			Play.Type("wait 1");
			Assert.Contains("label WELL DONE!", GUI.draws[GUI.draws.Count - 1]);
			Assert.Equal(0, CarScript2.tutorial);
			Play.ClearLog();
			Play.Type("wait 125");
			Assert.Contains("load level 2", Play.Log);
		}
		finally
		{
			CarScript2.tutorial = 0;
		}
	}

	[Fact]
	public void SigningInPostsTheRunsMetersAndAnUnloadedScenesHandlersAreGone()
	{
		Play.Start(2);
		Play.Type("wait 100");
		// Invoking the sign-in handler directly posts a message carrying meters formatted with the
		// invariant culture.
		FacebookEventManager.onLoginSuccess();
		Assert.Contains("post Tordavik208 | http://share.example/game/sharing.png | ", Play.Log);
		Assert.Contains("Il tuo punteggio é " + CarScript2.meters.ToString(System.Globalization.CultureInfo.InvariantCulture) + " metri", Play.Log);
		// After level 1 loads, exactly one post line appears, from the menu's handler, so the
		// race's handler is gone. After level 5 loads, the delegate is null.
		Application.LoadLevel(1);
		Play.Type("wait 2");
		Play.ClearLog();
		FacebookEventManager.onLoginSuccess();
		Assert.Single(Play.Log.Split('\n'), line => line.StartsWith("post "));
		Assert.Contains("Sto giocando", Play.Log);
		Application.LoadLevel(5);
		Play.Type("wait 1");
		Assert.Null(FacebookEventManager.onLoginSuccess);
	}
}
