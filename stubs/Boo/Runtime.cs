// Stand-in for the Boo.Lang and UnityScript.Lang runtime that UnityScript-converted scripts call:
// RuntimeServices (string concatenation, unboxing), UnityScript.Lang.Array (a list that grows on
// assignment past its end) and Extensions.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's "+": a string on either side makes it a concatenation, else a number sum.
		public static object op_Addition(object a, object b)
		{
			if (a is string || b is string) return Text(a) + Text(b);
			if (a is int && b is int) return (int)a + (int)b;
			return Convert.ToDouble(a, CultureInfo.InvariantCulture) + Convert.ToDouble(b, CultureInfo.InvariantCulture);
		}
		public static string op_Addition(string a, string b) { return a + b; }
		public static string op_Addition(string a, object b) { return a + Text(b); }
		public static string op_Addition(object a, string b) { return Text(a) + b; }
		static string Text(object o)
		{
			if (o is bool) return (bool)o ? "True" : "False";
			return Convert.ToString(o, CultureInfo.InvariantCulture);
		}
		public static int UnboxInt32(object o) { return Convert.ToInt32(o, CultureInfo.InvariantCulture); }
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public int length { get { return items.Count; } }
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) { return a.Length; }
	}
}
