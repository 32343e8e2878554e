/*
 * Builds HUD pieces in an empty scene and checks that bars, panels, labels and texts follow
 * GameModel. Some changes appear at once through the model's events; others wait for Host.Frame to
 * run the scripts' Update. The survival HUD comes from SurvivalHud and the level HUD is wired by
 * hand. The pickup test drives Host.Trigger and one-second frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
	[Fact]
	public void SurvivalHudFollowsHealthFoodAndWeapon()
	{
		SurvivalHud hud = new SurvivalHud();
		Host.Frame(0.1f);
		// Before any weapon is collected, the ammo bar and shoot button are hidden while the
		// health fill shows.
		Assert.Equal(new[] { false, false, true }, new[] { hud.Ammo.gameObject.activeSelf, hud.Shoot.activeSelf, hud.Health.fillRect.gameObject.activeSelf });

		// 1 - 0.995 leaves 0.005 health, and the fill is then hidden.
		GameModel.DecreaseHealthByAttack(0.995f);
		GameModel.OnHealthChangedInvoke();
		Assert.Equal(GameModel.Health, hud.Health.value);
		Assert.False(hud.Health.fillRect.gameObject.activeSelf);
		// Food changes have no event, so the bar reads them on the next frame.
		GameModel.Food = 0.005f;
		Host.Frame(0.1f);
		Assert.Equal(new[] { true, false }, new[] { hud.FoodEmpty.activeSelf, hud.Food.fillRect.gameObject.activeSelf });
		GameModel.Food = 0.5f;
		Host.Frame(0.1f);
		Assert.Equal(new[] { false, true }, new[] { hud.FoodEmpty.activeSelf, hud.Food.fillRect.gameObject.activeSelf });
		// Health reaches 0, and after a frame the whole food bar is hidden.
		GameModel.DecreaseHealthByAttack(0.005f);
		Host.Frame(0.1f);
		Assert.False(hud.Food.gameObject.activeSelf);

		GameModel.CollectWeaponInvoke(WeaponTypes.Pistol1);
		GameModel.Ammo -= 3;
		Host.Frame(0.1f);
		// 12 - 3 = 9, and 9 / 12 = 0.75.
		Assert.Equal(0.75f, hud.Ammo.value);
		Assert.Equal(new[] { false, true }, new[] { hud.Ammo.gameObject.activeSelf, hud.Shoot.activeSelf });
		GameModel.CollectWeaponInvoke(WeaponTypes.None);
		// No frame is run here, so the collect event itself switches the bar and button.
		Assert.Equal(new[] { true, false }, new[] { hud.Ammo.gameObject.activeSelf, hud.Shoot.activeSelf });
	}

	[Fact]
	public void SurvivalHudShowsKillsPanelsAndTexts()
	{
		GameModel.StickmenKilled = 12;
		GameModel.ZombiesKilled = 1000;
		SurvivalHud hud = new SurvivalHud();
		Host.Frame(0.1f);
		// The four-digit count gets the smaller font, 45 against 80.
		Assert.Equal(new object[] { "x12", 80, "x1000", 45 }, new object[] { hud.Stickmen.text, hud.Stickmen.fontSize, hud.Zombies.text, hud.Zombies.fontSize });
		GameModel.StickmenKilled++;
		GameModel.OnKillStickmanInvoke();
		Assert.Equal("x13", hud.Stickmen.text);

		GameObject[] panels = { hud.Game, hud.Over.gameObject, hud.Pause, hud.Privacy };
		hud.View.SetGameUI();
		Assert.Equal(new[] { true, false, false, true }, panels.Select(p => p.activeSelf));
		hud.View.SetUIPause();
		Assert.Equal(new[] { false, false, true, false }, panels.Select(p => p.activeSelf));
		// The banner is forced on to check that the game-over panel hides it again.
		hud.Privacy.SetActive(true);
		hud.View.SetGameOverUI();
		Assert.Equal(new[] { false, true, false, false }, panels.Select(p => p.activeSelf));

		hud.View.OnButtonVersion();
		Assert.Equal("v1.06 GooglePlay", hud.Version.text);
		hud.View.SetFriendlySpeech();
		Assert.True(hud.SpeechImage.enabled);
		Assert.Equal("SpeechFriendly", hud.Speech.playing);
		GameModel.TimeSurvived = 12.5f;
		hud.View.UpdateTimeSurvived();
		Assert.Equal("Survived" + Environment.NewLine + "12.5", hud.Time.text);
	}

	[Fact]
	public void LevelHudShowsOnePanelAtATime()
	{
		GameObject[] panels = { new GameObject("Game"), new GameObject("Over"), new GameObject("Win"), new GameObject("Complete"), new GameObject("Pause") };
		Slider health = Host.Make<Slider>("Health");
		Slider ammo = Host.Make<Slider>("Ammo");
		GameObject shoot = new GameObject("Shoot");
		Text time = Host.Make<Text>("Time");
		GameUIViewLevels view = Host.Make<GameUIViewLevels>("LevelHUD", new { _healthBar = health, _textTimeSurvived = time, _ammoBar = ammo, _uiGame = panels[0], _uiGameOver = panels[1], _uiGameWin = panels[2], _uiGameComplete = panels[3], _uiGamePause = panels[4], _weaponShootButton = shoot, _bannerPrivacy = new GameObject("Privacy") });
		Host.Frame(0.1f);

		Action[] show = { view.SetGameUI, view.SetGameOverUI, view.SetGameWinUI, view.SetGameCompleteUI, view.SetUIPause };
		for (int i = 0; i < show.Length; i++)
		{
			show[i]();
			// Select is enumerated inside Assert.Equal, so it uses the current i.
			Assert.Equal(panels.Select(p => p == panels[i]), panels.Select(p => p.activeSelf));
		}

		// 1 - 0.999 leaves 0.001, yet this HUD keeps its fill shown.
		GameModel.DecreaseHealthByAttack(0.999f);
		GameModel.OnHealthChangedInvoke();
		Assert.Equal(GameModel.Health, health.value);
		Assert.True(health.fillRect.gameObject.activeSelf);
		GameModel.CollectWeaponInvoke(WeaponTypes.Pistol2);
		// 18 / 2 = 9, shown as 0.5.
		GameModel.Ammo /= 2;
		Host.Frame(0.1f);
		Assert.Equal(new object[] { 0.5f, false, true }, new object[] { ammo.value, ammo.gameObject.activeSelf, shoot.activeSelf });
		GameModel.TimeSurvived = 3;
		view.UpdateTimeSurvived();
		// Time is shown with one decimal, 3 as 3.0.
		Assert.Equal("Survived" + Environment.NewLine + "3.0", time.text);
	}

	[Fact]
	public void GameOverScreenIsFilledWhenItsPanelIsShown()
	{
		SurvivalHud hud = new SurvivalHud();
		// The game-over object starts active, and SetActive only sends OnEnable on a change, so it
		// is hidden first.
		hud.View.SetGameUI();
		GameModel.TimeSurvived = 42.5f;
		GameModel.HighScore = 42.5f;
		GameModel.NewHighScore = true;

		hud.View.SetGameOverUI();

		Assert.Equal(new[] { "42.5 Seconds", "Your Top Score: 42.5 seconds", "15 Levels" }, new[] { hud.Seconds.text, hud.HighScore.text, hud.Levels.text });
		Assert.True(hud.NewRecord.activeSelf);
		GameModel.NewHighScore = false;
		// Leaving the panel first lets the next show fill it again and clear the record mark.
		hud.View.SetGameUI();
		hud.View.SetGameOverUI();
		Assert.False(hud.NewRecord.activeSelf);
	}

	[Fact]
	public void HealthPickupHealsThePlayerAndComesBack()
	{
		SurvivalHud hud = new SurvivalHud();
		Collider player = Host.Make<Collider>("Player", null, "Player");
		HealthPickup pickup = Host.Make<HealthPickup>("HealthPickup", new { _heart = Host.Make<Animator>("Heart") });
		HealthSpawner spawner = Host.Make<HealthSpawner>("HealthSpawner", new { _health = pickup.gameObject });
		pickup.transform.parent = spawner.transform;
		pickup.transform.position = new Vector3(2, 0, 0);
		// Runs Start on the pickup and spawner before any trigger.
		Host.Frame(0.1f);
		// Health becomes 0.1 before the pickup.
		GameModel.DecreaseHealthByAttack(0.9f);

		Host.Trigger(pickup, player);
		Assert.InRange(GameModel.Health, 0.399f, 0.901f);
		Assert.Equal(GameModel.Health, hud.Health.value);
		Assert.False(pickup.gameObject.activeSelf);
		// The effect appears at height 0.5 although the pickup sits at 0.
		Assert.Equal(0.5f, Host.Scene.Single(o => o.name == "PickupEffect").transform.position.y);

		// With one-second frames, the pickup must be back between 10 and 50 seconds.
		Assert.InRange(SecondsUntilShown(pickup), 10, 50);
		float health = GameModel.Health;
		// An untagged collider leaves health as it was.
		Host.Trigger(pickup, Host.Make<Collider>("Rock"));
		Assert.Equal(health, GameModel.Health);
		Assert.False(pickup.gameObject.activeSelf);
		// The first effect expired after GameFactory.EffectLifetime, and the rock made none.
		Assert.DoesNotContain(Host.Scene, o => o.name == "PickupEffect");

		SecondsUntilShown(pickup);
		GameModel.AddHealth(1);
		GameModel.DecreaseHealthByAttack(0.1f);
		// 1 - 0.1 = 0.9, and the heal stops at 1.
		Host.Trigger(pickup, player);
		Assert.Equal(1f, GameModel.Health);
	}

	/// <summary>
	/// Runs one-second frames until the pickup is active, giving up at 60, and returns the seconds
	/// counted.
	/// </summary>
	private static int SecondsUntilShown(HealthPickup pickup)
	{
		int seconds = 0;
		while (!pickup.gameObject.activeSelf && seconds < 60)
		{
			Host.Frame(1);
			seconds++;
		}
		return seconds;
	}
}
