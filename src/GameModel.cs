/*
 * Holds the game's global state as static members: values for the current run (health, food, ammo,
 * kills, time), a list of live enemies, and settings and stats persisted in PlayerPrefs. Gameplay
 * code raises the static events through the matching *Invoke methods, and UI components subscribe
 * to them while enabled. StartGame resets the per-run values and the enemy list before each run.
 * The analytics helpers prefix every event name with the version and the current difficulty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using Object = System.Object;

public class GameModel
{
	public static int LevelIndex = 10;
	public static WeaponTypes ActiveWeapon;
	public static float Ammo;

	/// <summary>
	/// Health is a fraction where 1.0 is full. AddHealth caps it at 1.0, but the decrease methods
	/// subtract with no floor, so it can go below zero.
	/// </summary>
	private static float _health;
	private static float _food;
	
	public static StickmanController Player;

	public static int Kills;
	public static float TimeSurvived;

	public static bool NewHighScore;

	public static bool LoggedLaunchApp;

	public static int LevelIndexOld;

	public static bool IsAmazon;

	/// <summary>
	/// Created on demand by the add, remove and clean methods, and replaced with a new empty list
	/// by StartGame and ClearEnemiesStats.
	/// </summary>
	public static List<EnemyBase> EnemiesList;
	public static bool GodMode;

    public static int LevelAttempts;
	public static bool GameLevelsShowedAdOnDeath;

	public static int EnemyIndex;

	public const string HIGH_SCORE = "HIGH_SCORE";
	public const string LEVEL_UNLOCKED = "LEVEL_UNLOCKED";

	public const int LevelIndexMax = 15;

	public const string STICKMEN_KILLED = "STICKMEN_KILLED";
    public const string ZOMBIES_KILLED = "ZOMBIES_KILLED";

	public const string LOGGED_INSTALLED_APP = "LOGGED_INSTALLED_APP";

	public static string VERSION = "v1.06 ";
	private const string EASY_MODE = "EASY_MODE";
	private const string DIFFICULTY_MODE_SET = "DIFFICULTY_MODE_SET";
	private const string APP_LAUNCH_COUNT = "APP_LAUNCH_COUNT";

	public static string GetDifficultyName()
	{
		string difficulty = "Easy";
        if (!IsEasyMode)
		{
		    difficulty = "Hard";
		}
		return difficulty;
	}

	/// <summary>
	/// Returns false only when both indices are 0, so any other pair, such as (0,1) or (2,2),
	/// counts as hostile.
	/// </summary>
	public static bool IsEnemy(int index, int otherIndex)
	{
		if (index == 0 && otherIndex == 0)
		{
			return false;
		}
		return true;
	}

	public delegate void CollectWeaponAction(WeaponTypes weaponType);

	public static event CollectWeaponAction OnCollectWeapon;

	public delegate void GameAction();

	public static event GameAction OnHealthChanged;

    public delegate void DamageAction(bool attack);

	public static event DamageAction OnGetDamage;
	public static event GameAction OnKillEnemy;
	public static event GameAction OnGameOver;
	public static event GameAction OnGameWin;

	public static event GameAction OnKillStickman;
	public static event GameAction OnKillZombie;

	public static event GameAction OnFriendlySpeech;


	public static void AddEnemy(EnemyBase enemy)
	{
		if (null == EnemiesList)
		{
			EnemiesList = new List<EnemyBase>();
		}
		EnemiesList.Add(enemy);
	}

	public static void RemoveEnemy(EnemyBase enemy)
	{
		if (null == EnemiesList)
		{
			EnemiesList = new List<EnemyBase>();
		}
		EnemiesList.Remove(enemy);
	}

	public static void CleanEnemiesList()
	{
		if (null == EnemiesList)
		{
			EnemiesList = new List<EnemyBase>();
		}
		// Each RemoveAt shifts the later entries down one slot, so i steps back to check the entry
		// that moved into slot i; [a,null,null,b] becomes [a,b].
		for (int i = 0; i < EnemiesList.Count; i++)
		{
			if (EnemiesList[i] == null)
			{
				EnemiesList.RemoveAt(i);
				i--;
			}
		}
	}

	public static void ClearEnemiesStats()
	{
		EnemiesList = new List<EnemyBase>();
	}

	public static string GameVersion
	{
		get
		{
			string platform = "GooglePlay";
			if (IsAmazon)
			{
				platform = "Amazon";
			}
			// Gives "v1.06 GooglePlay" or "v1.06 Amazon", because the trailing space in VERSION
			// separates the two parts.
			return VERSION + platform;
		}
	}

	/// <summary>
	/// The persisted properties below read or write PlayerPrefs on every access. LevelUnlocked and
	/// AppLaunchCount default to 1 when nothing is stored, and the others default to 0 or false.
	/// </summary>
	public static int LevelUnlocked
	{
		get { return PlayerPrefs.GetInt(LEVEL_UNLOCKED, 1); }
		set { PlayerPrefs.SetInt(LEVEL_UNLOCKED, value); }
	}

	public static int AppLaunchCount
	{
		get { return PlayerPrefs.GetInt(APP_LAUNCH_COUNT, 1); }
		set { PlayerPrefs.SetInt(APP_LAUNCH_COUNT, value); }
	}

	public static float HighScore
	{
		get { return PlayerPrefs.GetFloat(HIGH_SCORE, 0); }
		set { PlayerPrefs.SetFloat(HIGH_SCORE, value); }
	}

	public static int StickmenKilled
	{
		get { return PlayerPrefs.GetInt(STICKMEN_KILLED, 0); }
		set { PlayerPrefs.SetInt(STICKMEN_KILLED, value); }
	}

    public static int ZombiesKilled
    {
        get { return PlayerPrefs.GetInt(ZOMBIES_KILLED, 0); }
        set { PlayerPrefs.SetInt(ZOMBIES_KILLED, value); }
    }

	public static bool LoggedInstalledApp
	{
		get { return PlayerPrefsX.GetBool(LOGGED_INSTALLED_APP, false); }
		set { PlayerPrefsX.SetBool(LOGGED_INSTALLED_APP, value); }
	}

	public static bool IsEasyMode
	{
		get { return PlayerPrefsX.GetBool(EASY_MODE, false); }
		set { PlayerPrefsX.SetBool(EASY_MODE, value); }
	}

	public static bool DifficultyModeSet
	{
		get { return PlayerPrefsX.GetBool(DIFFICULTY_MODE_SET, false); }
		set { PlayerPrefsX.SetBool(DIFFICULTY_MODE_SET, value); }
	}

	public static float Health
	{
		get { return _health; }
	}

	/// <summary>
	/// For example, 0.8 plus 0.5 gives 1.3, which is capped to 1.0. No event fires here, so callers
	/// raise OnHealthChangedInvoke themselves, as HealthPickup does.
	/// </summary>
	public static void AddHealth(float amount)
	{
		_health += amount;
		if (_health > 1.0f)
		{
			_health = 1.0f;
		}
	}

	/// <summary>
	/// Raises only OnGetDamage, with attack set to true, and not OnHealthChanged. The starvation
	/// variant behaves the same way but passes false.
	/// </summary>
	public static void DecreaseHealthByAttack(float amount)
	{
		_health -= amount;
		OnGetDamageInvoke(true);
	}

	public static void DecreaseHealthByStarvation(float amount)
	{
		_health -= amount;
		OnGetDamageInvoke(false);
	}

    public static float Food
    {
        get { return _food; }
        set
        {
            _food = value;
            if (_food > 1.0f)
            {
                _food = 1.0f;
            }
        }
    }

	/// <summary>
	/// Persistent stats such as HighScore and the kill totals are not touched here. Food goes
	/// through its setter, so its 1.0 cap applies.
	/// </summary>
	public static void StartGame()
	{
        ActiveWeapon = WeaponTypes.None;
		_health = 1.0f;
		Food = 1.0f;
		TimeSurvived = 0;
		Kills = 0;
		NewHighScore = false;
		EnemiesList = new List<EnemyBase>();
	}

	/// <summary>
	/// Listeners run before Ammo is refilled and ActiveWeapon set, so during the event they still see
	/// the old ammo and weapon. Throws if weaponType has no entry in WeaponsMaxAmmoDict.
	/// </summary>
	public static void CollectWeaponInvoke(WeaponTypes weaponType)
	{
		if (OnCollectWeapon != null)
		{
			OnCollectWeapon(weaponType);
		}
		Ammo = WeaponsModel.WeaponsMaxAmmoDict[weaponType];
		ActiveWeapon = weaponType;
	}

	public static void OnHealthChangedInvoke()
	{
		if (OnHealthChanged != null)
		{
			OnHealthChanged();
		}
	}

	public static void OnGetDamageInvoke(bool attack)
	{
		if (OnGetDamage != null)
		{
			OnGetDamage(attack);
		}
	}

	/// <summary>
	/// Kills is incremented before the listeners run, so they see the new count. LevelEnemySpawner
	/// also reads Kills to shorten its spawn delay.
	/// </summary>
	public static void OnKillEnemyInvoke()
	{
		Kills++;
		if (OnKillEnemy != null)
		{
			OnKillEnemy();
		}
	}

	public static void OnGameOverInvoke()
	{
		if (OnGameOver != null)
		{
			OnGameOver();
		}
	}

	public static void OnGameWinInvoke()
	{
		if (OnGameWin != null)
		{
			OnGameWin();
		}
	}

    public static void OnKillStickmanInvoke()
    {
        if (OnKillStickman != null)
        {
            OnKillStickman();
        }
    }

    public static void OnKillZombieInvoke()
    {
        if (OnKillZombie != null)
        {
            OnKillZombie();
        }
    }

    public static void OnFriendlySpeechInvoke()
    {
        if (OnFriendlySpeech != null)
        {
            OnFriendlySpeech();
        }
    }

    public static void LogFlurryEvent(string eventName)
    {
        // With difficulty Easy, "Died" becomes "v1.06  ( Easy ) Died", with two spaces, because
        // VERSION already ends with one.
        string eventNameFull = VERSION + " ( " + GetDifficultyName() + " ) " + eventName;
        Debug.Log("Log event = " + eventNameFull);
        FlurryAnalytics.logEvent(eventNameFull, false);
    }

    public static void LogFlurryEventParams(string eventName, Dictionary<string, string> paramsDict)
    {
        string eventNameFull = VERSION + " ( " + GetDifficultyName() + " ) " + eventName;
        Debug.Log("Log event = " + eventNameFull);
        FlurryAnalytics.logEvent(eventNameFull, paramsDict);
    }

    public static void LogFlurryTimedEventStart(string eventName)
    {
        string eventNameFull = VERSION + " ( " + GetDifficultyName() + " ) " + eventName;
        Debug.Log("Log event start= " + eventNameFull);
        FlurryAnalytics.logEvent(eventNameFull, true);
    }

    /// <summary>
    /// The name is built the same way as in the start method, so it matches the started event only
    /// if the difficulty setting has not changed in between.
    /// </summary>
    public static void LogFlurryTimedEventEnd(string eventName)
    {
        string eventNameFull = VERSION + " ( " + GetDifficultyName() + " ) " + eventName;
        Debug.Log("Log event end = " + eventNameFull);
        FlurryAnalytics.endTimedEvent(eventNameFull);
    }
}
