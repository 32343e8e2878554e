/*
 * Tests that drive scene scripts through the SceneTest Host, which makes named objects with given
 * field values, advances frames by a set time, fires triggers and key presses, and lists the
 * scene's objects. Each test builds its own objects, steps time, then checks names, positions,
 * enabled flags or playing state, with GameModel supplying kill events and the enemy list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : SceneTest
{
	[Fact]
	public void KillsCloseTogetherShowTheStreakOneTextAfterAnother()
	{
		Host.Make<GameTextsEffects>("KillTexts");
		List<GameObject> shown = new List<GameObject>();
		// Steps in half-second frames and records each newly appeared object whose name starts
		// with "Text", in order of first appearance, so every streak text is listed once;
		// Run(2.5f) runs five frames, at times 0 to 2.
		void Run(float seconds)
		{
			for (float time = 0; time < seconds; time += 0.5f)
			{
				Host.Frame(0.5f);
				shown.AddRange(Host.Scene.Where(o => o.name.StartsWith("Text") && !shown.Contains(o)).ToList());
			}
		}
		Run(0.5f);

		GameModel.OnKillEnemyInvoke();
		// The first kill's text is checked before any frame runs, so it appears within the kill
		// call itself.
		Assert.Equal("TextGoodKill", Host.Scene.Last().name);
		GameModel.OnKillEnemyInvoke();
		Run(2.5f);
		// While the last text of the streak shows, kills within 3 s go on to the next texts.
		GameModel.OnKillEnemyInvoke();
		GameModel.OnKillEnemyInvoke();
		Run(5);
		// 5 s after the last kill, while a text still shows: the streak does not grow.
		GameModel.OnKillEnemyInvoke();
		Run(8);
		// Five kills add four recorded texts; the fifth, 5 s after the fourth, still gives
		// TripleKill rather than going back to GoodKill.
		Assert.Equal(new[] { "TextGoodKill", "TextDoubleKill", "TextTripleKill", "TextTripleKill" }, shown.Select(o => o.name));

		// After pressing K and one frame, a fifth text appears and it is GoodKill, the first text
		// of the streak.
		Host.Press(KeyCode.K);
		Run(0.5f);
		Assert.Equal("TextGoodKill", shown.Last().name);
		Assert.Equal(5, shown.Count);
	}

	[Fact]
	public void EnemySpawnerSpawnsOnTheFirstFrameThenAfterItsTimer()
	{
		LevelEnemySpawner spawner = Host.Make<LevelEnemySpawner>("EnemySpawner", new { _camera = Host.Make<Camera>("Camera") });
		spawner.transform.position = new Vector3(4, 0, 7);

		Host.Frame(1);
		// One frame is enough for the first spawn, and the enemy takes the spawner's z of 7.
		Assert.Equal(7f, GameModel.EnemiesList.Single().transform.position.z);
		for (int i = 0; i < 10; i++)
		{
			Host.Frame(1);
		}
		// Ten more 1 s frames add no enemy, while ten after that add exactly one, so the second
		// spawn comes more than 10 s and at most 20 s after the first.
		Assert.Single(GameModel.EnemiesList);
		for (int i = 0; i < 10; i++)
		{
			Host.Frame(1);
		}
		Assert.Equal(2, GameModel.EnemiesList.Count);
	}

	[Fact]
	public void LavaBallExplodesAfterSevenSeconds()
	{
		LavaBall ball = Host.Make<LavaBall>("LavaBall");
		ball.transform.position = new Vector3(1, 2, 3);
		for (int i = 0; i < 7; i++)
		{
			Host.Frame(1);
		}
		// Seven 1 s frames leave the ball in place; the eighth destroys it and leaves an explosion
		// at its z of 3.
		Assert.True(ball != null);
		Assert.DoesNotContain(Host.Scene, o => o.name == "LavaBallExplosion");

		Host.Frame(1);
		Assert.True(ball == null);
		Assert.Equal(3f, Host.Scene.Single(o => o.name == "LavaBallExplosion").transform.position.z);
	}

	[Fact]
	public void SceneButtonOpensTheGateOnce()
	{
		Animator gate = Host.Make<Animator>("GateAnimator");
		AudioSource sound = Host.Make<AudioSource>("Sound");
		Renderer red = Host.Make<Renderer>("Red");
		Renderer green = Host.Make<Renderer>("Green");
		Animator press = Host.Make<Animator>("ButtonAnimator");
		SceneButton button = Host.Make<SceneButton>("Button", new { _button = press, _activator = Host.Make<GateActivator>("Gate", new { _animator = gate }), _audio = sound, _rendererRed = red, _rendererGreen = green });
		Host.Frame(0.1f);
		// The first frame turns red on and green off before any press.
		Assert.Equal(new[] { true, false }, new[] { red.enabled, green.enabled });

		// Any collider fires the button: it plays Press, opens the gate, plays the sound and swaps
		// red for green.
		Host.Trigger(button, Host.Make<Collider>("Box"));
		Assert.Equal(new object[] { "Press", "Open", true, false, true }, new object[] { press.playing, gate.playing, sound.isPlaying, red.enabled, green.enabled });
		// Both are reset so the second trigger can show that it neither replays the gate nor the
		// sound.
		gate.playing = null;
		sound.isPlaying = false;
		Host.Trigger(button, Host.Make<Collider>("Box"));
		Assert.Equal(new object[] { null, false }, new object[] { gate.playing, sound.isPlaying });

		// A button with no gate activator still plays its sound and swaps the renderers.
		SceneButton lone = Host.Make<SceneButton>("LoneButton", new { _button = Host.Make<Animator>("LoneAnimator"), _audio = sound, _rendererRed = red, _rendererGreen = green });
		Host.Frame(0.1f);
		Host.Trigger(lone, Host.Make<Collider>("Box"));
		Assert.Equal(new[] { true, false, true }, new[] { sound.isPlaying, red.enabled, green.enabled });
	}

	[Fact]
	public void OnlyThePlayerRestartsTheLevel()
	{
		GameRestartTrigger trigger = Host.Make<GameRestartTrigger>("RestartTrigger");
		Host.Trigger(trigger, Host.Make<Collider>("Enemy"));
		Assert.True(trigger != null);

		// Only the collider with the "Player" tag destroys the trigger and loads the level named
		// "Test".
		Host.Trigger(trigger, Host.Make<Collider>("Player", null, "Player"));
		Assert.True(trigger == null);
		Assert.Equal("Test", Application.loadedLevelName);
	}

	[Fact]
	public void SignTurnsAboutYToFaceThePlayerOrRemovesItself()
	{
		StickmanController player = Host.Make<StickmanController>("Player", null, "Player");
		player.transform.position = new Vector3(5, 9, 5);
		LookAtStickman sign = Host.Make<LookAtStickman>("Sign");
		Host.Frame(0.1f);
		// With the sign at the origin and the player at (5, 9, 5), the yaw is atan2(5, 5) = 45°;
		// the height of 9 is ignored, so x and z stay 0.
		Assert.Equal(45f, sign.transform.eulerAngles.y, 3);
		Assert.Equal(new[] { 0f, 0f }, new[] { sign.transform.eulerAngles.x, sign.transform.eulerAngles.z });

		UnityEngine.Object.Destroy(player.gameObject);
		LookAtStickman alone = Host.Make<LookAtStickman>("Alone");
		Host.Frame(0.1f);
		// With no player, the sign script removes its own component while its GameObject stays in
		// the scene.
		Assert.True(alone == null);
		Assert.Contains(Host.Scene, o => o.name == "Alone");
	}

	[Fact]
	public void RandomSignTextIsCommittedAndShown()
	{
		tk2dTextMesh text = Host.Make<tk2dTextMesh>("Text");
		Renderer renderer = Host.Make<Renderer>("Renderer");
		// The renderer starts disabled so the assertion shows that the script turns it on.
		renderer.enabled = false;
		Host.Make<SetRandomTextTk2d>("Sign", new { _textMesh = text, _texts = new[] { "Run", "Hide" }, _renderer = renderer });
		Host.Frame(0.1f);
		Assert.Contains(text.committedText, new[] { "Run", "Hide" });
		Assert.True(renderer.enabled);
	}

	[Fact]
	public void FloatingWeaponPlaysAtARandomTime()
	{
		// The Animator is added before the first frame, so the script finds it on that frame.
		Animator animator = Host.Make<SetRandomWeaponAnimationTime>("Weapon").gameObject.AddComponent<Animator>();
		Host.Frame(0.1f);
		Assert.Equal("WeaponFloat", animator.playing);
		Assert.InRange(animator.normalizedTime, 0, 1);
	}

	[Fact]
	public void SceneDataHoldsWhatTheSceneSets()
	{
		Transform[] positions = { new GameObject("Start").transform };
		// Assert.Same checks that the same array instance comes back, not a copy.
		Assert.Same(positions, Host.Make<PlayerSpawnPositions>("Spawns", new { Positions = positions }).Positions);
		Assert.Equal(LevelLightingStyle.Default, Host.Make<LevelSettings>("Settings", new { LightingStyle = LevelLightingStyle.Default }).LightingStyle);
		Assert.NotNull(Host.Make<PreloadStuff>("Preload", new { _textures = new[] { new Texture2D() } }));
	}
}
