/*
 * Drives the game through the same text commands a player's actions map to, one test per action,
 * then checks the loaded scene, static game state, printed lines and object positions. Each test
 * starts from the base class's fresh setup, with its own preferences file. Most tests call Play to
 * reach the gameplay scene just after the first wave and then issue more commands, whose effects
 * show in the GamePlay, MEControl and EnemyManager instances. Printed sound and page lines are
 * counted with Said, and Forget empties the capture so that later counts start from zero.
 */
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the player does, driven as the player drives it.</summary>
public class PlayTests : GameTest
{
	[Fact]
	public void MainMenuPicksNormalPlayOrSurvival()
	{
		Do("play");
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Equal(GameType.NORMAL, GamePlay.STATIC_GAMETYPE);
		Do("back", "survival", "wait 0.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(GameType.SURVIVAL, GamePlay.STATIC_GAMETYPE);
		// Survival opens a mission whose id lies between 10 and 39, sets its cannon shells to 100,
		// and shows 20 in TEXT_TENLUA.
		Assert.InRange(GamePlay.STATIC_MISSION.id, 10, 39);
		Assert.Equal(100, GamePlay.STATIC_MISSION.num_canon);
		Assert.Equal("20", MEControl.I.TEXT_TENLUA.text);
	}

	[Fact]
	public void LevelScreenOpensALevelOrGoesBack()
	{
		Play(3);
		Assert.Equal(3, GamePlay.STATIC_MISSION.id);
		Assert.Equal("Level 3", MadLevel.currentLevelName);
		// Escape opens the quit dialog and yes leaves to the Level screen, so back lands on the
		// main menu.
		Do("escape", "yes", "back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LockedLevelsOpenOnceTheDialogIsAccepted()
	{
		Do("play", "level 10");
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Equal("You must rate this game to unlock this level", TW.I.TEXT_YN.text);
		// Refusing leaves level 10 locked. Choosing it again and accepting opens the rating page
		// exactly once and stores IS_RATE as 1.
		Do("no", "level 10", "yes");
		Assert.Equal(1, Said("open URL: market://details?id=com.studio.example.shooter"));
		Assert.Equal(1, PlayerInfo.IS_RATE.Get());
		// Level 20 has its own gate, which opens another page when accepted. After that, choosing
		// level 20 again loads gameplay with no dialog.
		Do("level 20", "yes");
		Assert.Equal(1, Said("open URL: https://www.facebook.com/ExampleGameStudio"));
		Do("level 20");
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void MissionWavesSpawnAtTheirTimes()
	{
		// SCORE starts at 99 so the assert below shows that opening a mission resets it to 0.
		GamePlay.SCORE = 99;
		Do("play", "level 2", "wait 4.8"); // 3 soldiers, 1 tank, 3 soldiers at 5, 10 and 15 s
		Assert.Equal(0, GamePlay.SCORE);
		Assert.Equal((50, 10), (GamePlay.STATIC_MISSION.num_canon, GamePlay.STATIC_MISSION.num_rocket));
		Assert.Empty(EnemyManager.I.LIST_SOILDER);
		// At 4.8 s the first wave, due at 5 s, is not in yet; 0.3 s more crosses that time.
		Do("wait 0.3");
		Assert.Equal(3, EnemyManager.I.LIST_SOILDER.Count(e => e is Soilder));
		Assert.Empty(EnemyManager.I.LIST_TANK);
		Do("wait 5");
		Assert.True(EnemyManager.I.LIST_TANK.Single() is Tank);
		Assert.Equal(3, EnemyManager.I.LIST_SOILDER.Count);
		Assert.False(GamePlay.I.IS_LAST_WAVE);
		// At 15.1 s the third wave has arrived, bringing six soldiers, and only now is it flagged
		// as the last wave.
		Do("wait 5");
		Assert.Equal(6, EnemyManager.I.LIST_SOILDER.Count);
		Assert.True(GamePlay.I.IS_LAST_WAVE);
	}

	[Fact]
	public void JoystickAndTouchTurnTheGun()
	{
		Play(0);
		// Holding the stick fully right for 1 s turns the yaw into the 60 to 80 degree range. The
		// barrel's bearing from the gun agrees with ROTATION to one decimal place.
		Do("stick 100 0", "wait 1", "stick");
		float yaw = MEControl.I.ROTATION.y;
		Assert.InRange(yaw, 60, 80);
		Assert.Equal(yaw, Yaw(MEControl.I.nong_sung.position - MEControl.I.transform.position), 1);
		// A touch at x 940 lies 300 px right of the centre of the 1280 px screen, and 1 s of it
		// turns the gun 45 to 55 degrees. Touch control also hides the joystick.
		Do("control touch", "touch 940 360", "wait 1", "untouch");
		Assert.False(GamePlay.I.JOYSTICK.gameObject.activeSelf);
		Assert.InRange(MEControl.I.ROTATION.y - yaw, 45, 55);
		yaw = MEControl.I.ROTATION.y;
		// A touch at (1180, 120), near the top right corner of the screen, leaves the yaw
		// unchanged.
		Do("touch 1180 120", "wait 1", "untouch");
		Assert.Equal(yaw, MEControl.I.ROTATION.y);
	}

	[Fact]
	public void HoldingFiresAtTheGunsIntervalAndTheCannonSpendsAmmo()
	{
		Play(0);
		Aim(30);
		// A 0.95 s hold gives five normal shots, and the extra second after release adds none.
		Do("hold", "wait 0.95", "release", "wait 1");
		Assert.Equal(5, Said("sound: shot_normal"));
		Forget();
		Bullet shot = Engine.FindAll<Bullet>().First();
		// The bullet's bearing from the world origin matches the 30 degree aim to one decimal
		// place.
		Assert.Equal(30, Yaw(shot.transform.position), 1);
		Do("gun");
		Assert.Equal("50", MEControl.I.TEXT_DAN.text);
		Assert.True(MEControl.I.TEXT_DAN.gameObject.activeSelf);
		// With only 2 cannon shells, 3 s of holding fires twice and stops at 0. Switching guns
		// again then hides the ammo text.
		GamePlay.STATIC_MISSION.num_canon = 2;
		Do("hold", "wait 3", "release");
		Assert.Equal(2, Said("sound: shot_canon"));
		Assert.Equal("0", MEControl.I.TEXT_DAN.text);
		Do("gun");
		Assert.False(MEControl.I.TEXT_DAN.gameObject.activeSelf);
	}

	[Fact]
	public void RocketHomesOnTheEnemyNearestTheBarrel()
	{
		Play(1);
		Do("wait 5");
		Enemy far = EnemyManager.I.LIST_TANK[0], near = EnemyManager.I.LIST_TANK[1];
		// The far tank is 0.35 rad (about 20 degrees) off the aim at range 500. The near one is
		// 0.15 rad (about 8.6 degrees) off at range 600. So "nearest" here means the smallest
		// angle from the barrel, not the shortest distance.
		far.transform.position = new Vector3(500 * Mathf.Sin(0.35f), 10, 500 * Mathf.Cos(0.35f));
		near.transform.position = new Vector3(600 * Mathf.Sin(0.15f), 10, 600 * Mathf.Cos(0.15f));
		Aim(0);
		Do("rocket");
		Assert.Equal("9", MEControl.I.TEXT_TENLUA.text);
		Assert.Same(near, Engine.FindAll<Bullet>().Single().CURRENT_ENEMY);
		Do("wait 4");
		// A destroyed object compares equal to null, and killing the tank adds 50 to the score.
		Assert.True(near == null);
		Assert.False(far == null);
		Assert.Equal(50, GamePlay.SCORE);
	}

	[Fact]
	public void BulletsAndShellsKillEnemies()
	{
		Play(0);
		Enemy[] s = EnemyManager.I.LIST_SOILDER.ToArray();
		// A soldier 150 straight ahead dies from one tap, adding 10 to the score and playing
		// exactly one of three death sounds.
		s[0].transform.position = new Vector3(0, 6, 150);
		Aim(0);
		Do("hold", "release", "wait 1");
		Assert.Equal(EnemyStage.DIE, s[0].ENEMYSTAGE);
		Assert.Equal(10, GamePlay.SCORE);
		Assert.Equal(1, Said("sound: soldead1") + Said("sound: soldead0") + Said("sound: soldead2"));
		s[1].transform.position = new Vector3(0, 6, 100);
		s[2].transform.position = new Vector3(100, 6, 100);
		Do("gun");
		// A pitch of atan2(5, 60), about 4.8 degrees, brings the shell down on s[1], 100 ahead.
		// Its explosion spares s[2], 100 to the side, and is gone within 0.5 s.
		Aim(0, Mathf.Atan2(5, 60) * Mathf.Rad2Deg);
		Do("hold", "release", "wait 0.3");
		Assert.Equal(EnemyStage.DIE, s[1].ENEMYSTAGE);
		Assert.NotEqual(EnemyStage.DIE, s[2].ENEMYSTAGE);
		Assert.Single(Engine.FindAll<Transform>(), t => t.name == "explode");
		Do("wait 0.5");
		Assert.DoesNotContain(Engine.FindAll<Transform>(), t => t.name == "explode");
	}

	[Fact]
	public void EnemiesMoveInAndFire()
	{
		Play(0);
		Enemy soldier = EnemyManager.I.LIST_SOILDER[0];
		soldier.transform.position = new Vector3(0, 6, 150);
		Do("wait 6");
		// A soldier starting 150 out comes within 140 horizontally in 6 s, and its fire lowers
		// HEARTH below 1000.
		Assert.True(new Vector2(soldier.transform.position.x, soldier.transform.position.z).magnitude < 140);
		Assert.True(MEControl.I.HEARTH < 1000);
		// The soldiers are removed so that each later loss of health comes only from the unit
		// spawned in the loop.
		foreach (Enemy e in EnemyManager.I.LIST_SOILDER) Object.Destroy(e.gameObject);
		var units = new (EnemyType type, Vector3 pos, string hit)[] {
			(EnemyType.TANK, new Vector3(450, 10, 0), "sound: hit_shell"),
			(EnemyType.HELOCOPTER, new Vector3(0, 40, 500), "sound: hit_shell"),
			(EnemyType.PLANE, new Vector3(0, 70, 1000), "sound: hit_missile") };
		foreach (var unit in units)
		{
			Enemy e = Spawn(unit.type, unit.pos);
			int hearth = MEControl.I.HEARTH;
			Forget();
			Do("wait 10");
			Assert.True(Vector3.Distance(unit.pos, e.transform.position) > 20, unit.type + " moved");
			Assert.True(Said(unit.hit) > 0, unit.type + " fired");
			Assert.True(MEControl.I.HEARTH < hearth);
			if (unit.type == EnemyType.PLANE) Assert.True(e.transform.position.z < 0, "the plane crossed");
			Object.Destroy(e.gameObject);
			// Leftover bullets are destroyed so they cannot hit during the next unit's 10 s.
			foreach (Bullet b in Engine.FindAll<Bullet>()) Object.Destroy(b.gameObject);
		}
	}

	[Fact]
	public void HitsDrainHealthUntilTheGameIsLost()
	{
		Play(1);
		Do("wait 1");
		Enemy tank = EnemyManager.I.LIST_TANK[0];
		// One cannon shell fired from (0, 6, 100) takes 20 health, 1000 to 980, which shows as a
		// 0.98 fill.
		BulletManager.I.AddBulletEnemy(tank, GunType.CANON, new Vector3(0, 6, 100));
		Do("wait 1");
		Assert.Equal(980, MEControl.I.HEARTH);
		Assert.Equal(0.98f, MEControl.I.IMAGE_HEARTH.fillAmount, 3);
		Assert.Equal(1, Said("sound: hit_shell"));
		// With 10 health left, the next 20 point hit loses the game, and the score of 40 is saved
		// as the best.
		MEControl.I.HEARTH = 10;
		GamePlay.SCORE = 40;
		BulletManager.I.AddBulletEnemy(tank, GunType.CANON, new Vector3(0, 6, 100));
		Do("wait 1");
		Assert.Equal("YOU LOSE", GamePlay.I.endgame_text1.text);
		Assert.Equal("SCORE: 40", GamePlay.I.endgame_text_SCORE.text);
		Assert.Equal("BEST: 40", GamePlay.I.endgame_text_SCORE_best.text);
		Assert.Equal(40, PlayerInfo.SCORE_BEST.Get());
	}

	[Fact]
	public void ClearingTheLastWaveWinsWithStarsForHealthLeft()
	{
		Play(0);
		// After both waves are in at 10 s, killing all six soldiers scores 60. Ending with 500 of
		// 1000 health earns star 2 but not star 3.
		MEControl.I.HEARTH = 500;
		Do("wait 10");
		foreach (Enemy e in EnemyManager.I.LIST_SOILDER.ToArray()) e.ChangeToDie();
		Assert.Equal(60, GamePlay.SCORE);
		Do("wait 7");
		Assert.Equal("YOU WIN", GamePlay.I.endgame_text1.text);
		Assert.Equal(GameStage.ENDGAME, GamePlay.GAMESTAGE);
		Assert.Equal(60, PlayerInfo.SCORE_BEST.Get());
		Assert.True(MadLevelProfile.GetLevelBoolean("Level 0", "star_2"));
		Assert.False(MadLevelProfile.GetLevelBoolean("Level 0", "star_3"));
	}

	[Fact]
	public void SurvivalGoesOnToANewMissionInsteadOfWinning()
	{
		Do("survival", "wait 0.1");
		// Zeroing cannon shells on every survival mission shows that the next mission gets 100 set
		// when it loads. Mission 0 swaps in a known, short wave list.
		for (int id = 10; id < 40; id++) st_missionTable.getst_missionByID(id).num_canon = 0;
		GamePlay.STATIC_MISSION = st_missionTable.getst_missionByID(0); // 3 soldiers at 5 s, 3 at 10 s
		EnemyManager.I.LoadMisssion();
		Do("wait 10.1");
		foreach (Enemy e in EnemyManager.I.LIST_SOILDER.ToArray()) e.ChangeToDie();
		Do("wait 6");
		Assert.Equal(1, Said("loading new mission"));
		Assert.False(GamePlay.I.endgame.activeSelf);
		Assert.Equal(100, GamePlay.STATIC_MISSION.num_canon);
		Assert.Same(GamePlay.STATIC_MISSION, EnemyManager.ST_MISSION);
		Do("wait 3");
		// Three seconds later there is still only one such line, so the switch happens once per
		// cleared mission.
		Assert.Equal(1, Said("loading new mission"));
	}

	[Fact]
	public void QuittingLeavesToLevelInNormalPlayAndToMainMenuInSurvival()
	{
		Play(0);
		// Quitting leads to different places: the Level screen from normal play, the main menu
		// from survival. After a loss, ok returns to the Level screen.
		Do("escape");
		Assert.Equal("Do you want to quit this game?", TW.I.TEXT_YN.text);
		Do("yes");
		Assert.Equal("Level", Application.loadedLevelName);
		Do("back", "survival", "wait 0.1", "escape", "yes");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Do("play", "level 0", "wait 0.1");
		GamePlay.I.Lose();
		Do("ok");
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void LinkButtonsOpenTheirPages()
	{
		Play(0);
		Do("rate", "face", "web");
		Assert.Equal(1, Said("open URL: market://details?id=com.studio.example.shooter"));
		Assert.Equal(1, Said("open URL: https://www.facebook.com/ExampleGameStudio"));
		Assert.Equal(1, Said("open URL: http://www.studio.example"));
	}

	[Fact]
	public void ProgressReadsBackFromTheSavedFile()
	{
		Do("play", "level 10", "yes", "back");
		Play(5);
		TLevel.tryToSetStars(true, 3);
		GamePlay.SCORE = 70;
		GamePlay.I.Lose();
		// The setter drops the cached values, so pointing at an unused file reads 0. Switching
		// back rereads the saved file, proving that the unlock, stars, loss and best score were
		// all written to it.
		PlayerPrefs.FilePath = prefs + ".other";
		Assert.Equal(0, PlayerInfo.SCORE_BEST.Get());
		PlayerPrefs.FilePath = prefs;
		Assert.Equal(70, PlayerInfo.SCORE_BEST.Get());
		Assert.Equal(1, PlayerInfo.IS_RATE.Get());
		Assert.Equal(5, TLevel.MAXLEVE.Get());
		Assert.True(MadLevelProfile.GetLevelBoolean("Level 5", "star_3"));
	}
}
