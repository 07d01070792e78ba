/*
 * Runs one play session: Awake sets the mission's cannon and rocket counts for the current game
 * type, and Start resets the score and stage and starts a once-per-second win check. The static
 * fields outlive scene loads and are shared with the enemy classes, which add to SCORE when they
 * die. Win and Lose show the end panel and save the best score; the ENDGAME stage makes that
 * happen at most once. Survival instead loops: each win loads a new random mission into
 * EnemyManager. OnClickEndGameOK loads the next scene.
 */
using UnityEngine;
using System.Collections;

public enum GameType{
	NORMAL,
	SURVIVAL
}
public enum GameControlType{
	NORMAL,
	JOYSTICK
}
public enum GameStage{
	PLAYING,
	ENDGAME
}

public class GamePlay : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it is only valid once this object has woken up.
	/// </summary>
	public static GamePlay I;
	/// <summary>
	/// Static, so it keeps its value across Application.LoadLevel and is the mission that the next
	/// Awake changes.
	/// </summary>
	public static st_mission STATIC_MISSION = st_missionTable.getst_missionByID (108);
	public static GameType STATIC_GAMETYPE = GameType.NORMAL;
	public static GameControlType STATIC_GAMECONTROLTYPE = GameControlType.JOYSTICK;

	/// <summary>
	/// auto_check_win looks for a win only while this is true, and a survival Win sets it back to
	/// false.
	/// </summary>
	public bool IS_LAST_WAVE;

	/// <summary>
	/// Once it is ENDGAME, Win in normal mode and Lose do nothing, which stops the end panel and
	/// best-score save from running twice.
	/// </summary>
	public static GameStage GAMESTAGE = GameStage.PLAYING;
	public TJoyStick JOYSTICK;

	public GameObject endgame;
	public UnityEngine.UI.Text endgame_text1;
	public UnityEngine.UI.Text endgame_text_SCORE;
	public UnityEngine.UI.Text endgame_text_SCORE_best;
	/// <summary>
	/// Enemy ChangeToDie methods add ST_ENEMY.score here; Start resets it to 0 each session.
	/// </summary>
	public static int SCORE = 0;
	void Awake()
	{
		IS_LAST_WAVE = false;
		I = this;

		// Random.Range with int arguments excludes the maximum, so survival picks a mission ID
		// from 10 to 39.
		if (GamePlay.STATIC_GAMETYPE == GameType.SURVIVAL) {
			GamePlay.STATIC_MISSION = st_missionTable.getst_missionByID(UnityEngine.Random.Range(10,40));
			GamePlay.STATIC_MISSION.num_canon = 100;
			GamePlay.STATIC_MISSION.num_rocket = 20;
				} else {
			GamePlay.STATIC_MISSION.num_canon = 50;
			GamePlay.STATIC_MISSION.num_rocket = 10;
				}
	}
	/// <summary>
	/// The coroutine's first check comes one second later, after the stage and score below are
	/// already reset.
	/// </summary>
	void Start () {
		StartCoroutine (auto_check_win ());
		GAMESTAGE = GameStage.PLAYING;
		SetGameCOntrol (STATIC_GAMECONTROLTYPE);
		SCORE = 0;
		SoundTheme.SetStop ();
				
	}
	/// <summary>
	/// Stores the type statically so later scenes start with the same control mode; JOYSTICK must
	/// be assigned in the inspector.
	/// </summary>
	public void SetGameCOntrol(GameControlType type)
	{
		STATIC_GAMECONTROLTYPE = type;
		switch (STATIC_GAMECONTROLTYPE) {
				case GameControlType.NORMAL:
						JOYSTICK.gameObject.SetActive (false);
						break;

				case GameControlType.JOYSTICK:
						JOYSTICK.gameObject.SetActive (true);
						break;
				}
	}
	void Update () {
		// Escape asks for confirmation; only the yes callback acts, and it ends the session like
		// the end-panel OK button.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			TW.I.AddWarningYN(string.Empty,"Do you want to quit this game?",onclickyes,null);
		}
	}
	public void onclickyes()
	{
		OnClickEndGameOK ();
	}
	/// <summary>
	/// A win happens only when IS_LAST_WAVE is set and no Enemy component is found under
	/// EnemyManager. A dying enemy still counts until its delayed Destroy removes it.
	/// </summary>
	IEnumerator auto_check_win()
	{
		while (true) {
						yield return new WaitForSeconds (1);
			if (IS_LAST_WAVE) {
								Enemy enemies = EnemyManager.I.GetComponentInChildren<Enemy> ();
								if (enemies == null) {
										Win ();
								}
						}
				}
	}
	public void Win()
	{
		// Survival never shows the end panel here; it shows an interstitial, rolls a new mission
		// with 100 cannon and 20 rocket, and reloads enemies.
		if (GamePlay.STATIC_GAMETYPE == GameType.SURVIVAL) {

						TAdMobBanner.TryToShow_AdmobInterstitialAd (60);
						STATIC_MISSION = st_missionTable.getst_missionByID(UnityEngine.Random.Range(10,40));
						STATIC_MISSION.num_canon = 100;
						STATIC_MISSION.num_rocket = 20;
						IS_LAST_WAVE = false;
			EnemyManager.I.LoadMisssion ();
						Debug.Log("loading new mission");
				} else if (GAMESTAGE != GameStage.ENDGAME) {

						Debug.Log ("WIN");
						GAMESTAGE = GameStage.ENDGAME;
						endgame.SetActive (true);
						endgame_text1.text = "YOU WIN";
						endgame_text_SCORE.text = "SCORE: " + GamePlay.SCORE;
						// The best score is only saved when it is beaten, and the label always
						// shows the stored value.
						if (GamePlay.SCORE > PlayerInfo.SCORE_BEST.Get ()) {
								PlayerInfo.SCORE_BEST.SetAndSave (GamePlay.SCORE);
						}
						endgame_text_SCORE_best.text = "BEST: " + PlayerInfo.SCORE_BEST.Get ();
			// Stars come from remaining health. With HEARTH_MAX 100, HEARTH 50 is below 60 so it
			// gives 2 stars, and HEARTH 20 is also below 30 so it gives 1.
			int numstar = 3;
			if(MEControl.I.HEARTH < (MEControl.I.HEARTH_MAX *0.6f))
			{
				numstar = 2;
			}
			if(MEControl.I.HEARTH < (MEControl.I.HEARTH_MAX *0.3f))
			{
				numstar = 1;
			}
			TLevel.tryToSetStars(true,numstar);
				}
	}

	/// <summary>
	/// The log runs on every call, but the ad, panel and score save only run the first time.
	/// </summary>
	public void Lose()
	{
		Debug.Log ("LOSE");
		if (GAMESTAGE != GameStage.ENDGAME) {
			
				TAdMobBanner.TryToShow_AdmobInterstitialAd (60);

			
				GAMESTAGE = GameStage.ENDGAME;
				endgame.SetActive (true);
				endgame_text1.text = "YOU LOSE";
				endgame_text_SCORE.text = "SCORE: " + GamePlay.SCORE;
			if (GamePlay.SCORE > PlayerInfo.SCORE_BEST.Get ()) {
				PlayerInfo.SCORE_BEST.SetAndSave (GamePlay.SCORE);
			}
			endgame_text_SCORE_best.text = "BEST: " + PlayerInfo.SCORE_BEST.Get ();
					}
	}
	/// <summary>
	/// Normal mode returns to the "Level" scene and survival returns to "MainMenu".
	/// </summary>
	public void OnClickEndGameOK()
	{
		if (GamePlay.STATIC_GAMETYPE == GameType.NORMAL) {
			Application.LoadLevel ("Level");
				} else {
					Application.LoadLevel("MainMenu");
					}
	}
}
