/*
 * Checks GameModel's round state, events, enemy list, saved values and analytics lines through its
 * public static members. Both test classes derive from SceneTest, whose constructor empties the
 * scene and starts a round before each test. Tests run one at a time because GameModel, the scene
 * and PlayerPrefs are shared statics. Each test sets values, raises events through the Invoke
 * methods, and reads the results back or captures them from the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// GameModel and the engine stand-in are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene and a new round.
/// </summary>
public class SceneTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test.
	/// </summary>
	public SceneTest()
	{
		Application.LoadLevel("Test");
		GameModel.StartGame();
	}
}

public class GameModelTests : SceneTest
{
	[Fact]
	public void StartGameResetsTheRoundAndEventsReachListeners()
	{
		List<string> heard = new List<string>();
		GameModel.OnHealthChanged += () => heard.Add("health");
		GameModel.OnGetDamage += attack => heard.Add("damage " + attack);
		GameModel.OnKillEnemy += () => heard.Add("kill " + GameModel.Kills);
		GameModel.OnGameOver += () => heard.Add("over");
		GameModel.OnGameWin += () => heard.Add("win");
		GameModel.OnKillStickman += () => heard.Add("stickman");
		GameModel.OnKillZombie += () => heard.Add("zombie");
		GameModel.OnFriendlySpeech += () => heard.Add("speech");
		GameModel.Kills = 4;
		GameModel.TimeSurvived = 9;
		GameModel.Food = 0.2f;
		GameModel.ActiveWeapon = WeaponTypes.Pistol1;
		// A null entry puts one item in the list, so the count check below shows StartGame empties
		// it.
		GameModel.AddEnemy(null);

		GameModel.StartGame();

		Assert.Equal(new object[] { 1f, 1f, 0f, 0, WeaponTypes.None, 0 }, new object[] { GameModel.Health, GameModel.Food, GameModel.TimeSurvived, GameModel.Kills, GameModel.ActiveWeapon, GameModel.EnemiesList.Count });
		GameModel.DecreaseHealthByAttack(0.5f);
		// 1 - 0.5 + 0.7 = 1.2 is held at 1.
		GameModel.AddHealth(0.7f);
		Assert.Equal(1f, GameModel.Health);
		// 1 - 1.25 leaves -0.25, so starvation is not held at 0.
		GameModel.DecreaseHealthByStarvation(1.25f);
		Assert.Equal(-0.25f, GameModel.Health);
		// Food set above 1 reads back as 1.
		GameModel.Food = 1.5f;
		Assert.Equal(1f, GameModel.Food);
		GameModel.OnKillEnemyInvoke();
		GameModel.OnKillEnemyInvoke();
		GameModel.OnHealthChangedInvoke();
		GameModel.OnGameOverInvoke();
		GameModel.OnGameWinInvoke();
		GameModel.OnKillStickmanInvoke();
		GameModel.OnKillZombieInvoke();
		GameModel.OnFriendlySpeechInvoke();
		// The two damage entries come from the health calls above. The kill entries show Kills
		// counted up from 0 before each listener runs.
		Assert.Equal(new[] { "damage True", "damage False", "kill 1", "kill 2", "health", "over", "win", "stickman", "zombie", "speech" }, heard);
	}

	[Fact]
	public void CollectingAWeaponRefillsItsAmmoAfterTheListeners()
	{
		GameModel.Ammo = 3;
		string seen = null;
		GameModel.OnCollectWeapon += weapon => seen = weapon + " " + GameModel.Ammo + " " + GameModel.ActiveWeapon;

		GameModel.CollectWeaponInvoke(WeaponTypes.Pistol2);

		// Inside the listener, Ammo is still 3 and the weapon is still None, so both change only
		// after listeners run.
		Assert.Equal("Pistol2 3 None", seen);
		Assert.Equal(WeaponsModel.WeaponsMaxAmmoDict[WeaponTypes.Pistol2], GameModel.Ammo);
		Assert.Equal(WeaponTypes.Pistol2, GameModel.ActiveWeapon);
	}

	[Fact]
	public void SpawnedEnemiesAreListedUntilRemovedOrDestroyed()
	{
		for (int i = 0; i < 3; i++)
		{
			GameFactory.CreateEnemy(new Vector3(i, 0, 0));
		}
		EnemyBase[] enemies = GameModel.EnemiesList.ToArray();
		Assert.Equal(new[] { 0f, 1f, 2f }, enemies.Select(e => e.transform.position.x));

		// AddEnemy appends a second copy of enemies[0], and RemoveEnemy drops the first one,
		// leaving [1, 2, 0].
		GameModel.AddEnemy(enemies[0]);
		GameModel.RemoveEnemy(enemies[0]);
		Assert.Equal(new[] { enemies[1], enemies[2], enemies[0] }, GameModel.EnemiesList);
		UnityEngine.Object.Destroy(enemies[1].gameObject);
		UnityEngine.Object.Destroy(enemies[2].gameObject);
		// Destroyed enemies compare equal to null and are dropped, while the live one stays.
		GameModel.CleanEnemiesList();
		Assert.Equal(new[] { enemies[0] }, GameModel.EnemiesList);
	}

	[Fact]
	public void SavedValuesKeepTheirDefaultsAndRoundTrip()
	{
		// Keys never set give their default of 1.
		Assert.Equal(1, GameModel.LevelUnlocked);
		Assert.Equal(1, GameModel.AppLaunchCount);
		GameModel.LevelUnlocked = 4;
		GameModel.AppLaunchCount = 2;
		GameModel.HighScore = 12.5f;
		GameModel.StickmenKilled = 7;
		GameModel.ZombiesKilled = 9;
		GameModel.LoggedInstalledApp = true;
		GameModel.DifficultyModeSet = true;
		GameModel.IsEasyMode = false;
		// IsEasyMode false makes the name Hard.
		Assert.Equal(new object[] { 4, 2, 12.5f, 7, 9, true, true, "Hard" }, new object[] { GameModel.LevelUnlocked, GameModel.AppLaunchCount, GameModel.HighScore, GameModel.StickmenKilled, GameModel.ZombiesKilled, GameModel.LoggedInstalledApp, GameModel.DifficultyModeSet, GameModel.GetDifficultyName() });
		GameModel.IsEasyMode = true;
		Assert.Equal("Easy", GameModel.GetDifficultyName());

		Assert.Equal("v1.06 GooglePlay", GameModel.GameVersion);
		GameModel.IsAmazon = true;
		// The version suffix follows IsAmazon, so it is reset afterwards for later tests.
		Assert.Equal("v1.06 Amazon", GameModel.GameVersion);
		GameModel.IsAmazon = false;
		Assert.Equal(new[] { false, true, true }, new[] { GameModel.IsEnemy(0, 0), GameModel.IsEnemy(0, 1), GameModel.IsEnemy(2, 2) });
	}

	[Fact]
	public void AnalyticsEventsCarryVersionAndDifficulty()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		GameModel.IsEasyMode = true;
		GameModel.LogFlurryEvent("Death");
		GameModel.LogFlurryEventParams("Level", new Dictionary<string, string> { { "index", "3" } });
		GameModel.LogFlurryTimedEventStart("Round");
		GameModel.LogFlurryTimedEventEnd("Round");
		GameModel.IsEasyMode = false;
		// The console is restored before any assertion, so a failing check does not leave output
		// captured.
		Console.SetOut(console);

		// Only lines starting with Flurry are kept, dropping other console output.
		string[] events = output.ToString().Split(Environment.NewLine).Where(line => line.StartsWith("Flurry")).ToArray();
		Assert.Equal(new[]
		{
			"Flurry event: v1.06  ( Easy ) Death",
			"Flurry event: v1.06  ( Easy ) Level {index=3}",
			"Flurry event: v1.06  ( Easy ) Round (timed)",
			"Flurry event end: v1.06  ( Easy ) Round"
		}, events);
	}
}
