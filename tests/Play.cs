using System.IO;
using UnityEngine;

/// <summary>
/// A run of the example: its builders, started at a level, with commands typed as a user would
/// and the stand-in's log kept.
/// </summary>
static class Play
{
	private static StringWriter log;

	public static void Start(int level)
	{
		Levels.Register();
		log = new StringWriter();
		Engine.Out = log;
		UnityEngine.Random.seed = 7;
		Engine.Start(level);
	}

	public static void Type(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	public static string Log
	{
		get { return log.ToString(); }
	}

	public static void ClearLog()
	{
		log.GetStringBuilder().Clear();
	}

	public static Transform Find(string name)
	{
		return GameObject.Find(name).transform;
	}

	public static Vector4 Shader(string name, string property)
	{
		return Find(name).renderer.material.GetVector(property);
	}
}
