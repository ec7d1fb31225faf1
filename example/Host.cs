/*
 * Turns each typed line into engine input and frames, the first word choosing the command and the
 * rest giving its arguments. "wait", "click" and "touch" step frames through Engine.Frame, "axis"
 * and "tilt" only set input that later frames read, and "look" logs what the last frame's OnGUI
 * drew.
 */
using System;
using UnityEngine;

/// <summary>
/// The commands a user types: each sets the input the engine reads, and runs frames.
/// </summary>
public static class Host
{
	public static void Command(string line)
	{
		// A null separator array splits on any whitespace, so a blank line yields no words.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Vector3 point;
		switch (words[0])
		{
			case "wait":
				// "wait 3" runs three frames; zero or a negative count runs none.
				for (int i = int.Parse(words[1]); i > 0; i--)
					Engine.Frame();
				break;
			case "click":
				// Either pixel x and y, or an object's name turned into its screen point; on
				// failure no frame runs.
				if (words.Length == 3)
					point = new Vector3(Number(words[1]), Number(words[2]), 0f);
				else if (!ScreenPoint(words[1], out point))
					break;
				Input.mousePosition = point;
				// The frame's Input.EndFrame clears this, so the click is seen for one frame only.
				Input.mouseButtonDown = true;
				Engine.Frame();
				break;
			case "touch":
				Touch touch = new Touch();
				touch.position = new Vector2(Number(words[1]), Number(words[2]));
				// Phase names match ignoring case, so "began" works.
				touch.phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), words[3], true);
				Input.touches = new Touch[] { touch };
				Engine.Frame();
				break;
			case "axis":
				Input.SetAxis(words[1], Number(words[2]));
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				break;
			case "look":
				foreach (string draw in GUI.draws)
					Engine.Log(draw);
				break;
			default:
				Engine.Log("unknown command: " + line);
				break;
		}
	}

	private static float Number(string word)
	{
		return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The screen pixel where the main camera sees the object: the inverse of the camera's ray.
	/// </summary>
	private static bool ScreenPoint(string name, out Vector3 point)
	{
		point = Vector3.zero;
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Engine.Log("no object " + name);
			return false;
		}
		Camera camera = Camera.main;
		Vector3 p = camera.transform.InverseTransformPoint(target.transform.position);
		if (p.z <= 0f)
		{
			Engine.Log(name + " is behind the camera");
			return false;
		}
		float tanHalf = (float)Math.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float aspect = Screen.width / (float)Screen.height;
		// A point on the view axis, p = (0, 0, z), lands at the screen centre, (512, 384) on 1024
		// by 768.
		point.x = (p.x / (p.z * tanHalf * aspect) + 1f) * 0.5f * Screen.width;
		point.y = (p.y / (p.z * tanHalf) + 1f) * 0.5f * Screen.height;
		return true;
	}
}
