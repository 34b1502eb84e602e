using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene from the game's classes, as the scene files would. One method a scene, named as the scene.
/// </summary>
public static partial class Scenes
{
	public static bool Build(string name)
	{
		MethodInfo method = typeof(Scenes).GetMethod(name, BindingFlags.Public | BindingFlags.Static);
		if (method == null || method.GetParameters().Length != 0)
		{
			return false;
		}
		method.Invoke(null, null);
		return true;
	}
}
