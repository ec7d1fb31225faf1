/*
 * Moves a car along a chain of road modules and keeps the camera behind it. Each path mesh holds
 * two equal rows of vertices, one per road edge, so a progress value picks a segment along the
 * rows and an offset from 0 to 1 picks a point between them. Update advances pathProgress, samples
 * points on the current and next road to place and orient the car, then runs steering and drift
 * math and moves the camera. When progress passes the end of the current module,
 * spawnNextModuleNoInstance shifts the chain and, after the intro, regenerates obstacles on the
 * new next road. Start must fill the static arrays in order, because each step reads what the
 * previous one built.
 */
using UnityEngine;

[System.Serializable]
public class CarScript : MonoBehaviour {

	/// <summary>
	/// Each Update multiplies this by turboTime, so a value of 1 falls to about 0.999 after one
	/// frame. It adds turbo * turboSpeed to the progress step and widens the camera's field of
	/// view.
	/// </summary>
	public static float turbo = 0;
	public float turboSpeed = 0.05f;
	public float turboTime = 0.999f;
	public Transform obstacle1;
	public Transform turboBonus;
	public Camera mainCamera;
	/// <summary>
	/// Obstacles placed on the next road. On the next module switch they move into
	/// lastObstaclesBuffer, and the switch after that destroys them.
	/// </summary>
	public static UnityScript.Lang.Array obstaclesBuffer = new UnityScript.Lang.Array();
	public static UnityScript.Lang.Array lastObstaclesBuffer = new UnityScript.Lang.Array();
	/// <summary>
	/// These arrays are parallel by module index 0..9: names here, and scene objects and path
	/// MeshFilters filled in prepareModulesAssets.
	/// </summary>
	public static UnityScript.Lang.Array modules = new UnityScript.Lang.Array();
	public static UnityScript.Lang.Array paths = new UnityScript.Lang.Array();
	public static UnityScript.Lang.Array moduleObjects = new UnityScript.Lang.Array();
	public static UnityScript.Lang.Array pathObjects = new UnityScript.Lang.Array();
	public static UnityScript.Lang.Array meshes = new UnityScript.Lang.Array();
	
	/// <summary>
	/// When nonzero, every module pick uses index forceRand - 1.
	/// </summary>
	public int forceRand = 0;
	public int pathSegmentIndex = 0;
	/// <summary>
	/// The integer part is the segment index on the current road's path mesh, and the fraction is
	/// the position within that segment.
	/// </summary>
	public static float pathProgress = 0;
	public float lastPathProgress = 0;
	public int nextPathSegmentIndex = 0;
	public float nextPathProgress = 0;
	/// <summary>
	/// Kept within ±pathXLimit. Update maps it to a row blend of 1 - (x + 1) * 0.5, so -0.5 gives
	/// 0.75 and 0.5 gives 0.25.
	/// </summary>
	public static float pathXOffset = 0;
	public float pathXLimit = 0.5f;
	public float pathProgressSpeed = 1;
	public float sensibility = 2.666f;
	public float accelerometerSensibility = 2.0f;
	public Vector3 zeroAc = Vector3.zero;
	public Vector3 curAc = Vector3.zero;
	public float sensH = 10;
	public float sensV = 10;
	public float smooth = 0.1f;
	public float GetAxisH = 0.0f;
	public float GetAxisV = 0.0f;
	public static float globalSpeed = 0;
	public static float steeringInput = 0;
	public static float smoothSteeringInput = 0;
	public static float drifting = 0;
	public float drift = 0;
	public float driftBuffer = 0;
	public float driftIncrement = 0;
	public float lastDriftIncrement = 0;
	public static float pathCurvature = 0;
	public float roadDotProduct = 0;
	public float smoothRoadDotProduct = 0;
	public static float[] pathRatio;
	public static GameObject road;
	public static GameObject nextRoad;
	public static GameObject previousRoad;
	public static int roadModule = 0;
	public static int nextRoadModule = 0;
	public static int previousRoadModule = 0;
	public int roadHalfSegmentsCount = 0;
	public Vector3 positionBuffer = Vector3.zero;
	public Vector3 aimBuffer = Vector3.zero;
	public static Vector3 binormal = Vector3.zero;
	public Vector3 cameraPositionBackup;
	public Vector3 cameraPositionBackupAnimation = new Vector3(50, 10, 202.83363f);
	/// <summary>
	/// Shrinks by 0.5% per frame in moveCamera. While it is above 1, steering and obstacle spawning
	/// stay off; from 40 that takes about 736 frames, roughly 12 s at 60 fps.
	/// </summary>
	public float initialOffset = 40;
	public float cameraTranslation = 0;
	public float smoothZoom = 0;

