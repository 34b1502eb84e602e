using UnityEngine;

/// <summary>
/// The iTween samples: a cube turning back and forth, a sphere moving back and forth, and the info text.
/// </summary>
public static partial class Scenes
{
	public static void iTweenSample()
	{
		Engine.Add<RotateSample>("Cube");
		Engine.Add<MoveSample>("Sphere");
		Engine.Add<SampleInfo>("SampleInfo");
	}
}
