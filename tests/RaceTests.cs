/*
 * Checks the race track itself: the car on the chained road modules, module visibility and growth,
 * and the level transition. It also checks the timing and content of obstacle rows against
 * levelData.txt, and the older CarScript car built by Levels.Race(true). The road runs toward
 * negative z, so an item ahead of the car has a smaller z. Most loops reset energy to 1 every
 * frame, so it cannot run out during them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class RaceTests
{
	/// <summary>
	/// Counts modules, the two initial clones included, whose first child renders; a drive should
	/// show two or three at once.
	/// </summary>
	private static int VisibleModules()
	{
		int visible = 0;
		foreach (string name in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "2(Clone)", "8(Clone)" })
		{
			GameObject module = GameObject.Find(name);
			if (module != null && module.transform.GetChild(0).renderer.enabled)
				visible++;
		}
		return visible;
	}

	/// <summary>
	/// True while any of the ten modules has a y scale strictly between 0 and 1, i.e. is still
	/// growing.
	/// </summary>
	private static bool ModuleRising()
	{
		for (int n = 1; n <= 10; n++)
		{
			float height = Play.Find(n.ToString()).localScale.y;
			if (height > 0f && height < 1f)
				return true;
		}
		return false;
	}

	[Fact]
	public void TheCarCountsDownThenDrivesTheChainedModulesSteeredWithinTheRoadWhileMetersCountAndTheCameraFollows()
	{
		Play.Start(2);
		// Steering starts on the first frame, yet the countdown keeps the car centred through 181
		// frames, by when the 2(Clone) module has gone.
		Play.Type("axis Horizontal 1", "wait 1");
		Assert.Contains("play threeTwoOne", Play.Log);
		Transform car = Play.Find("Car");
		Transform start = Play.Find("startObj");
		Transform camera = Camera.main.transform;
		Assert.True(start.renderer.enabled);
		Assert.NotNull(GameObject.Find("2(Clone)"));
		Assert.NotNull(GameObject.Find("8(Clone)"));
		Play.Type("wait 180");
		Assert.Equal(0f, car.position.x, 3);
		Assert.Null(GameObject.Find("2(Clone)"));
		Vector3 last = car.position;
		float meters = CarScript2.meters;
		float widest = 0f;
		bool rose = false;
		// Each frame the car must move 1 to 6 units, stay upright and keep the camera 10 to 60
		// away. Over 400 frames it must reach at least 10 but no more than 20 sideways.
		for (int i = 0; i < 400; i++)
		{
			CarScript2.progress = 1f;
			Play.Type("wait 1");
			Assert.InRange(Vector3.Distance(car.position, last), 1f, 6f);
			Assert.InRange(Vector3.Distance(camera.position, car.position), 10f, 60f);
			Assert.InRange(VisibleModules(), 2, 3);
			Assert.True(car.up.y > 0.99f);
			last = car.position;
			widest = Mathf.Max(widest, Mathf.Abs(car.position.x));
			rose |= ModuleRising();
		}
		Assert.False(start.renderer.enabled);
		Assert.InRange(widest, 10f, 20.001f);
		Assert.True(rose);
		Assert.Null(GameObject.Find("8(Clone)"));
		// Over 400 frames at full energy the distance rises by more than 300.
		Assert.True(CarScript2.meters > meters + 300f);
		float side = car.position.x;
		// With the axis released, the tilt alone must carry the car to the opposite side within
		// 100 frames.
		Play.Type("axis Horizontal 0", "tilt 0 -1 0", "wait 100");
		Assert.True(car.position.x * side < 0f);
	}

	[Fact]
	public void EveryLevelLengthTheTransitionModuleFlashesAndRefillsEnergyThenTheNextLevelsLooksFollow()
	{
		Play.Start(2);
		CarScript2 car = Play.Car;
		// Shortening levelLength to 300 brings the transition module within the 1000-frame search.
		car.levelLength = 300f;
		GameObject transition = GameObject.Find("transitionModule");
		for (int frame = 0; car.level != transition && frame < 1000; frame++)
		{
			CarScript2.progress = 1f;
			Play.Type("wait 1");
		}
		Assert.Contains("play transitionSound", Play.Log);
		CarScript2.progress = 0.05f;
		CarScript2.turbo = 1f;
		// At the transition, energy rises from 0.05 to 0.15 in 4 frames and to 0.2–0.226 by 14
		// frames.
		Play.Type("wait 4");
		Assert.Equal(0.15f, CarScript2.progress, 3);
		Play.Type("wait 10");
		Assert.InRange(CarScript2.progress, 0.2f, 0.226f);
		Assert.True(Play.Find("flash").renderer.enabled);
		Assert.True(Play.Find("flash").renderer.material.GetFloat("_Opacity") > 0f);
		// The next level's looks: sky material 1, a next module whose name ends in _l2 and is
		// shown, and asphalt material 1 on any module at its position.
		Assert.Equal("skyboxMaterial1", Play.Find("skySphere").renderer.material.name);
		Assert.EndsWith("_l2", car.nextLevel.name);
		Assert.True(car.nextLevel.transform.GetChild(0).renderer.enabled);
		for (int n = 1; n <= 10; n++)
			if (Vector3.Distance(Play.Find(n.ToString()).position, car.nextLevel.transform.position) < 0.01f)
				Assert.Equal("asphaltMaterial1", Play.Find("a_" + n).renderer.material.name);
	}

	[Fact]
	public void RowsComeEveryThirtyFramesTenSegmentsAheadTutorialEnergiesFirstThenTheMatrixOfTheCurrentDifficulty()
	{
		// Codes are comma-separated, with each matrix spanning 127 values and its rows starting
		// after 5, five lanes a row. Row 3, lane 2 of matrix 0 is index 5 + 15 + 2 = 22; a code
		// indexes prefabs, and -1 is an empty lane.
		string[] data = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "levelData.txt")).Split(',');
		string[] prefabs = { "obstacleObject(Clone)", "energyObject(Clone)", "boostObject(Clone)", "fullEnergyObject(Clone)", "explosionObject(Clone)" };
		Play.Start(2);
		CarScript2 car = Play.Car;
		car.currentDifficulty = 3;
		Transform carTransform = Play.Find("Car");
		// The buffer keeps earlier items, so seen marks which ones are new this frame.
		HashSet<object> seen = new HashSet<object>();
		int matrix = 0;
		int lastRowFrame = -1;
		int tutorialRows = 0;
		int matrixRows = 0;
		for (int frame = 0; frame < 1300; frame++)
		{
			CarScript2.progress = 1f;
			// row is read before the frame, since placing a row advances obstacleIncrement.
			int row = car.obstacleIncrement;
			Play.Type("wait 1");
			List<Transform> placed = new List<Transform>();
			Array buffer = (Array)Play.Private(car, "obstaclesBuffer");
			for (int i = 0; i < buffer.Count; i++)
				if (seen.Add(buffer[i]))
					placed.Add((Transform)buffer[i]);
			if (car.obstacleIncrement == row)
			{
				Assert.Empty(placed);
				continue;
			}
			// Rows must come 29 to 31 frames apart.
			if (lastRowFrame >= 0)
				Assert.InRange(frame - lastRowFrame, 29, 31);
			lastRowFrame = frame;
			HashSet<string> expected = new HashSet<string>();
			// Rows between frames 200 and 398 are tutorial rows: a single energy in lane 2.
			if (frame >= 200 && frame < 399)
			{
				tutorialRows++;
				expected.Add("energyObject(Clone) 2");
			}
			else
			{
				matrixRows++;
				for (int lane = 0; lane < 5; lane++)
				{
					int code = int.Parse(data[matrix * 127 + 5 + row * 5 + lane]);
					if (code != -1)
						expected.Add(prefabs[code] + " " + lane);
				}
			}
			HashSet<string> actual = new HashSet<string>();
			foreach (Transform item in placed)
			{
				// The lane comes from x as round((x + 20) / 10), so x = -20 is lane 0 and x = 20
				// is lane 4. Every item lands 45 to 60 units ahead.
				actual.Add(item.name + " " + Math.Round((item.position.x + 20f) / 10f));
				Assert.InRange(carTransform.position.z - item.position.z, 45f, 60f);
			}
			Assert.Equal(expected, actual);
			// After the row counter wraps to 0, rows are expected from matrix 2 instead of 0.
			if (car.obstacleIncrement == 0)
				matrix = 2;
		}
		Assert.InRange(tutorialRows, 6, 7);
		Assert.True(matrixRows > 25);
		Assert.Equal(2, matrix);
	}

	[Fact]
	public void TheOlderCarDrivesTheChainedModulesSteersAfterItsCountdownAndPlacesObstaclesAndBonusesAhead()
	{
		// The builder swaps in the older car, which stays centred with an empty buffer for 700
		// frames, then steers and places items.
		Play.Start(2, delegate { Levels.Race(true); });
		Play.Type("axis Horizontal 1", "wait 1");
		Transform car = Play.Find("Car");
		Vector3 last = car.position;
		for (int frame = 1; frame < 900; frame++)
		{
			Play.Type("wait 1");
			Assert.True(Vector3.Distance(car.position, last) < 5f);
			Assert.True(car.up.y > 0.99f);
			last = car.position;
			if (frame < 700)
			{
				Assert.Equal(0f, car.position.x, 3);
				Assert.Equal(0, CarScript.obstaclesBuffer.Count);
			}
		}
		// After 900 frames the car is over 2000 down the road and 5 to 12.5 to the side, with six
		// obstacles or boosts ahead within 25 either side.
		Assert.True(car.position.z < -2000f);
		Assert.InRange(Mathf.Abs(car.position.x), 5f, 12.5f);
		Assert.Equal(6, CarScript.obstaclesBuffer.Count);
		for (int i = 0; i < 6; i++)
		{
			Transform placed = (Transform)CarScript.obstaclesBuffer[i];
			Assert.Contains(placed.name, new[] { "obstacleObject(Clone)", "boostObject(Clone)" });
			Assert.True(placed.position.z < car.position.z);
			Assert.InRange(placed.position.x, -25f, 25f);
		}
		Transform camera = new GameObject("chase").transform;
		// The static setCamera puts the camera 2 to 8 units behind the car in z.
		CarScript.setCamera(camera, car);
		Assert.InRange(camera.position.z - car.position.z, 2f, 8f);
	}
}
