using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the start does, on its own saved data, and reads what it prints.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();
	readonly StringWriter console = new StringWriter();
	readonly TextWriter stdout = Console.Out;

	protected GameTest()
	{
		Console.SetOut(console);
		PlayerPrefs.FilePath = prefs;
		UnityEngine.Random.InitState(7);
		Input.touches = new Touch[0];
		Host.Setup();
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		File.Delete(prefs);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.True(Host.Command(c), c);
	}

	/// <summary>Opens a level and runs until its first wave, at 5 s, is in.</summary>
	protected static void Play(int level)
	{
		Do("play", "level " + level, "wait 5.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	/// <summary>How many printed lines are exactly this one since the test began or last forgot.</summary>
	protected int Said(string line)
	{
		return console.ToString().Split('\n').Count(l => l.Trim() == line);
	}

	protected void Forget()
	{
		console.GetStringBuilder().Clear();
	}

	protected static void Aim(float yaw, float pitch = 0)
	{
		MEControl.I.ROTATION = new Vector3(pitch, yaw, 0);
		MEControl.I.transform.localEulerAngles = MEControl.I.ROTATION;
	}

	protected static Enemy Spawn(EnemyType type, Vector3 pos)
	{
		return EnemyManager.I.AddAEnemy(st_enemyTable.getst_enemyByID((int)type).prefap, pos, type);
	}

	protected static T Field<T>(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(o);
		}
		throw new MissingFieldException(name);
	}

	protected static float Yaw(Vector3 v)
	{
		return Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg;
	}
}
