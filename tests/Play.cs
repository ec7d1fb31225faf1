using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A run of the example: its builders, started at a level, with commands typed as a user would
/// and the stand-in's log kept.
/// </summary>
static class Play
{
	private static StringWriter log;

	public static void Start(int level, Action builder = null)
	{
		Levels.Register();
		if (builder != null)
			Engine.SetBuilder(level, builder);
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

	public static CarScript2 Car
	{
		get { return (CarScript2)GameObject.Find("Car").GetComponent(typeof(CarScript2)); }
	}

	/// <summary>
	/// What the race holds in a private field, such as the rows it has placed.
	/// </summary>
	public static object Private(object script, string field)
	{
		return script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
	}

	/// <summary>
	/// A copy of the prefab one frame's drive ahead of the car, where the car meets it next frame.
	/// </summary>
	public static Transform Drop(string prefab)
	{
		Transform car = Find("Car");
		Transform item = (Transform)UnityEngine.Object.Instantiate(Find(prefab));
		item.position = car.position + car.forward * 3f;
		return item;
	}
}
