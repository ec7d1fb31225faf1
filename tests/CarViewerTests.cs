/*
 * Each test starts play with Play.Start(3) and feeds frame waits, clicks and touches through
 * Play.Type. It then checks the log, transforms found in the scene, a shader vector and the draws
 * the GUI stub keeps in GUI.draws. The two helpers read a Rect's top back out of those draws and
 * measure how far a rotation has turned.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class CarViewerTests
{
	/// <summary>
	/// The top of the last frame's draw of that texture.
	/// </summary>
	private static float DrawnTop(string texture)
	{
		string draw = GUI.draws.Find(d => d.StartsWith("texture " + texture + " "));
		return float.Parse(draw.Split('(', ',')[2], CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Only the directions of the two forward axes are compared, so a roll about that axis counts
	/// as no turn.
	/// </summary>
	private static float Turn(Quaternion a, Quaternion b)
	{
		return Vector3.Angle(a * Vector3.forward, b * Vector3.forward);
	}

	[Fact]
	public void APointSelectedAfterThirtyFramesFacesTheViewerAndThePreviewOpensItsScrollingDetail()
	{
		Play.Start(3);
		Play.Type("wait 10", "click Point3");
		Assert.Contains("play ambient", Play.Log);
		Assert.DoesNotContain("play openSound", Play.Log);
		Play.Type("wait 30", "click Point3");
		Assert.Contains("play openSound", Play.Log);
		Transform point = Play.Find("Point3");
		Assert.Equal(35.88586f / 2f, point.localScale.x, 4);
		Assert.Equal(0.7f, Play.Shader("preview", "_UVScaleTranslate").w, 4);
		Play.Type("wait 100");
		Transform trackBall = Play.Find("TrackBallX");
		Quaternion turned = trackBall.rotation;
		Play.Type("wait 1");
		// A turn under 0.01 degrees over one frame shows the model has come to rest.
		Assert.True(Turn(turned, trackBall.rotation) < 0.01f);
		Assert.Equal(point.position, Play.Find("Hotspot").position);
		Vector3 camera = Camera.main.transform.position;
		Transform marker = Play.Find("Marker3");
		Assert.True(Vector3.Angle(marker.up, camera - marker.position) < 0.5f);
		Assert.InRange(Vector3.Angle(Play.Find("Hotspot").up, camera - point.position), 26f, 28f);

		Play.Type("click preview", "wait 40");
		Assert.Contains("play confirmSound", Play.Log);
		float top = DrawnTop("txt03");
		Play.Type("touch 500 100 began", "touch 500 400 moved");
		// Dragging 300 pixels down moves the drawn top by 300. The further 1000 pixels then move
		// it only 550 more, to 850 in all.
		Assert.Equal(top - 300f, DrawnTop("txt03"), 1);
		Play.Type("touch 500 1400 moved");
		Assert.Equal(top - 850f, DrawnTop("txt03"), 1);
		Play.Type("click 870 650");
		Assert.Contains("open http://www.carmaker.example/model/", Play.Log);
		Play.Type("click 150 650", "wait 1");
		Assert.Contains("play backSound", Play.Log);
		Assert.DoesNotContain(GUI.draws, draw => draw.StartsWith("texture txt03 "));
		Play.Type("wait 5", "click 150 650", "wait 125");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TheViewerOpensFacingThreeHundredTwentyDegreesOnPointSevenWhoseDetailThePreviewShows()
	{
		Play.Start(3);
		Play.Type("wait 1");
		Assert.Equal(0f, Turn(Quaternion.Euler(0f, 320f, 0f), Play.Find("Car").rotation), 2);
		Assert.Equal(0.3f, Play.Shader("preview", "_UVScaleTranslate").w, 4);
		Play.Type("wait 40", "click preview", "wait 1");
		Assert.Contains(GUI.draws, draw => draw.StartsWith("texture txt07 "));
	}

	[Fact]
	public void TheModelSpinsAfterAHundredIdleFramesAndADragTurnsItWithTheTiltHeldWithinTenDegrees()
	{
		Play.Start(3);
		Play.Type("wait 40", "click 5 400");
		Renderer marker = Play.Find("Marker1").renderer;
		Transform trackBall = Play.Find("TrackBallX");
		Assert.True(marker.enabled);
		Play.Type("wait 95");
		Quaternion still = trackBall.rotation;
		Play.Type("wait 1");
		Assert.True(Turn(still, trackBall.rotation) < 0.01f);
		Assert.True(marker.enabled);
		Play.Type("wait 30");
		Quaternion spinning = trackBall.rotation;
		Play.Type("wait 1");
		Assert.InRange(Turn(spinning, trackBall.rotation), 0.4f, 0.6f);
		Assert.False(marker.enabled);

		Play.Type("touch 500 300 began", "touch 600 400 moved", "touch 700 500 moved", "wait 90");
		Assert.True(marker.enabled);
		Assert.InRange(Vector3.Angle(trackBall.up, Vector3.up), 9.5f, 10.01f);
	}
}