	/// <summary>
	/// setModulesAssets, then prepareModulesAssets, then generateFirstModules; each reads the
	/// arrays the previous call filled.
	/// </summary>
	public virtual void Start () {
		var goalFrames = 60;
		cameraPositionBackup = mainCamera.transform.localPosition;
		Application.targetFrameRate = goalFrames;
		setModulesAssets();
		prepareModulesAssets();
		generateFirstModules();
	}
	
	public virtual void moveCamera () {
		initialOffset *= 0.995f;
		cameraPositionBackupAnimation = Vector3.Lerp(cameraPositionBackupAnimation, cameraPositionBackup, 0.01f);
		// Adding and then scaling by 0.1 settles at about -111 times pathCurvature, so the camera
		// slides sideways in curves.
		cameraTranslation += pathCurvature * -1000;
		cameraTranslation *= 0.1f;
		var finalCameraOffset = cameraPositionBackupAnimation + new Vector3(cameraTranslation + pathXOffset * 0, 0, 0);
		// The camera offset is expressed in the car's frame. The initialOffset terms start it off
		// to the side and ahead, then converge as initialOffset decays.
		mainCamera.transform.position = transform.TransformPoint(finalCameraOffset) + transform.up * 2 + transform.right * -initialOffset + transform.forward * initialOffset;
		mainCamera.transform.LookAt(transform.position + transform.up * 3, transform.up);
		// Smoothed turbo from 0 to 1 maps the field of view from 60 to 100.
		smoothZoom = Mathf.Lerp(smoothZoom, turbo, 0.333f);
		mainCamera.fieldOfView = 60 + smoothZoom * 40;
	}
	
	/// <summary>
	/// Sets renderers on all children except the one named "p_" + index, so the path mesh keeps its
	/// state; index is the 1-based module number.
	/// </summary>
	public virtual void setChildrenRenderer (object gameObj, object index, object @value) {
		GameObject obj = (GameObject)gameObj;
		foreach (Transform child in obj.transform)
		{
			if (!(child.name == ("p_" + index)))
			{
				child.renderer.enabled = (bool)@value;
			}
		}
	}
	
	/// <summary>
	/// Like setChildrenRenderer, but it also leaves the "g_" + index child untouched.
	/// </summary>
	public virtual void setChildrenRendererNoWalls (object gameObj, object index, object @value) {
		GameObject obj = (GameObject)gameObj;
		foreach (Transform child in obj.transform)
		{
			if (!(child.name == ("p_" + index)) && !(child.name == ("g_" + index)))
			{
				child.renderer.enabled = (bool)@value;
			}
		}
	}
	
	/// <summary>
	/// Builds module names "1".."10" and path names "p_1".."p_10".
	/// </summary>
	public virtual void setModulesAssets () {
		var numModules = 10;
		var i = 0;
		for (i = 0; i < numModules; i++)
		{
			modules.Push("" + (i + 1));
			paths.Push("p_" + (i + 1));
		}
	}
	
	/// <summary>
	/// The last vertex of each row marks the road's end edges, and their midpoint is the end of the
	/// centreline in world space.
	/// </summary>
	public virtual Vector3 GetRoadEndPosition () {
		object mesh = meshes[roadModule];
		MeshFilter meshFilter = (MeshFilter)mesh;
		var roadObject = road;
		var halfSegmentsCount = meshFilter.mesh.vertices.Length / 2;
		var v2 = meshFilter.mesh.vertices[halfSegmentsCount - 1];
		var v3 = meshFilter.mesh.vertices[halfSegmentsCount * 2 - 1];
		v2 = roadObject.transform.TransformPoint(v2);
		v3 = roadObject.transform.TransformPoint(v3);
		return Vector3.Lerp(v2, v3, 0.5f);
	}
	
