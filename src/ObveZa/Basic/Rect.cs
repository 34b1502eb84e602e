using UnityEngine;

namespace ObveZa.Basic
{
	/// <summary>
	/// Dummy Rect class.
	/// Usually, this class is used as global temporary buffer.
	/// </summary>
	public static class Rect
	{
		/// <summary>
		/// Dummy Rect class.
		/// Usually, this class is used as global temporary buffer.
		/// </summary>
		public static UnityEngine.Rect temporary;
	}
}
