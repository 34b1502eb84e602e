using System;
using UnityEngine;

/// <summary>
/// The host's start: what the Unity player does. Loads Title, then runs frames and typed commands.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Engine.SceneBuilder = Scenes.Build;
		Application.LoadLevel("Title");
		Engine.Run(1f);
		Host.Settle();
		Console.WriteLine("type help for the commands");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Host.Execute(line))
			{
				break;
			}
			Host.Settle();
		}
		Engine.Quit();
	}
}
