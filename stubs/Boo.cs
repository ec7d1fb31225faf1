// Stand-in for the script language's dynamic runtime services (namespace Boo.Lang.Runtime):
// joining a string with any value, coercion, equality by value and unboxing, as the compiled
// scripts in src/ call them.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// lhs followed by rhs as text.
		/// </summary>
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Numbers compare by value whatever their types; anything else by Equals.
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null)
				return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			return lhs.Equals(rhs);
		}

		public static bool UnboxBoolean(object value)
		{
			return (bool)value;
		}

		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		private static bool IsNumber(object value)
		{
			return value is int || value is float || value is double || value is long || value is short || value is byte;
		}
	}
}
