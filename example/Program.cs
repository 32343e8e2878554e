// Plays Unity's part for one survival round: builds the scene from the real scripts through the
// engine stand-in, does what the rest of the game would, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Destroys every object left in Host.Scene and records the level name, so the round is built from
// an empty scene by the calls that follow.
Application.LoadLevel("Survival");
// Made first and tagged Player. Host.Make sends Awake at once, so GameModel.Player is already set
// when each later script gets its own Awake and OnEnable.
StickmanController player = Host.Make<StickmanController>("Player", null, "Player");
player.transform.position = new Vector3(3, 0, 0);
// This collider is what Host.Trigger hands to the pickup and the button. Its tag comes from the
// player's object, so it reads Player.
Collider playerBody = player.gameObject.AddComponent<Collider>();
// Field initializers make the bars, panels and texts first, then the constructor wires GameOverUI
// and GameUIView to them.
SurvivalHud hud = new SurvivalHud();
Host.Make<GameTextsEffects>("KillTexts");
// Host.Make copies each anonymous property into the field of the same name declared on that
// component's class. A name with no such field leaves the FieldInfo null, and setting it throws.
HealthPickup pickup = Host.Make<HealthPickup>("HealthPickup", new { _heart = Host.Make<Animator>("Heart") });
HealthSpawner healthSpawner = Host.Make<HealthSpawner>("HealthSpawner", new { _health = pickup.gameObject });
// The parent link and position are set after both objects already got Awake and OnEnable, so only
// Start and later messages see them.
pickup.transform.parent = healthSpawner.transform;
pickup.transform.position = new Vector3(5, 0, 0);
LevelEnemySpawner enemySpawner = Host.Make<LevelEnemySpawner>("EnemySpawner", new { _camera = Host.Make<Camera>("Camera") });
enemySpawner.transform.position = new Vector3(20, 0, 20);
Host.Make<LavaBall>("LavaBall").transform.position = new Vector3(-8, 3, 0);
Animator gateAnimator = Host.Make<Animator>("GateAnimator");
Renderer red = Host.Make<Renderer>("ButtonRed");
Renderer green = Host.Make<Renderer>("ButtonGreen");
// The button holds the gate's activator, its sound and both renderers, which the button step reads
// back after the trigger.
SceneButton button = Host.Make<SceneButton>("Button", new
{
	_button = Host.Make<Animator>("ButtonAnimator"),
	_activator = Host.Make<GateActivator>("Gate", new { _animator = gateAnimator }),
	_audio = Host.Make<AudioSource>("ButtonSound"),
	_rendererRed = red,
	_rendererGreen = green
});
Host.Make<GameRestartTrigger>("RestartTrigger");
LookAtStickman sign = Host.Make<LookAtStickman>("Sign");
sign.transform.position = new Vector3(0, 0, -6);
tk2dTextMesh signText = Host.Make<tk2dTextMesh>("SignText");
Host.Make<SetRandomTextTk2d>("RandomSign", new { _textMesh = signText, _texts = new[] { "Run!", "Keep out", "Zombies ahead" }, _renderer = Host.Make<Renderer>("SignRenderer") });
// The Animator is added after SetRandomWeaponAnimationTime got Awake and OnEnable. It exists by
// the first Host.Frame, which sends Start to each script not yet started.
Animator weaponFloat = Host.Make<SetRandomWeaponAnimationTime>("FloatingWeapon").gameObject.AddComponent<Animator>();

// Resets the round before the HUD is shown: health and food 1, time 0, no weapon and an empty
// enemy list, as the model tests check.
GameModel.StartGame();
hud.View.SetGameUI();
hud.View.UpdateTimeSurvived();
// This first frame sends Start to every script built above, then Update to the enabled ones on
// active objects.
Host.Frame(0.02f);
Show("Round starts");
Console.WriteLine("  sign \"" + signText.committedText + "\" turned to " + sign.transform.eulerAngles + ", weapon plays " + weaponFloat.playing + " at " + weaponFloat.normalizedTime.ToString("0.00"));