	/// <summary>
	/// Temporarily moves nextRoad to the second-to-last vertex of the first row and looks at the
	/// matching vertex of the second row, using the mesh normal as up. It then restores the
	/// position and yaws -90° so that forward runs along the road instead of across it.
	/// </summary>
	public virtual void GetRoadEndRotation () {
		object mesh = meshes[roadModule];
		MeshFilter meshFilter = (MeshFilter)mesh;
		var roadObject = road;
		var halfSegmentsCount = meshFilter.mesh.vertices.Length / 2;
		var v2 = meshFilter.mesh.vertices[halfSegmentsCount - 1 - 1];
		var v3 = meshFilter.mesh.vertices[halfSegmentsCount * 2 - 1 - 1];
		var n = meshFilter.mesh.normals[halfSegmentsCount * 2 - 1 - 1];
		v2 = roadObject.transform.TransformPoint(v2);
		v3 = roadObject.transform.TransformPoint(v3);
		n = road.transform.TransformDirection(n);
		var bufferPos = nextRoad.transform.position;
		nextRoad.transform.position = v2;
		nextRoad.transform.LookAt(v3, n);
		nextRoad.transform.position = bufferPos;
		nextRoad.transform.Rotate(0, -90, 0);
	}
	
	/// <summary>
	/// For each module, finds its path and module objects, hides everything but the path, stores
	/// the MeshFilter, and sums the world-space distance between consecutive vertices of the first
	/// row.
	/// </summary>
	public virtual void prepareModulesAssets () {
		pathRatio = new float[modules.Count];
		var i = 0;
		for (i = 0; i < modules.Count; i++)
		{
			object path = paths[i];
			var pathObj = GameObject.Find((string)path);
			pathObjects.Push(pathObj);
			object module = modules[i];
			var moduleObj = GameObject.Find((string)module);
			setChildrenRenderer(moduleObj, i + 1, false);
			moduleObjects.Push(moduleObj);
			var mesh = (MeshFilter)pathObj.GetComponent("MeshFilter");
			meshes.Push(mesh);
			object obj = paths[i];
			var pathObj2 = GameObject.Find((string)obj);
			var mesh2 = (MeshFilter)pathObj2.GetComponent("MeshFilter");
			roadHalfSegmentsCount = mesh2.mesh.vertices.Length / 2;
			float length = 0;
			var j = 0;
			for (j = 0; j < roadHalfSegmentsCount - 1; j++)
			{
				length += Vector3.Distance(pathObj2.transform.TransformPoint(mesh2.mesh.vertices[j]), pathObj2.transform.TransformPoint(mesh2.mesh.vertices[j + 1]));
			}
			// For example, a row of 11 vertices with a total length of 50 gives 50 / 11.
			pathRatio[i] = length / roadHalfSegmentsCount;
		}
	}
	
	/// <summary>
	/// Bilinear sampling. Progress 2.25 with offset 0.5 lerps 25% from v[2] to v[3] and from v[2+h]
	/// to v[3+h], then takes the midpoint of the two. The integer part must stay within 0..h-2 or
	/// the vertex index runs out of range.
	/// </summary>
	public static Vector3 obtainPositionOnPath (object gameObject, object meshFilter, object progress, object offset) {
		Vector3 localPosition;
		var meshFilterObj = (MeshFilter)meshFilter;
		var r = (GameObject)gameObject;
		var val = (float)progress;
		var a = new Vector3();
		var b = new Vector3();
		var c = new Vector3();
		var d = new Vector3();
		var progressIndex = (int)val;
		var progressAbsolute = val;
		progressAbsolute -= progressIndex;
		var halfSegmentsCount = meshFilterObj.mesh.vertices.Length / 2;
		a = meshFilterObj.mesh.vertices[progressIndex];
		b = meshFilterObj.mesh.vertices[progressIndex + 1];
		c = meshFilterObj.mesh.vertices[progressIndex + halfSegmentsCount];
		d = meshFilterObj.mesh.vertices[progressIndex + 1 + halfSegmentsCount];
		var ab = Vector3.Lerp(a, b, progressAbsolute);
		var cd = Vector3.Lerp(c, d, progressAbsolute);
		localPosition = Vector3.Lerp(ab, cd, (float)offset);
		return r.transform.TransformPoint(localPosition);
	}
	
