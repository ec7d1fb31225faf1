using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each level of the game from blank placeholders: objects with a renderer and a blank
/// material, blank textures and named clips. Every script is attached and wired as the level's
/// scene would hold it; clickable objects carry a collider in front of the camera.
/// </summary>
public static partial class Levels
{
	public static void Register()
	{
		Engine.SetBuilder(0, Splash);
		Engine.SetBuilder(1, MainMenu);
		Engine.SetBuilder(2, delegate { Race(false); });
		Engine.SetBuilder(3, CarViewer);
		Engine.SetBuilder(4, MusicMenu);
		Engine.SetBuilder(5, Credits);
	}

	public static void Splash()
	{
		MainCamera(typeof(CameraFadingScript));
		Fill(Script<MainSplashScript>(new GameObject("Splash")));
	}

	public static void MainMenu()
	{
		Camera camera = MainCamera(typeof(CameraFadingTipsScript));
		GameObject root = new GameObject("MainMenu");
		root.transform.localPosition = new Vector3(0f, 0f, 10f);
		MainMenuScript menu = Script<MainMenuScript>(root);
		menu.mainCamera = camera;
		menu.menu = Blank("menu", root.transform).transform;
		menu.menu.localPosition = new Vector3(0f, -2f, 0f);
		Clickable("PLAY", menu.menu, 0f, 1f, 3f, 0.8f);
		Clickable("VIEW_208", menu.menu, 0f, 0f, 3f, 0.8f);
		Clickable("CREDITS", menu.menu, 0f, -1f, 3f, 0.8f);
		Clickable("SHARE", menu.menu, 0f, -2f, 3f, 0.8f);
		Fill(menu);
	}

	public static void CarViewer()
	{
		Camera camera = MainCamera(typeof(CameraFadingScript));
		GameObject model = Blank("Car", null);
		model.transform.localPosition = new Vector3(0f, 0f, 15f);
		RotateScript viewer = Script<RotateScript>(model);
		viewer.titleCamera = camera;
		viewer.TrackBallX = new GameObject("TrackBallX").transform;
		viewer.TrackBallX.parent = model.transform;
		viewer.TrackBallX.localScale = new Vector3(0.02f, 0.02f, 0.02f);
		for (int i = 1; i <= 10; i++)
		{
			// The points stand in a column on the turning axis, so none hides another.
			GameObject point = Clickable("Point" + i, viewer.TrackBallX, 0f, (i - 5.5f) * 55f, 1f, 1f);
			point.transform.localScale = new Vector3(35.88586f, 35.88586f, 35.88586f);
			GameObject pivot = new GameObject("Pivot" + i);
			pivot.transform.parent = point.transform;
			HotpointScript marker = Script<HotpointScript>(Blank("Marker" + i, pivot.transform));
			marker.mainCamera = camera.transform;
		}
		GameObject hotspot = Blank("Hotspot", null);
		HotspotScript brackets = Script<HotspotScript>(hotspot);
		brackets.mainCamera = camera.transform;
		Fill(brackets);
		viewer.hotspot = hotspot.transform;
		viewer.txtPreview = Clickable("preview", null, 5f, -4f, 2f, 1.5f).transform;
		viewer.txtPreview.localPosition = new Vector3(5f, -4f, 12f);
		Fill(viewer);
	}

	public static void MusicMenu()
	{
		MainCamera(typeof(CameraFadingTipsScript));
		Fill(Script<MusicMenuScript>(new GameObject("MusicMenu")));
	}

	public static void Credits()
	{
		MainCamera(typeof(CameraFadingScript));
		Fill(Script<CreditsScript>(new GameObject("Credits")));
	}

	/// <summary>
	/// "Main Camera", tagged MainCamera, at the origin looking along +z, with its fader.
	/// </summary>
	private static Camera MainCamera(Type fader)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		Fill(camera.AddComponent(fader));
		return (Camera)camera.AddComponent(typeof(Camera));
	}

	private static T Script<T>(GameObject gameObject) where T : MonoBehaviour
	{
		return (T)gameObject.AddComponent(typeof(T));
	}

	private static GameObject Blank(string name, Transform parent)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		((Renderer)gameObject.AddComponent(typeof(Renderer))).material = new Material(name);
		return gameObject;
	}

	/// <summary>
	/// A blank object with a collider, width by height and a little deep, at x, y under parent.
	/// </summary>
	private static GameObject Clickable(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject gameObject = Blank(name, parent);
		gameObject.AddComponent(typeof(Collider));
		gameObject.transform.localPosition = new Vector3(x, y, 0f);
		gameObject.transform.localScale = new Vector3(width, height, 0.05f);
		return gameObject;
	}

	/// <summary>
	/// Every art or sound field still empty gets a blank placeholder named after the field: a
	/// clip (owner.field where an owner is given), a texture, a material, or for a Transform a
	/// blank object under the script's own.
	/// </summary>
	private static void Fill(Component script, string owner = null)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.GetValue(script) != null)
				continue;
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip(owner == null ? field.Name : owner + "." + field.Name, 1f));
			else if (field.FieldType == typeof(Texture2D))
				field.SetValue(script, new Texture2D(field.Name));
			else if (field.FieldType == typeof(Material))
				field.SetValue(script, new Material(field.Name));
			else if (field.FieldType == typeof(Transform))
				field.SetValue(script, Blank(field.Name, script.transform).transform);
		}
	}
}
