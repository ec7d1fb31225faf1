// Stand-in for the script language's runtime library (namespace UnityScript.Lang): the dynamic
// Array, the builtin parseInt and the runtime services that compiled scripts call while they
// iterate. Only what the scripts in src/ call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>
	/// A growable list of any values.
	/// </summary>
	public class Array
	{
		private readonly List<object> items = new List<object>();

		public Array()
		{
		}

		/// <summary>
		/// An array of capacity empty slots.
		/// </summary>
		public Array(int capacity)
		{
			for (int i = 0; i < capacity; i++)
				items.Add(null);
		}

		public int Count { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Push(object value)
		{
			items.Add(value);
		}

		public void Clear()
		{
			items.Clear();
		}

		/// <summary>
		/// A .NET array of that element type holding the same values.
		/// </summary>
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
				result.SetValue(items[i], i);
			return result;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(float value)
		{
			return (int)value;
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection)
		{
			return ((IEnumerable)collection).GetEnumerator();
		}

		/// <summary>
		/// Writes a changed value-type item back into the collection being iterated. The scripts
		/// only iterate Transforms, which are references, so there is nothing to write back.
		/// </summary>
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
