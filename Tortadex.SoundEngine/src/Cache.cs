using System;
using System.Collections;

namespace Tortadex.Utilities.Data
{
	/// <summary>
	/// A keyed store that holds at most a fixed number of elements.
	/// </summary>
	public class Cache : IEnumerable
	{
		private int mCapacity;
		private Hashtable mElements = new Hashtable();

		public Cache(int capacity)
		{
			mCapacity = capacity;
		}

		public object this[object key]
		{
			get { return mElements[key]; }
		}

		/// <summary>
		/// True while there is room under the capacity.
		/// </summary>
		public bool CanAddElement
		{
			get { return mElements.Count < mCapacity; }
		}

		public bool Contains(object key)
		{
			return mElements.Contains(key);
		}

		/// <summary>
		/// Throws when the cache is full or the key is already held.
		/// </summary>
		public void Add(object key, object value)
		{
			if (!CanAddElement)
				throw new InvalidOperationException("The cache is full.");
			mElements.Add(key, value);
		}

		public IDictionaryEnumerator GetEnumerator()
		{
			return mElements.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