	/// <summary>
	/// The first two roads are instantiated copies. The first uses module index 5 at the origin,
	/// and the next is random, so it may equal 5.
	/// </summary>
	public virtual void generateFirstModules () {
		roadModule = 5;
		if (!(forceRand == 0))
		{
			roadModule = forceRand - 1;
		}
		object obj = moduleObjects[roadModule];
		var moduleObj = (GameObject)obj;
		var moduleObj2 = (GameObject)Instantiate(moduleObj);
		road = moduleObj2;
		road.transform.position = new Vector3(0, 0, 0);
		setChildrenRenderer(road, roadModule + 1, true);
		nextRoadModule = Random.Range(0, modules.Count);
		if (!(forceRand == 0))
		{
			nextRoadModule = forceRand - 1;
		}
		object obj2 = moduleObjects[nextRoadModule];
		var moduleObj3 = (GameObject)obj2;
		var moduleObj4 = (GameObject)Instantiate(moduleObj3);
		nextRoad = moduleObj4;
		nextRoad.transform.position = GetRoadEndPosition();
		nextRoad.transform.Rotate(0, 180, 0);
		setChildrenRenderer(nextRoad, nextRoadModule + 1, true);
		GetRoadEndRotation();
		pathSegmentIndex = 0;
		pathProgress = 0;
		nextPathSegmentIndex = 0;
		nextPathProgress = 0;
	}
	
