// Stand-in for the runtime of Unity's UnityScript compiler (Boo.Lang.Runtime and UnityScript.Lang): only the members
// that the decompiled scripts call. UnityScript's `==` compares two values; its Array is a growable list.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Unlike Boo, 1 and 1.0 compare unequal here.
		/// </summary>
		public static bool EqualityOperator(object a, object b) => Equals(a, b);
	}
}

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public Array() { }
		public Array(params object[] values) => items.AddRange(values);
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Push(object value) => items.Add(value);
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
