/*
 * Checks the race level's visual followers: car effects, the camera rigs, CarScript2.setCamera and
 * the scenery behaviours, each sampled frame by frame after Play.Start(2). Aim returns the angle
 * in degrees between a transform's forward and the direction to a target, so a small value means
 * the camera points at it. Several expectations are per-frame rates multiplied out over a known
 * number of frames.
 */
using UnityEngine;
using Xunit;

public class RaceLooksTests
{
	private static float Aim(Transform camera, Vector3 target)
	{
		return Vector3.Angle(camera.forward, target - camera.position);
	}

	[Fact]
	public void CarEffectsFollowSteeringSpeedAndTurbo()
	{
		Play.Start(2);
		Transform car = Play.Find("Car");
		Transform chassis = Play.Find("chassis");
		// Full right steering and 200 frames carry the car past the countdown before effects are
		// sampled.
		Play.Type("axis Horizontal 1", "wait 200");
		float sway = 0f;
		// Chassis sway is the largest angle between chassis and car up over 60 frames, bounded to
		// 0.05 to 10 degrees.
		for (int i = 0; i < 60; i++)
		{
			Play.Type("wait 1");
			sway = Mathf.Max(sway, Vector3.Angle(chassis.up, car.up));
		}
		Assert.InRange(sway, 0.05f, 10f);
		Transform wheel = Play.Find("wheel");
		Quaternion turned = wheel.localRotation;
		Play.Type("wait 1");
		// The wheel spins 3 degrees per frame.
		Assert.Equal(3f, Vector3.Angle(turned * Vector3.up, wheel.localRotation * Vector3.up), 1);
		Transform flow = Play.Find("flow");
		// The flow flicker changes its z scale every frame, staying within 0.5 to 1.
		float flicker = flow.localScale.z;
		Play.Type("wait 1");
		Assert.InRange(flow.localScale.z, 0.5f, 1f);
		Assert.NotEqual(flicker, flow.localScale.z);
		Assert.Equal(-1f, Play.Find("shadow").localPosition.z, 3);
		// Trail end width and shield scale both follow turbo directly, here 0.5.
		CarScript2.turbo = 0.5f;
		Play.Type("wait 1");
		Assert.Equal(CarScript2.turbo, ((TrailRenderer)Play.Find("tiresTrail").GetComponent(typeof(TrailRenderer))).endWidth);
		Assert.Equal(CarScript2.turbo, Play.Find("shield").localScale.x, 3);

		// After the click, a forced steering input of 1 must bring the steering wheel's steer to 1
		// within 60 frames, turned 10 degrees off the car's right.
		Play.Type("click 500 400");
		CarScript2.steeringInput = 1f;
		Play.Type("wait 60");
		SteeringWheelsScript steering = (SteeringWheelsScript)Play.Find("steeringWheel").GetComponent(typeof(SteeringWheelsScript));
		Assert.Equal(1f, steering.steer, 2);
		Assert.Equal(10f, Vector3.Angle(steering.transform.right, car.right), 0);
	}

	[Fact]
	public void EachCameraRigKeepsItsCameraPlacedOnAndAimedAtTheCar()
	{
		Play.Start(2);
		Transform car = Play.Find("Car");
		Transform orbit = Play.Find("rotateCamera");
		Transform film = Play.Find("filmCameraRig");
		Transform last = Play.Find("lastCameraRig");
		Play.Type("axis Horizontal 1");
		for (int i = 0; i < 300; i++)
		{
			Play.Type("wait 1");
			// Expected rig placement each frame: plain 5 from the car aiming 2 above it; follow
			// within 2 aiming 3 ahead and 0.5 up; last within 15 aiming 3 up; film exactly 15
			// above; orbit at sqrt(425) = sqrt(20² + 5²).
			Transform plain = Play.Find("cameraScriptRig");
			Assert.Equal(5f, Vector3.Distance(plain.position, car.position), 0);
			Assert.True(Aim(plain, car.position + new Vector3(0f, 2f, 0f)) < 0.5f);
			Transform follow = Play.Find("newCameraRig");
			Assert.True(Vector3.Distance(follow.position, car.position) < 2f);
			Assert.True(Aim(follow, car.position + car.forward * 3f + car.up * 0.5f) < 0.5f);
			Assert.True(Vector3.Distance(last.position, car.position) < 15f);
			Assert.True(Aim(last, car.position + car.up * 3f) < 0.5f);
			Assert.Equal(car.position.y + 15f, film.position.y, 3);
			Assert.True(Aim(film, car.position) < 0.5f);
			Assert.True(Aim(orbit, car.position) < 0.5f);
			Assert.Equal((float)System.Math.Sqrt(425), Vector3.Distance(orbit.position, car.position), 2);
		}
		// After 300 frames of steering the orbit has swung more than 30 degrees away from straight
		// behind.
		Assert.True(Vector3.Angle(new Vector3(0f, 0f, -20f), orbit.localPosition - new Vector3(0f, 5f, 0f)) > 30f);
		// Full turbo widens the last rig's field of view past 85 within 20 frames.
		CarScript2.turbo = 1f;
		Play.Type("wait 20");
		Assert.True(((Camera)last.GetComponent(typeof(Camera))).fieldOfView > 85f);
	}