// Health goes from 1 to 0.4. The next call raises the health event, after which the HUD test finds
// the bar at the new value.
GameModel.DecreaseHealthByAttack(0.6f);
GameModel.OnHealthChangedInvoke();
Show("The player is hit");

// Sends OnTriggerEnter to each component on the pickup's object. The last object in Host.Scene is
// then expected to be the PickupEffect it spawns, as the HUD test finds one.
Host.Trigger(pickup, playerBody);
Show("The player takes the health pickup: pickup shown " + pickup.gameObject.activeSelf + ", " + Host.Scene.Last().name + " at " + Host.Scene.Last().transform.position);

Host.Trigger(button, playerBody);
Show("The player steps on the button: gate plays " + gateAnimator.playing + ", red " + red.enabled + ", green " + green.enabled);

// Collecting sets Ammo to the pistol's maximum of 12 once listeners have run. Three shots leave 9,
// shown as 9 / 12 = 0.75 after the next frame.
GameModel.CollectWeaponInvoke(WeaponTypes.Pistol1);
GameModel.Ammo -= 3;
Host.Frame(0.02f);
Show("The player collects a pistol and fires 3 shots");

// Everything in the scene now counts as seen, so Survive prints only objects that appear while
// time runs.
HashSet<GameObject> seen = new HashSet<GameObject>(Host.Scene);
// Food falls by 0.002 for each 0.1 s step, about 0.7 over 35 s.
Survive(35);
Show("35 seconds survived");

// A copy is walked because the frames inside Survive run every script's Update, and
// GameFactory.CreateEnemy adds to this list.
foreach (EnemyBase enemy in GameModel.EnemiesList.ToList())
{
	// Destroying marks the enemy, but it stays in EnemiesList until CleanEnemiesList drops it.
	// Show's e != null already counts it as gone.
	UnityEngine.Object.Destroy(enemy.gameObject);
	// Each kill raises the enemy and stickman events and counts a stickman, so the stickmen label
	// rises by one per enemy.
	GameModel.OnKillEnemyInvoke();
	GameModel.StickmenKilled++;
	GameModel.OnKillStickmanInvoke();
	Survive(0.5f);
}
GameModel.CleanEnemiesList();
Show("The player kills every enemy in quick succession");
Survive(8);
Show("8 seconds more");

// Subtracting the whole current health leaves exactly 0. Starvation is not held at 0, as the model
// test's -0.25 shows.
GameModel.DecreaseHealthByStarvation(GameModel.Health);
GameModel.OnHealthChangedInvoke();
// The comparison is strict, so a time equal to the old high score is no new record.
GameModel.NewHighScore = GameModel.TimeSurvived > GameModel.HighScore;
if (GameModel.NewHighScore)
{
	GameModel.HighScore = GameModel.TimeSurvived;
}
GameModel.OnGameOverInvoke();
GameModel.LogFlurryEvent("Death");
// Showing the game-over panel fills its seconds, high score, record mark and levels texts, which
// are printed below.
hud.View.SetGameOverUI();
Host.Frame(0.02f);
Show("Game over");
Console.WriteLine("  " + hud.Seconds.text + " | " + hud.HighScore.text + " | new record " + hud.NewRecord.activeSelf + " | " + hud.Levels.text);

// Runs frames of 0.1 s while the round's time goes on, as the game's own controller would, and
// prints what appears.
void Survive(float seconds)
{
	// Time is summed in 0.1 float steps, so rounding can give one step more or fewer than seconds
	// / 0.1.
	for (float time = 0; time < seconds; time += 0.1f)
	{
		GameModel.TimeSurvived += 0.1f;
		GameModel.Food -= 0.002f;
		hud.View.UpdateTimeSurvived();
		Host.Frame(0.1f);
		// seen.Add returns true only the first time an object is met, so each new object prints
		// once. ToList runs the filter before printing.
		foreach (GameObject spawned in Host.Scene.Where(seen.Add).ToList())
		{
			Console.WriteLine("  at " + GameModel.TimeSurvived.ToString("0.0") + " s: " + spawned.name + " at " + spawned.transform.position);
		}
	}
}

