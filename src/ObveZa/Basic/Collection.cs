/*
 * Tells whether a generic collection is null or has no items.
 */
using System.Collections.Generic;

namespace ObveZa.Basic
{
	/// <summary>
	/// Collection helpers.
	/// </summary>
	public static class Collection
	{
		public static bool IsNullOrEmpty<T>(ICollection<T> collection)
		{
			return collection == null || collection.Count == 0;
		}
	}
}