	[Fact]
	public void SetCameraPlacesACameraOneSegmentBehindTheCarAlsoJustAfterAModuleChange()
	{
		Play.Start(2);
		CarScript2 car = Play.Car;
		Transform carTransform = Play.Find("Car");
		Transform camera = new GameObject("chase").transform;
		Play.Type("wait 10");
		// The placement is checked twice, waiting up to 100 frames for nextLevel to change between
		// checks, so setCamera is also tried just after a module change. The camera must be 2 to 8
		// away and 1 to 6 behind along the car's forward.
		for (int change = 0; change < 2; change++)
		{
			car.setCamera(camera, carTransform);
			Assert.InRange(Vector3.Distance(camera.position, carTransform.position), 2f, 8f);
			Assert.InRange(Vector3.Dot(carTransform.forward, carTransform.position - camera.position), 1f, 6f);
			GameObject level = car.nextLevel;
			for (int frame = 0; car.nextLevel == level && frame < 100; frame++)
				Play.Type("wait 1");
		}
	}

	[Fact]
	public void SceneryBehavioursMoveTheirObjectsAndThoseThatCheckThePauseStandStillWhilePaused()
	{
		Play.Start(2);
		// The flare is turned around before the first frame; with that rotation its shading is
		// expected at 2.
		Play.Find("flare").rotation = Quaternion.Euler(0f, 180f, 0f);
		Play.Type("wait 10");
		Transform sign = Play.Find("sign");
		// After ten frames the sign sits between 0 and 6, with the glow's shading equal to its
		// height over 6, and floating is at sin(15). Absolvence is at 1 − 0.9^10 ≈ 0.651, closing
		// 10% of its gap to 1 each frame, and dxGear is turned 20 degrees.
		Assert.InRange(sign.localPosition.y, 0f, 6f);
		Assert.Equal(sign.localPosition.y / 6f, Play.Find("glow").renderer.material.GetFloat("_Shading"), 3);
		Assert.Equal(Mathf.Sin(15f), Play.Find("floating").localPosition.y, 3);
		Assert.InRange(Play.Find("heart").localScale.x, 0.5f, 1f);
		Assert.Equal(2f, Play.Find("flare").renderer.material.GetFloat("_Shading"), 3);
		Assert.Equal(-0.5f, Play.Find("windWarp").renderer.material.GetFloat("_Offset"), 3);
		Assert.Equal(5.75f, Play.Find("trail").renderer.material.GetFloat("_Offset"), 3);
		Assert.Equal(1f - (float)System.Math.Pow(0.9, 10), Play.Find("absolvence").localScale.y, 3);
		Assert.Equal(2f, Play.Find("jona").animation["idle"].speed);
		Assert.Equal(20f, Vector3.Angle(Play.Find("dxGear").localRotation * Vector3.up, Vector3.up), 1);
		// rotating turns 10 degrees per frame, and jumping moves along z.
		Quaternion rotating = Play.Find("rotating").rotation;
		Vector3 jumping = Play.Find("jumping").position;
		Play.Type("wait 1");
		Assert.Equal(10f, Vector3.Angle(rotating * Vector3.forward, Play.Find("rotating").forward), 1);
		Assert.NotEqual(jumping.z, Play.Find("jumping").position.z);

		// The click at about 231 frames pauses the race. The listed objects, the sign's height and
		// the trail offset must then freeze for 5 frames, while floating keeps moving.
		Play.Type("wait 220", "click 500 400", "wait 1");
		string[] paused = { "sign", "heart", "electricity", "rotating" };
		Quaternion[] still = new Quaternion[paused.Length];
		for (int i = 0; i < paused.Length; i++)
			still[i] = Play.Find(paused[i]).rotation;
		float sinking = Play.Find("sign").localPosition.y;
		float trail = Play.Find("trail").renderer.material.GetFloat("_Offset");
		float floating = Play.Find("floating").localPosition.y;
		Play.Type("wait 5");
		for (int i = 0; i < paused.Length; i++)
			Assert.Equal(0f, Vector3.Angle(still[i] * Vector3.forward, Play.Find(paused[i]).forward));
		Assert.Equal(sinking, Play.Find("sign").localPosition.y);
		Assert.Equal(trail, Play.Find("trail").renderer.material.GetFloat("_Offset"));
		Assert.NotEqual(floating, Play.Find("floating").localPosition.y);
	}
}