	public virtual void updateCarMath () {
		// Speed ramps up by 0.01 per frame until it reaches 0.6; after that only the vertical axis
		// changes it. If that drops it below 0.6, the ramp resumes.
		if (!(globalSpeed >= 0.6f))
		{
			globalSpeed += 0.01f;
		}
		else
		{
			globalSpeed += Input.GetAxis("Vertical") * 0.01f;
		}
		if (!(initialOffset > 1))
		{
			// Accelerometer input is measured relative to the zeroAc calibration and smoothed 30%
			// per frame.
			curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, 0.3f);
			steeringInput = Input.GetAxis("Horizontal") * sensibility + curAc.y * accelerometerSensibility;
			// Decay followed by accumulation settles at 0.25 / 0.3 ≈ 0.83 times steeringInput.
			smoothSteeringInput = Mathf.Lerp(smoothSteeringInput, 0, 0.3f);
			smoothSteeringInput += steeringInput * 0.25f;
			smoothRoadDotProduct = Mathf.Lerp(smoothRoadDotProduct, -roadDotProduct, 0.05f);
			pathXOffset += (smoothSteeringInput * globalSpeed + smoothRoadDotProduct * globalSpeed) * 0.1f;
			// Hitting either edge also zeroes the smoothed steering, so it does not keep pushing
			// outward.
			if (!(pathXOffset >= -pathXLimit))
			{
				pathXOffset = -pathXLimit;
				smoothSteeringInput = 0;
			}
			if (!(pathXOffset <= pathXLimit))
			{
				pathXOffset = pathXLimit;
				smoothSteeringInput = 0;
			}
			var steeringInputMax = 1;
			// pathXOffset above used the unclamped input; the drift and yaw below use the clamped
			// value.
			steeringInput = Mathf.Clamp(steeringInput, -steeringInputMax, steeringInputMax);
			driftBuffer = Mathf.Lerp(driftBuffer, roadDotProduct * 0.1f, 0.333f);
			// pathCurvature is taken before the steering term is added, so the camera reacts only
			// to road alignment.
			pathCurvature = driftBuffer;
			driftBuffer += steeringInput * -0.001f;
			driftBuffer = Mathf.Clamp(driftBuffer, -1, 1);
			drift = Mathf.Lerp(drift, driftBuffer * -100, 0.1f);
			driftIncrement += drift + steeringInput * 3f;
			driftIncrement = Mathf.Lerp(driftIncrement, -driftIncrement, 0.1f);
			drifting += (driftIncrement - lastDriftIncrement) * 1f;
			drifting = Mathf.Lerp(drifting, 0, 0.15f);
			lastDriftIncrement = driftIncrement;
			drifting = Mathf.Clamp(drifting, -15, 15);
			// For example, steeringInput 1 with drifting 0 yaws the car 11° this frame.
			transform.Rotate(0, (steeringInput * 22f + drifting * 0.5f * turbo) * 0.5f, 0);
		}
	}
	
	/// <summary>
	/// Picks module index 5 when neither the current nor the next road is 5. Otherwise it picks at
	/// random until the result differs from both, which needs at least three modules to end. Roads
	/// here are the scene module objects themselves, not copies, so reusing one would move it out
	/// from under the car.
	/// </summary>
	public virtual void spawnNextModuleNoInstance () {
		var newNextRoadModule = 0;
		if (!(roadModule == 5 || nextRoadModule == 5))
		{
			newNextRoadModule = 5;
		}
		else
		{
			while (true)
			{
				newNextRoadModule = Random.Range(0, modules.Count);
				if (newNextRoadModule != roadModule && newNextRoadModule != nextRoadModule)
				{
					break;	
				}
			}
		}
		if (!(forceRand == 0))
		{
			newNextRoadModule = forceRand - 1;
		}
		// Shifts the chain: the current road becomes previous and the next becomes current.
		previousRoad = road;
		previousRoadModule = roadModule;
		road = nextRoad;
		roadModule = nextRoadModule;
		nextRoadModule = newNextRoadModule;
		object obj = moduleObjects[nextRoadModule];
		var gameObj = (GameObject)obj;
		nextRoad = gameObj;
		nextRoad.transform.position = GetRoadEndPosition();
		GetRoadEndRotation();
		setChildrenRenderer(nextRoad, nextRoadModule + 1, true);
		// Obstacles are only handled after the intro camera offset has settled.
		if (!(initialOffset > 1))
		{
			var i = 0;
			for (i = 0; i < lastObstaclesBuffer.Count; i++)
			{
				object obj2 = lastObstaclesBuffer[i];
				var obstacle = (Transform)obj2;
				Destroy(obstacle.gameObject);
			}
			lastObstaclesBuffer.Clear();
			i = 0;
			for (i = 0; i < obstaclesBuffer.Count; i++)
			{
				object obj3 = obstaclesBuffer[i];
				var obstacle2 = (Transform)obj3;
				lastObstaclesBuffer.Push(obstacle2);
			}
			obstaclesBuffer.Clear();
			i = 0;
			// Six obstacles; each has a 1 in 4 chance of being a turbo bonus, since the integer
			// Random.Range excludes 4.
			for (i = 0; i < 6; i++)
			{
				Transform obstacle3 = null;
				if (Random.Range(0, 4) == 0)
				{
					obstacle3 = (Transform)Instantiate(turboBonus);
				}
				else
				{
					obstacle3 = (Transform)Instantiate(obstacle1);
				}
				obstaclesBuffer.Push(obstacle3);
				spawnObstacle(obstacle3);
			}
		}
	}
	
	/// <summary>
	/// Progress past the last segment spills onto nextRoad. With rows of 11 vertices, 10.3 becomes
	/// 0.3 on the next road.
	/// </summary>
	public virtual Vector3 smoothPointOnTrack (object m, object value, object offset) {
		var mesh = (MeshFilter)m;
		var val = (float)value;
		var off = (float)offset;
		var r = road;
		var mesh2 = meshes[roadModule];
		if (val >= mesh.mesh.vertices.Length / 2 - 1)
		{
			val -= mesh.mesh.vertices.Length / 2 - 1;
			r = nextRoad;
			mesh2 = meshes[nextRoadModule];
		}
		return obtainPositionOnPath(r, mesh2, val, off);
	}
	
	/// <summary>
	/// Always samples nextRoad; m is only cast.
	/// </summary>
	public virtual Vector3 smoothPointForObstacle (object m, object value, object offset) {
		var mesh = (MeshFilter)m;
		var val = (float)value;
		var off = (float)offset;
		var r = nextRoad;
		var mesh2 = meshes[nextRoadModule];
		return obtainPositionOnPath(r, mesh2, val, off);
	}
	
	/// <summary>
	/// Also handles negative progress by stepping back onto previousRoad. With no previous road it
	/// clamps to 0.
	/// </summary>
	public static Vector3 smoothPointForCamera (object m, object value, object offset) {
		var mesh = (MeshFilter)m;
		var val = (float)value;
		var off = (float)offset;
		var r = road;
		object mesh2 = meshes[roadModule];
		var meshFilter = (MeshFilter)mesh2;
		if (val >= meshFilter.mesh.vertices.Length / 2 - 1)
		{
			val -= meshFilter.mesh.vertices.Length / 2 - 1;
			r = nextRoad;
			object mesh3 = meshes[nextRoadModule];
			meshFilter = (MeshFilter)mesh3;
		}
		else if (val < 0)
		{
			if (!(previousRoad == null))
			{
				r = previousRoad;
				object mesh4 = meshes[previousRoadModule];
				meshFilter = (MeshFilter)mesh4;
				val = meshFilter.mesh.vertices.Length / 2 - 1 + val;
			}
			else
			{
				val = 0;
			}
		}
		return obtainPositionOnPath(r, meshFilter, val, off);
	}
	
	/// <summary>
	/// Places trans on the road centre half a segment behind pathProgress, aims it at what, and
	/// raises it 2 units. It also overwrites the shared binormal.
	/// </summary>
	public static void setCamera (object which, object what) {
		object mesh = meshes[roadModule];
		var meshFilter = (MeshFilter)mesh;
		var obj = (Transform)what;
		var trans = (Transform)which;
		var pathProgressBuffer = pathProgress - 1;
		var buffer = 1f - (1f - 0.5f);
		var bias = 0.2f;
		var p1 = Vector3.Lerp(smoothPointForCamera(meshFilter, pathProgressBuffer + 0.5f - bias, buffer), smoothPointForCamera(meshFilter, pathProgressBuffer + 0.5f - bias * 2, buffer), 0.5f);
		var p2 = Vector3.Lerp(smoothPointForCamera(meshFilter, pathProgressBuffer + 0.5f + bias, buffer), smoothPointForCamera(meshFilter, pathProgressBuffer + 0.5f + bias * 2, buffer), 0.5f);
		var origin = smoothPointForCamera(meshFilter, pathProgressBuffer + 0.5f, 0f);
		var head = smoothPointForCamera(meshFilter, pathProgressBuffer + 0.5f, 1f);
		var headingNormalized = Vector3.Normalize(head - origin);
		var leaningHeadingNormalized = Vector3.Normalize(p2 - p1);
		binormal = Vector3.Normalize(Vector3.Cross(headingNormalized, leaningHeadingNormalized));
		var p = smoothPointForCamera(meshFilter, pathProgressBuffer + 0.5f, buffer);
		trans.position = Vector3.Lerp(p1, p2, 0.5f);
		trans.position = Vector3.Lerp(trans.position, p, 0.2f);
		trans.LookAt(obj);
		trans.Translate(0, 2, 0);
	}
	
	/// <summary>
	/// Picks a random whole segment on the next road, where the integer Random.Range gives 0..h-3,
	/// and a random lateral offset. It then uses the same sampling as Update, so the farthest
	/// sample, 0.9 ahead, stays inside the mesh.
	/// </summary>
	public virtual void spawnObstacle (object which) {
		var obstacle = (Transform)which;
		object mesh = meshes[nextRoadModule];
		var meshFilter = (MeshFilter)mesh;
		var progressAbsolute = Random.Range(0, meshFilter.mesh.vertices.Length / 2 - 1);
		var offset = Random.Range(0.0f, 1.0f);
		var bias = 0.2f;
		var pointsReverseBias = 1f - offset;
		var p1 = Vector3.Lerp(smoothPointForObstacle(meshFilter, progressAbsolute + 0.5f - bias, pointsReverseBias), smoothPointForObstacle(meshFilter, progressAbsolute + 0.5f - bias * 2, pointsReverseBias), 0.5f);
		var p2 = Vector3.Lerp(smoothPointForObstacle(meshFilter, progressAbsolute + 0.5f + bias, pointsReverseBias), smoothPointForObstacle(meshFilter, progressAbsolute + 0.5f + bias * 2, pointsReverseBias), 0.5f);
		var origin = smoothPointForObstacle(meshFilter, progressAbsolute + 0.5f, 0f);
		var head = smoothPointForObstacle(meshFilter, progressAbsolute + 0.5f, 1f);
		var headingNormalized = Vector3.Normalize(head - origin);
		var leaningHeadingNormalized = Vector3.Normalize(p2 - p1);
		binormal = Vector3.Normalize(Vector3.Cross(headingNormalized, leaningHeadingNormalized));
		var p = smoothPointForObstacle(meshFilter, progressAbsolute + 0.5f, 1f - offset);
		obstacle.position = Vector3.Lerp(p1, p2, 0.5f);
		obstacle.position = Vector3.Lerp(obstacle.position, p, 0.2f);
		// Faces the obstacle against the direction of travel, with binormal as up.
		obstacle.LookAt(obstacle.position - leaningHeadingNormalized, binormal);
		obstacle.Translate(0, 2, 0);
	}
	
	public virtual void Update () {
		object mesh = meshes[roadModule];
		var meshFilter = (MeshFilter)mesh;
		pathProgress += globalSpeed + turbo * turboSpeed;
		// Switches once progress exceeds h - 1.5. With h = 11, 9.6 becomes -0.4 on the new road.
		// Samples up to 0.9 ahead that pass the end are redirected by smoothPointOnTrack.
		if (!(pathProgress <= meshFilter.mesh.vertices.Length / 2 - 1 - 0.5f))
		{
			pathProgress -= meshFilter.mesh.vertices.Length / 2 - 1;
			pathProgress += 0;
			spawnNextModuleNoInstance();
			object mesh2 = meshes[roadModule];
			meshFilter = (MeshFilter)mesh2;
		}
		// Hides the previous road only on the frame progress crosses 4. It is skipped when
		// previous and current are the same object, which would hide the road in use.
		if (!(previousRoad == null || pathProgress <= 4 || lastPathProgress > 4 || previousRoadModule == roadModule))
		{
			setChildrenRenderer(previousRoad, previousRoadModule + 1, false);
		}
		pathSegmentIndex = (int)pathProgress;
		nextPathProgress = pathProgress + 1;
		nextPathSegmentIndex = (int)nextPathProgress;
		var bias = 0.2f;
		var buffer = 1f - (pathXOffset + 1) * 0.5f;
		// p1 and p2 each average two samples behind and ahead; their difference gives the travel
		// direction along the chosen lane.
		var p1 = Vector3.Lerp(smoothPointOnTrack(meshFilter, pathProgress + 0.5f - bias, buffer), smoothPointOnTrack(meshFilter, pathProgress + 0.5f - bias * 2f, buffer), 0.5f);
		var p2 = Vector3.Lerp(smoothPointOnTrack(meshFilter, pathProgress + 0.5f + bias, buffer), smoothPointOnTrack(meshFilter, pathProgress + 0.5f + bias * 2f, buffer), 0.5f);
		// Samples at blends 0 and 1 span the road's width, and the cross product with the travel
		// direction gives the up vector used below.
		var origin = smoothPointOnTrack(meshFilter, pathProgress + 0.5f, 0f);
		var head = smoothPointOnTrack(meshFilter, pathProgress + 0.5f, 1f);
		var headingNormalized = Vector3.Normalize(head - origin);
		var leaningHeadingNormalized = Vector3.Normalize(p2 - p1);
		binormal = Vector3.Normalize(Vector3.Cross(headingNormalized, leaningHeadingNormalized));
		var p = smoothPointOnTrack(meshFilter, pathProgress + 0.5f, buffer);
		transform.position = Vector3.Lerp(p1, p2, 0.5f);
		transform.position = Vector3.Lerp(transform.position, p, 0.2f);
		// Compares the car's forward with the across-road direction. Yaw away from the track makes
		// this nonzero, and updateCarMath turns it into sideways drift.
		roadDotProduct = Vector3.Dot(transform.forward, headingNormalized);
		var lastRotation = transform.rotation;
		transform.LookAt(transform.position + leaningHeadingNormalized, binormal);
		// Blends a third of the way toward the track-aligned rotation, so steering yaw from
		// updateCarMath persists partly.
		transform.rotation = Quaternion.Lerp(lastRotation, transform.rotation, 0.333f);
		transform.Translate(0, 1, 0);
		updateCarMath();
		lastPathProgress = pathProgress;
		// Turbo decays after it has been used for this frame's progress.
		turbo *= turboTime;
		moveCamera();
	}
}
