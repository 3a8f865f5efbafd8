// Stand-in for Wintellect.PowerCollections: only the members MethodicDescriptionLib uses.
using System.Collections;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
	public class Set<T> : IEnumerable<T>
	{
		readonly HashSet<T> items = new HashSet<T>();

		/// <summary>
		/// Keeps the equal item already present and returns nothing; PowerCollections' Set.Add
		/// replaces that item and returns a bool.
		/// </summary>
		public void Add(T item) { items.Add(item); }
		public bool Contains(T item) { return items.Contains(item); }
		public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	public class Triple<T1, T2, T3>
	{
		public Triple(T1 first, T2 second, T3 third)
		{
			First = first;
			Second = second;
			Third = third;
		}

		public T1 First { get; private set; }
		public T2 Second { get; private set; }
		public T3 Third { get; private set; }
	}
}
