/*
 * Checks what each pickup does when the car reaches it. Drive starts the race, lets 100 frames of
 * countdown pass, then pins turbo at 0 and energy (CarScript2.progress) at 0.5 so each effect
 * reads as an exact number. Play.Drop puts a copy of a prefab three units ahead, so the car meets
 * it on the next frame. Effects are read from CarScript2's static fields, the car's linesColor,
 * the log and, through reflection, the HUD's private hudOpacity.
 */
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class PickUpTests
{
	/// <summary>
	/// The race in its countdown, before any row comes: energy holds at half, turbo at 0.
	/// </summary>
	private static void Drive()
	{
		Play.Start(2);
		Play.Type("wait 100");
		CarScript2.turbo = 0f;
		CarScript2.progress = 0.5f;
	}

	/// <summary>
	/// True when the HUD was told to flash this frame; it eases away from 2 on every frame after.
	/// </summary>
	private static bool HudFlashed()
	{
		return (float)Play.Private(GameObject.Find("HUD").GetComponent(typeof(HUDScript)), "hudOpacity") == 2f;
	}

	[Fact]
	public void EnergyAddsAThirdCappedAtOneLiftsTurboToHalfPraisesEverySeventhAndFliesToTheCar()
	{
		Drive();
		// With the counter at 5, the first energy makes 6 and the second makes 7, which plays
		// goodSound and resets the counter to 0.
		EnergyScript.counter = 5;
		Transform energy = Play.Drop("energyObject");
		Play.Type("wait 1");
		// 0.5 plus a third gives 0.833, and turbo rises from 0 to 0.5.
		Assert.Equal(0.833f, CarScript2.progress, 3);
		Assert.Equal(0.5f, CarScript2.turbo);
		Assert.Contains("play energyObject.sound", Play.Log);
		Assert.DoesNotContain("goodSound", Play.Log);
		Assert.True(HudFlashed());
		Assert.Equal(new Vector4(2f, 2f, 2f, 2f), Play.Car.linesColor);
		Play.Drop("energyObject");
		Play.Type("wait 1");
		// 0.833 plus a third would pass 1, so energy is capped there.
		Assert.Equal(1f, CarScript2.progress);
		Assert.Contains("play energyObject.goodSound", Play.Log);
		Assert.Equal(0, EnergyScript.counter);
		// After 20 frames the collected energy has shrunk below 0.02 and moved near a point 4 up
		// and 4 ahead of the car.
		Play.Type("wait 20");
		Transform car = Play.Find("Car");
		Assert.True(energy.localScale.x < 0.02f);
		Assert.True(Vector3.Distance(energy.position, car.position + car.up * 4f + car.forward * 4f) < 12f);
	}

	[Fact]
	public void BoostSetsTurboAndInvulnerabilityAndFullEnergyFillsTheEnergy()
	{
		Drive();
		Transform boost = Play.Drop("boostObject");
		Play.Type("wait 1");
		Assert.Equal(3f, CarScript2.turbo);
		Assert.Equal(3f, CarScript2.invulnerability);
		Assert.True(HudFlashed());
		Assert.Equal(new Vector4(0f, 4f, 0f, 1f), Play.Car.linesColor);
		Assert.Contains("play boostObject.sound", Play.Log);
		// A row hangs full energy 7 above the road, 6.5 above the car riding in its lane.
		Transform full = Play.Drop("fullEnergyObject");
		full.position += Play.Find("Car").up * 6.5f;
		Play.Type("wait 1");
		Assert.Equal(1f, CarScript2.progress);
		// Full energy sets energy to 1 and forces the shading override to 1.
		Assert.Equal(1f, CarScript2.shadingOverride);
		Assert.True(HudFlashed());
		Assert.Equal(new Vector4(2f, 2f, 2f, 2f), Play.Car.linesColor);
		Assert.Contains("play fullEnergyObject.sound", Play.Log);
		Play.Type("wait 20");
		Assert.True(boost.localScale.x < 0.15f);
		Assert.True(full.localScale.x < 0.05f);
	}

	[Fact]
	public void AnObstacleHitBelowHalfTurboCostsEnergyAndSlowsTheCarAndItsPiecesFly()
	{
		Drive();
		Transform obstacle = Play.Drop("obstacleObject");
		float before = CarScript2.meters;
		Play.Type("wait 1");
		// unhurt is the distance covered on the hit frame; the next frame must cover less, showing
		// the slowdown.
		float unhurt = CarScript2.meters - before;
		// With turbo at 0 the hit takes 0.1 energy (0.5 to 0.4), sets turbo to -1 and raises the
		// alert fully.
		Assert.Equal(0.4f, CarScript2.progress, 4);
		Assert.Equal(-1f, CarScript2.turbo);
		Assert.Equal(1f, CarScript2.alertOpacity);
		Assert.Contains("play obstacleObject.sound", Play.Log);
		// The pieces are the obstacle's children: within one frame the first must move more than 5
		// units and the third rise over 300.
		Vector3 piece = obstacle.GetChild(0).position;
		float third = obstacle.GetChild(2).position.y;
		before = CarScript2.meters;
		Play.Type("wait 1");
		Assert.True(CarScript2.meters - before < unhurt);
		Assert.Contains("play accelerationSound", Play.Log);
		Assert.True(Vector3.Distance(obstacle.GetChild(0).position, piece) > 5f);
		Assert.True(obstacle.GetChild(2).position.y > third + 300f);

		// Above half turbo the hit costs no energy, and the obstacle is knocked at least 10 upward
		// instead.
		CarScript2.turbo = 0.6f;
		Transform shielded = Play.Drop("obstacleObject");
		float height = shielded.position.y;
		Play.Type("wait 1");
		Assert.Equal(0.4f, CarScript2.progress, 4);
		Assert.True(shielded.position.y >= height + 10f);
	}

	[Fact]
	public void TheExplosionStartsAShockRingThatExplodesTheRespawnObstaclesInsideIt()
	{
		Play.Start(2);
		CarScript2 car = Play.Car;
		Transform carTransform = Play.Find("Car");
		Transform target = null;
		// Searches up to 1000 frames, with energy held full, for a Respawn row item more than 30
		// units down the road (the road runs toward negative z) and over 9 units to the side of
		// the car.
		for (int frame = 0; target == null && frame < 1000; frame++)
		{
			CarScript2.progress = 1f;
			Play.Type("wait 1");
			Array rows = (Array)Play.Private(car, "obstaclesBuffer");
			for (int i = 0; i < rows.Count; i++)
			{
				Transform item = (Transform)rows[i];
				float ahead = carTransform.position.z - item.position.z;
				if (item.tag == "Respawn" && ahead > 30f && Mathf.Abs(item.position.x - carTransform.position.x) > 9f)
					target = item;
			}
		}
		float height = target.position.y;
		Transform explosion = Play.Drop("explosionObject");
		Play.Type("wait 1");
		// The explosion sets CarScript2.explosion to 1. Fifteen frames later the ring named bum is
		// shown at scale 31, and the distant item has been thrown at least 10 up with no
		// missing-receiver message for Explode.
		Assert.Equal(1f, CarScript2.explosion);
		Assert.Equal(new Vector4(2f, 0.6f, 0f, 1f), car.linesColor);
		Assert.Contains("play explosionObject.sound", Play.Log);
		Assert.True(HudFlashed());
		Play.Type("wait 15");
		Transform ring = Play.Find("bum");
		Assert.True(ring.renderer.enabled);
		Assert.Equal(31f, ring.localScale.x);
		Assert.True(target.position.y >= height + 10f);
		Assert.DoesNotContain("SendMessage Explode has no receiver", Play.Log);
		Assert.True(explosion.localScale.x < 0.1f);
	}
}
