// Stand-in for the UnityScript and Boo runtime helpers (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.UnityRuntimeServices) that converted scripts call.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
		public static void Update(IEnumerator e, object newValue) { }
	}
}
