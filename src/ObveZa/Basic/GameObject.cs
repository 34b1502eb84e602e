/*
 * A static helper passes any Unity object straight to UnityEngine.Object.Destroy.
 */
using UnityEngine;

namespace ObveZa.Basic
{
	/// <summary>
	/// GameObject helpers.
	/// </summary>
	public static class GameObject
	{
		public static void Destroy(UnityEngine.Object obj)
		{
			UnityEngine.Object.Destroy(obj);
		}
	}
}
