using UnityEngine;

/// <summary>
/// Links out of the game.
/// </summary>
public class TI {
	public static void ClickRate()
	{
		Application.OpenURL("market://details?id=com.studio.example.shooter");
	}

	public static void ClickFace()
	{
		Application.OpenURL("https://www.facebook.com/ExampleGameStudio");
	}
}
