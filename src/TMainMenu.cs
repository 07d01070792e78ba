using UnityEngine;

/// <summary>
/// Main menu: normal play goes to the level screen, survival straight into a game.
/// </summary>
public class TMainMenu : MonoBehaviour {
	public void OnClickPlay()
	{
		GamePlay.STATIC_GAMETYPE = GameType.NORMAL;
		Application.LoadLevel("Level");
	}

	public void OnClickSurvival()
	{
		GamePlay.STATIC_GAMETYPE = GameType.SURVIVAL;
		Application.LoadLevel("GamePlay");
	}
}
