/*
 * Checks the rules that play rests on, calling them directly: star and level records, how mission
 * wave slots decode, table lookups, and which move and death each enemy picks. Private state is
 * read through the base class's Field reflection helper.
 */
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that play rests on.</summary>
public class RuleTests : GameTest
{
	static bool Star(int n) { return MadLevelProfile.GetLevelBoolean("Level 4", "star_" + n); }

	[Fact]
	public void StarsOnlyRiseAndALossSetsNone()
	{
		Play(4);
		// A loss sets no star and leaves MAXLEVE at 0.
		TLevel.tryToSetStars(false, 3);
		Assert.False(Star(1));
		Assert.Equal(0, TLevel.MAXLEVE.Get());
		TLevel.tryToSetStars(true, 1);
		Assert.True(Star(1) && !Star(2));
		TLevel.tryToSetStars(true, 2);
		Assert.True(Star(2) && !Star(3));
		TLevel.tryToSetStars(true, 3);
		// A lower count after 3 stars removes none of them, and a win raises MAXLEVE to this
		// level, 4.
		TLevel.tryToSetStars(true, 1);
		Assert.True(Star(1) && Star(2) && Star(3));
		Assert.Equal(4, TLevel.MAXLEVE.Get());
		Assert.True(MadLevelProfile.GetLevelBoolean("Level 4", "completed"));
	}

	[Fact]
	public void WaveSlotsDecodeTypeCountAndTime()
	{
		Play(0);
		// Slot n waits 5n seconds, the thousands digit gives the type and the rest gives the
		// count. So w1 = 2 is 2 of type 0 at 5 s, w3 = 1012 is 12 of type 1 at 15 s, and w30 =
		// 3001 is 1 of type 3 at 150 s.
		GamePlay.STATIC_MISSION = new st_mission { w1 = 2, w3 = 1012, w30 = 3001 };
		EnemyManager.I.LoadMisssion();
		Assert.Equal(new[] { (0, 2, 5f), (1, 12, 15f), (3, 1, 150f) }, EnemyManager.I.WAVES.Select(w => (w.type, w.number, w.time_out)));
	}

	[Fact]
	public void HelicopterAndPlaneWavesSpawnTheirOwnUnits()
	{
		Play(0);
		EnemyManager.I.AddWave(new waveinfo(2, 2, 0));
		EnemyManager.I.AddWave(new waveinfo(3, 1, 0));
		Assert.Equal(2, EnemyManager.I.LIST_TANK.Count(e => e is HeloCopter && e.ST_ENEMY.prefap == "helicopter"));
		Assert.Single(EnemyManager.I.LIST_TANK, e => e is Plane && e.HEARTH == 50);
	}

	[Fact]
	public void AnUnknownIdHasNoRow()
	{
		// Ids 8, 4 and 40 have no row while 108 has one, so table ids are not contiguous.
		Assert.Null(st_bulletTable.getst_bulletByID(8));
		Assert.Null(st_enemyTable.getst_enemyByID(4));
		Assert.Null(st_missionTable.getst_missionByID(40));
		Assert.NotNull(st_missionTable.getst_missionByID(108));
	}

	[Fact]
	public void SoldierRunsAtTwiceItsPaceAndDiesTowardItsLastStep()
	{
		Play(0);
		Soilder[] s = EnemyManager.I.LIST_SOILDER.Cast<Soilder>().ToArray();
		Vector3 from = s[0].transform.position;
		s[0].ChangeToRunLeft(5);
		s[1].ChangeToMoveLeft(5);
		Vector3 walkFrom = s[1].transform.position;
		Do("wait 1");
		Assert.Equal(EnemyStage.RUN_LEFT, s[0].ENEMYSTAGE);
		float run = Vector3.Distance(from, s[0].transform.position), walk = Vector3.Distance(walkFrom, s[1].transform.position);
		// Over the same second, the runner covers twice the walker's distance, to one decimal
		// place.
		Assert.Equal(2, run / walk, 1);
		s[0].ChangeToDie();
		s[1].ChangeToDie();
		s[2].ChangeToRunRight(5);
		s[2].ChangeToDie();
		// The death animation follows the last movement direction, and a soldier that only shot
		// picks die0, die1 or die2.
		Assert.Equal(new[] { "die_left", "die_left", "die_right" }, s.Select(e => Field<string>(e.ANIM, "state")));
		Soilder still = Spawn(EnemyType.SOILDER, new Vector3(0, 0, 500)) as Soilder;
		Do("wait 0.1");
		still.ChangeToShot();
		still.ChangeToDie();
		Assert.Matches("^die[012]$", Field<string>(still.ANIM, "state"));
	}

	[Fact]
	public void HelicopterRelocatesOutsideItsNearDistanceAtAnyHeight()
	{
		Play(0);
		HeloCopter h = (HeloCopter)Spawn(EnemyType.HELOCOPTER, new Vector3(0, 5000, 3000));
		Do("wait 0.1");
		for (int i = 0; i < 200; i++)
		{
			h.ChangeToMove();
			Vector3 target = Field<Vector3>(h, "MOVE_TARGET");
			// Even from height 5000, all 200 relocation targets lie at least NEAR_DISTANCE away
			// horizontally.
			Assert.True(Mathf.Sqrt(target.x * target.x + target.z * target.z) >= h.NEAR_DISTANCE);
		}
	}

	[Fact]
	public void TheGameIsLostOnlyOnce()
	{
		Play(0);
		GamePlay.SCORE = 30;
		GamePlay.I.Lose();
		GamePlay.SCORE = 90;
		GamePlay.I.Lose();
		// A second Lose shows no second ad and keeps the first score on the end screen.
		Assert.Equal(1, Said("(an interstitial ad would show here)"));
		Assert.Equal("SCORE: 30", GamePlay.I.endgame_text_SCORE.text);
	}
}