void Show(string step)
{
	Console.WriteLine(step);
	// Text.text is null until the first UpdateTimeSurvived, hence the ?., and its line break is
	// flattened. Only active panels are named, and destroyed enemies are not counted.
	Console.WriteLine("  health " + hud.Health.value.ToString("0.00") + (hud.Health.fillRect.gameObject.activeSelf ? "" : " (empty)")
		+ ", food " + (hud.Food.gameObject.activeSelf ? hud.Food.value.ToString("0.00") : "hidden")
		+ ", ammo " + hud.Ammo.value.ToString("0.00") + (hud.Ammo.gameObject.activeSelf ? "" : " (bar hidden)")
		+ ", shoot button " + (hud.Shoot.activeSelf ? "shown" : "hidden") + ", stickmen " + hud.Stickmen.text + ", zombies " + hud.Zombies.text
		+ ", " + hud.Time.text?.Replace(Environment.NewLine, " ") + ", panel " + string.Join(" ", new[] { hud.Game, hud.Over.gameObject, hud.Pause }.Where(p => p.activeSelf).Select(p => p.name))
		+ ", enemies " + GameModel.EnemiesList.Count(e => e != null));
}

/// <summary>
/// The survival HUD as its scene holds it: bars, panels, texts, the speech image and animator, two
/// kill labels, and the game-over panel with its GameOverUI.
/// </summary>
public class SurvivalHud
{
	public readonly Slider Health = Host.Make<Slider>("HealthBar");
	public readonly Slider Food = Host.Make<Slider>("FoodBar");
	public readonly Slider Ammo = Host.Make<Slider>("AmmoBar");
	public readonly GameObject FoodEmpty = new GameObject("FoodBarEmpty");
	public readonly GameObject Game = new GameObject("UIGame");
	public readonly GameObject Pause = new GameObject("UIGamePause");
	public readonly GameObject Shoot = new GameObject("ShootButton");
	public readonly GameObject Privacy = new GameObject("BannerPrivacy");
	public readonly Text Time = Host.Make<Text>("TimeSurvived");
	public readonly Text Version = Host.Make<Text>("Version");
	public readonly Text Stickmen = Host.Make<Text>("StickmenKills");
	public readonly Text Zombies = Host.Make<Text>("ZombieKills");
	public readonly Text Seconds = Host.Make<Text>("Seconds");
	public readonly Text HighScore = Host.Make<Text>("HighScore");
	public readonly Text Levels = Host.Make<Text>("PlayLevels");
	public readonly GameObject NewRecord = new GameObject("NewRecord");
	public readonly Animator Speech = Host.Make<Animator>("FriendlySpeech");
	public readonly Image SpeechImage = Host.Make<Image>("FriendlySpeechImage");
	/// <summary>
	/// Set in the constructor, after the field initializers above made the texts it is given.
	/// </summary>
	public readonly GameOverUI Over;
	public readonly GameUIView View;

	public SurvivalHud()
	{
		// Made before View, whose _uiGameOver needs Over's object.
		Over = Host.Make<GameOverUI>("UIGameOver", new { _secondsAmountText = Seconds, _highScoreText = HighScore, _newRecordText = NewRecord, _playLevelsText = Levels });
		// Every field is set before View's Awake and OnEnable run inside Host.Make.
		View = Host.Make<GameUIView>("HUD", new
		{
			_healthBar = Health,
			_foodBar = Food,
			_foodBarEmpty = FoodEmpty,
			_textTimeSurvived = Time,
			_ammoBar = Ammo,
			_uiGame = Game,
			_uiGameOver = Over.gameObject,
			_weaponShootButton = Shoot,
			_bannerPrivacy = Privacy,
			_uiGamePause = Pause,
			_labelStickmanKills = Host.Make<KillsStatsLabel>("StickmenLabel", new { _text = Stickmen }),
			_labelZombieKills = Host.Make<KillsStatsLabel>("ZombieLabel", new { _text = Zombies }),
			_friendlySpeechAnimator = Speech,
			_imageFriendlySpeech = SpeechImage,
			_textVersion = Version
		});
	}
}
