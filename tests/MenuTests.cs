/*
 * Drives the menu levels through Play. Each test starts a level by index and types wait and click
 * commands. It then checks the command log (sounds played, pages opened, levels loaded), the GUI
 * draw list, object transforms and saved preferences. Index 0 is the splash, 1 the main menu and 4
 * the music menu; 2, 3 and 5 are the levels their buttons lead to. Fades are timed by asserting
 * that the old level is still loaded shortly before the switch and the new one just after.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashLogsTheMovieThenFadesOutAfterOneSecondAndLoadsTheMainMenu()
	{
		Play.Start(0);
		// The fade check straddles its start: there is no fade texture after 59 frames and one is
		// drawn after 89. Level 0 is still loaded at 89 frames and level 1 by 189.
		Play.Type("wait 59");
		Assert.Contains("movie tordavik_leone.mp4", Play.Log);
		Assert.DoesNotContain(GUI.draws, draw => draw.StartsWith("texture fadeOutTexture"));
		Play.Type("wait 30");
		Assert.Contains(GUI.draws, draw => draw.StartsWith("texture fadeOutTexture"));
		Assert.Equal(0, Application.loadedLevel);
		Play.Type("wait 100");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MainMenuPlaysHipHopWhenNoneIsSavedSlidesItsPartsInAndFlickersTheNeon()
	{
		Play.Start(1);
		Play.Type("wait 1");
		Assert.Contains("play hipHop", Play.Log);
		// Each part starts displaced (text right, logo up, menu left) and must have slid to zero
		// after 121 frames; the menu gets a looser 0.2 tolerance.
		Assert.True(Play.Find("testo").position.x > 30f);
		Assert.True(Play.Find("logo").position.y > 8f);
		Assert.True(Play.Find("menu").position.x < -15f);
		// Shading is sampled once per frame, so the flicker is proved by an exact 0 and a value
		// above 0.5 among the 120 samples.
		float[] shading = new float[120];
		for (int i = 0; i < shading.Length; i++)
		{
			Play.Type("wait 1");
			shading[i] = Play.Find("neon").renderer.material.GetFloat("_Shading");
		}
		Assert.True(Mathf.Abs(Play.Find("testo").position.x) < 0.01f);
		Assert.True(Mathf.Abs(Play.Find("logo").position.y) < 0.01f);
		Assert.True(Mathf.Abs(Play.Find("menu").position.x) < 0.2f);
		Assert.Contains(0f, shading);
		Assert.Contains(shading, value => value > 0.5f);
	}

	[Fact]
	public void MainMenuPlayPlaysItsSoundsShowsATipAndLoadsTheMusicMenuOnceFaded()
	{
		Play.Start(1);
		// The 150-frame wait lets the slide-in finish so the click lands on the button.
		Play.Type("wait 150", "click PLAY");
		Assert.Contains("play confirmSound", Play.Log);
		Assert.Contains("play playSound", Play.Log);
		// The tip is drawn while level 1 is still loaded, and level 4 loads between 100 and 130
		// frames after the click.
		Play.Type("wait 100");
		Assert.Contains(GUI.draws, draw => draw.StartsWith("texture tips"));
		Assert.Equal(1, Application.loadedLevel);
		Play.Type("wait 30");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Theory]
	[InlineData("VIEW_208", 3)]
	[InlineData("CREDITS", 5)]
	public void MainMenuButtonsFadeToTheirLevels(string button, int level)
	{
		Play.Start(1);
		Play.Type("wait 150", "click " + button, "wait 100");
		Assert.Equal(1, Application.loadedLevel);
		Play.Type("wait 30");
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void MainMenuShareLogsTheBrandPageAndAClickOnNothingDoesNothing()
	{
		Play.Start(1);
		Play.Type("wait 150", "click SHARE");
		Assert.Contains("open http://www.facebook.com/brandpage", Play.Log);
		// Clearing the log isolates the click on an empty point, which must log no hit, no sound
		// and no level change.
		Play.ClearLog();
		Play.Type("click 5 5", "wait 200");
		Assert.Equal(1, Application.loadedLevel);
		Assert.DoesNotContain("HIT!", Play.Log);
		Assert.DoesNotContain("play", Play.Log);
	}

	[Fact]
	public void TipZeroDrawsTheFirstTip()
	{
		Play.Start(1);
		Play.Type("wait 150", "click PLAY");
		// currentTip is overwritten after the click but before the tip is drawn; the trailing
		// space in the match keeps it to tip 0 alone.
		CameraFadingTipsScript.currentTip = 0;
		Play.Type("wait 10");
		Assert.Contains(GUI.draws, draw => draw.StartsWith("texture tips0 "));
	}

	[Fact]
	public void MusicMenuPicksATrackSavesItAndTheMainMenuPlaysIt()
	{
		Play.Start(4);
		Play.Type("wait 1");
		Assert.Contains("play hipHop", Play.Log);
		Assert.True(Play.Find("playHipHop").renderer.enabled);
		Play.Type("click 512 384");
		Assert.Contains("play rock", Play.Log);
		Assert.True(Play.Find("playRock").renderer.enabled);
		Assert.False(Play.Find("playHipHop").renderer.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedMusic"));
		// Only the selected track's equaliser animates. Across 20 frames its offset takes exactly
		// the four steps 0, 0.25, 0.5 and 0.75, while the hip hop one stays at 0.
		float[] frames = new float[20];
		for (int i = 0; i < frames.Length; i++)
		{
			Play.Type("wait 1");
			frames[i] = Play.Shader("eqRock", "_UVScaleTranslate").z;
			Assert.Equal(0f, Play.Shader("eqHipHop", "_UVScaleTranslate").z);
		}
		Assert.Equal(new float[] { 0f, 0.25f, 0.5f, 0.75f }, frames.Distinct().OrderBy(z => z));
		// The cell at 170 640 returns to the main menu, which must then start the saved rock track
		// as its last logged command; carriage returns are stripped before comparing.
		Play.Type("wait 120", "click 170 640", "wait 125");
		Assert.Equal(1, Application.loadedLevel);
		Play.Type("wait 1");
		Assert.EndsWith("play rock\n", Play.Log.Replace("\r", ""));
	}

	[Theory]
	[InlineData(170, 384, "hipHop", 0)]
	[InlineData(850, 384, "house", 2)]
	[InlineData(170, 128, "funk", 3)]
	[InlineData(512, 128, "dubstep", 4)]
	public void MusicMenuCellsPickTheirTracks(int x, int y, string track, int music)
	{
		Play.Start(4);
		// Rock (1) is saved first, so every case picks a different track; cells sit at x 170, 512
		// or 850 and y 384 or 128.
		PlayerPrefs.SetInt("SelectedMusic", 1);
		Play.Type("wait 1");
		Play.ClearLog();
		Play.Type("click " + x + " " + y);
		Assert.Equal("play " + track, Play.Log.Trim());
		Assert.Equal(music, PlayerPrefs.GetInt("SelectedMusic"));
		// The lit marker is named play plus the capitalised track, e.g. playHouse.
		Assert.True(Play.Find("play" + char.ToUpper(track[0]) + track.Substring(1)).renderer.enabled);
	}

	[Fact]
	public void MusicMenuBottomRightShowsATipAndStartsTheRaceOnlyAfterTheTipsHold()
	{
		Play.Start(4);
		// The bottom-right cell starts the race: after 260 frames a tip shows with level 4 still
		// loaded, and level 2 loads by frame 290.
		Play.Type("wait 130", "click 850 128", "wait 130");
		Assert.Contains(GUI.draws, draw => draw.StartsWith("texture tips"));
		Play.Type("wait 100");
		Assert.Equal(4, Application.loadedLevel);
		Play.Type("wait 30");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void CreditsLoopTheAmbientMusicAndAClickGoesBackToTheMainMenu()
	{
		Play.Start(5);
		Play.Type("wait 300");
		AudioSource music = (AudioSource)GameObject.Find("Music").GetComponent(typeof(AudioSource));
		Assert.True(music.isPlaying);
		// The ambient track must be the second logged command and still playing after 300 frames.
		Assert.Equal("play ambient", Play.Log.Split('\n')[1].Trim());
		Play.Type("click 500 400");
		Assert.Contains("play backSound", Play.Log);
		Play.Type("wait 125");
		Assert.Equal(1, Application.loadedLevel);
	}
}
