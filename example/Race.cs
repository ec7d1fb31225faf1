using System;
using System.IO;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Level 2: the car and all it drives. With olderCar the car runs CarScript, the older
	/// controller, on the same road modules in place of CarScript2. The car's script comes first,
	/// so what follows the car sees where it stands in the same frame.
	/// </summary>
	public static void Race(bool olderCar)
	{
		Camera camera = MainCamera(typeof(CameraFadingScript));
		GameObject car = new GameObject("Car");
		CarScript older = olderCar ? Script<CarScript>(car) : null;
		CarScript2 script = olderCar ? null : Script<CarScript2>(car);
		for (int n = 1; n <= 10; n++)
			RoadModule(n);
		for (int n = 1; n <= 10; n++)
			for (int level = 1; level <= 4; level++)
				Scenery("s" + n + "_l" + level);
		Transform hud = Hud(car.transform);
		Transform obstacle = Prefab("obstacleObject", typeof(ObstacleScript), 0, car.transform, hud, 3);
		obstacle.tag = "Respawn";
		Transform energy = Prefab("energyObject", typeof(EnergyScript), 1, car.transform, hud, 1);
		Transform boost = Prefab("boostObject", typeof(TurboBonusScript), 2, car.transform, hud, 1);
		Transform fullEnergy = Prefab("fullEnergyObject", typeof(FullEnergyScript), 3, car.transform, hud, 1);
		((FullEnergyScript)fullEnergy.GetComponent(typeof(FullEnergyScript))).collisionRange = 8f;
		Transform explosion = Prefab("explosionObject", typeof(ExplosionScript), 4, car.transform, hud, 1);
		Transform pause = PauseMenu(camera.transform);
		GameOverScreen(camera.transform);
		CarEffects(car.transform);
		CameraRigs(car.transform);
		SceneryBehaviours(camera.transform);
		if (olderCar)
		{
			older.mainCamera = camera;
			older.obstacle1 = obstacle;
			older.turboBonus = boost;
			return;
		}
		script.mainCamera = camera;
		script.asset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, script.fileName)));
		script.asset.name = script.fileName;
		script.pauseObj = pause;
		script.transitionModule = Scenery("transitionModule").transform;
		script.obstacleObject = obstacle;
		script.energyObject = energy;
		script.boostObject = boost;
		script.fullEnergyObject = fullEnergy;
		script.explosionObject = explosion;
		script.flow = Script<FlowScript>(Blank("flow", car.transform)).transform;
		GameObject sky = Blank("skySphere", null);
		Script<SkyScript>(sky).targetObj = car.transform;
		script.skySphere = sky.transform;
		Fill(script);
	}

	/// <summary>
	/// Module n: renderers a_n and g_n, and p_n holding the road as a straight strip along local
	/// -z, its first half of vertices the edge at x -25, its second half the edge at x +25: the
	/// five lanes stand 10 apart, wider than an obstacle's reach.
	/// </summary>
	private static void RoadModule(int n)
	{
		GameObject module = new GameObject(n.ToString());
		Blank("a_" + n, module.transform);
		Blank("g_" + n, module.transform);
		GameObject path = new GameObject("p_" + n);
		path.transform.parent = module.transform;
		int pairs = 24 + n % 3 * 4;
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[pairs * 2];
		mesh.normals = new Vector3[pairs * 2];
		for (int i = 0; i < pairs; i++)
		{
			mesh.vertices[i] = new Vector3(-25f, 0f, -5f * i);
			mesh.vertices[pairs + i] = new Vector3(25f, 0f, -5f * i);
			mesh.normals[i] = mesh.normals[pairs + i] = Vector3.up;
		}
		((MeshFilter)path.AddComponent(typeof(MeshFilter))).mesh = mesh;
	}

	private static GameObject Scenery(string name)
	{
		GameObject scenery = new GameObject(name);
		Blank(name + "_art", scenery.transform);
		return scenery;
	}

	/// <summary>
	/// A prefab parked far below the road, its pieces first, its script wired to the car and HUD.
	/// </summary>
	private static Transform Prefab(string name, Type type, int slot, Transform car, Transform hud, int pieces)
	{
		GameObject prefab = new GameObject(name);
		prefab.transform.localPosition = new Vector3(slot * 100f, -1000f, 0f);
		for (int i = 0; i < pieces; i++)
			Blank(name + "_piece" + i, prefab.transform);
		Component script = prefab.AddComponent(type);
		type.GetField("car").SetValue(script, car);
		if (type.GetField("hud") != null)
			type.GetField("hud").SetValue(script, hud);
		Fill(script, name);
		return prefab.transform;
	}

	private static Transform Hud(Transform car)
	{
		HUDScript hud = Script<HUDScript>(new GameObject("HUD"));
		hud.joint = car;
		hud.pauseObj = new GameObject("pauseLabel").transform;
		hud.pauseObj.parent = hud.transform;
		Blank("pauseLabel_P", hud.pauseObj);
		Blank("pauseLabel_AUSE", hud.pauseObj);
		Fill(hud);
		return hud.transform;
	}

	/// <summary>
	/// The pause menu, 3 in front of the camera, with the collider names CarScript2 tests.
	/// </summary>
	private static Transform PauseMenu(Transform camera)
	{
		GameObject menu = new GameObject("pauseMenu");
		menu.transform.parent = camera;
		menu.transform.localPosition = new Vector3(0f, 0f, 3f);
		PAUSEScript pause = Script<PAUSEScript>(menu);
		pause.resume = Clickable("resume", menu.transform, 0f, 0.5f, 1.2f, 0.3f).transform;
		pause.restart = Clickable("reestart", menu.transform, 0f, 0f, 1.2f, 0.3f).transform;
		pause.quit = Clickable("quit", menu.transform, 0f, -0.5f, 1.2f, 0.3f).transform;
		pause.yesNo = Blank("yesNo", menu.transform).transform;
		pause.yesNo.localPosition = new Vector3(0f, 1.2f, 0f);
		pause.yes = Clickable("si", pause.yesNo, -0.6f, 0f, 0f, 0f).transform;
		pause.no = Clickable("no", pause.yesNo, 0.6f, 0f, 0f, 0f).transform;
		Fill(pause);
		return menu.transform;
	}

	private static void GameOverScreen(Transform camera)
	{
		GameObject screen = new GameObject("gameOver");
		screen.transform.parent = camera;
		screen.transform.localPosition = new Vector3(0f, 0f, 4f);
		GAMEOVERScript gameOver = Script<GAMEOVERScript>(screen);
		gameOver.restart = Clickable("restart_gameover", screen.transform, -1f, -0.6f, 0.9f, 0.35f).transform;
		gameOver.quit = Clickable("quit_gameover", screen.transform, 1f, -0.6f, 0.9f, 0.35f).transform;
		gameOver.view208 = Clickable("view_208", screen.transform, -1f, -1.1f, 0.9f, 0.35f).transform;
		gameOver.share = Clickable("share_score", screen.transform, 1f, -1.1f, 0.9f, 0.35f).transform;
		Fill(gameOver);
	}

	private static void CarEffects(Transform car)
	{
		Script<ChassisScript>(Blank("chassis", car)).targetObject = car;
		Script<SteeringWheelsScript>(Blank("steeringWheel", car)).targetObject = car;
		Script<WheelsScript>(Blank("wheel", car));
		GameObject trail = new GameObject("tiresTrail");
		trail.transform.parent = car;
		((Renderer)trail.AddComponent(typeof(TrailRenderer))).material = new Material("tiresTrail");
		Script<TiresTrail>(trail);
		Script<ShieldScript>(Blank("shield", car));
		Script<FakeShadowScript>(Blank("shadow", car)).target = car;
	}

	/// <summary>
	/// Each rig on its own camera, none tagged MainCamera.
	/// </summary>
	private static void CameraRigs(Transform car)
	{
		Script<CameraScript>(RigCamera("cameraScriptRig", null)).carObject = car;
		Script<NewCameraScript>(RigCamera("newCameraRig", null)).carObject = car;
		GameObject last = RigCamera("lastCameraRig", null);
		last.transform.localPosition = new Vector3(0f, 3f, -12f);
		LastCamera lastCamera = Script<LastCamera>(last);
		lastCamera.car = car;
		lastCamera.cam = (Camera)last.GetComponent(typeof(Camera));
		GameObject film = RigCamera("filmCameraRig", null);
		film.transform.localPosition = new Vector3(20f, 0f, -100f);
		FilmCamera filmCamera = Script<FilmCamera>(film);
		filmCamera.car = car;
		filmCamera.cam = (Camera)film.GetComponent(typeof(Camera));
		// It rides with the car, standing back from it, aimed at it.
		GameObject orbit = RigCamera("rotateCamera", car);
		orbit.transform.localPosition = new Vector3(0f, 5f, -20f);
		orbit.transform.LookAt(car);
		Script<RotateCamera>(orbit).car = car;
	}

	private static GameObject RigCamera(string name, Transform parent)
	{
		GameObject rig = new GameObject(name);
		rig.transform.parent = parent;
		rig.AddComponent(typeof(Camera));
		return rig;
	}

	/// <summary>
	/// Placeholders beside the start of the road, each moved or shaded by its behaviour.
	/// </summary>
	private static void SceneryBehaviours(Transform camera)
	{
		Fill(Script<SignScript>(Beside("sign", 0)));
		Script<SinScript>(Beside("floating", 1));
		Script<JumpScript>(Beside("jumping", 2));
		Script<HeartPulseScript>(Beside("heart", 3));
		Script<ElectricityRotationScript>(Beside("electricity", 4));
		Script<RotateObjScript>(Beside("rotating", 5));
		Script<HDFlaresScript>(Beside("flare", 6));
		Fill(Script<LevelTunnelScript>(Beside("tunnel", 7)));
		Script<WindWarpScript>(Beside("windWarp", 8));
		Script<TrailScript>(Beside("trail", 9)).cam = camera;
		Script<AbsolvenceScript>(Beside("absolvence", 10));
		GameObject jona = Beside("jona", 11);
		((Animation)jona.AddComponent(typeof(Animation))).AddClip("idle");
		Script<JonaScript>(jona);
	}

	private static GameObject Beside(string name, int slot)
	{
		GameObject placeholder = Blank(name, null);
		placeholder.transform.localPosition = new Vector3(40f, 0f, -10f * slot);
		return placeholder;
	}
}
