/*
 * Drives the in-game HUD. While enabled it subscribes to GameModel events to refresh the health
 * bar, the shoot button, the ammo bar's visibility and the kill labels. It polls ammo and food
 * every frame. It also switches among the game, game-over and pause panels, and each switch first
 * turns all three off.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUIView : MonoBehaviour
{
	[SerializeField]
	private Slider _healthBar;
	[SerializeField]
	private Slider _foodBar;
	[SerializeField]
	private GameObject _foodBarEmpty;
	[SerializeField]
	private Text _textTimeSurvived;
	[SerializeField]
	private Slider _ammoBar;

	[SerializeField]
	private GameObject _uiGame;
	[SerializeField]
	private GameObject _uiGameOver;
	[SerializeField]
	private GameObject _weaponShootButton;

	[SerializeField]
	private GameObject _bannerPrivacy;

	[SerializeField]
	private GameObject _uiGamePause;

    [SerializeField]
    private KillsStatsLabel _labelStickmanKills;
    [SerializeField]
    private KillsStatsLabel _labelZombieKills;

    [SerializeField]
    private Animator _friendlySpeechAnimator;
    [SerializeField]
    private Image _imageFriendlySpeech;

	[SerializeField]
	private Text _textVersion;

	public void OnButtonVersion()
	{
		_textVersion.text = GameModel.GameVersion;
	}

	void OnEnable()
	{
		GameModel.OnHealthChanged += UpdateHealthBar;
		GameModel.OnCollectWeapon += OnCollectWeapon;
		// Two handlers sit on one event: one toggles the ammo bar and the other toggles the shoot
		// button. Both run before CollectWeaponInvoke updates ActiveWeapon.
		GameModel.OnCollectWeapon += UpdateWeaponShootButton;
	    GameModel.OnKillStickman += UpdateStickmenKills;
        GameModel.OnKillZombie += UpdateZombieKills;
	}

	void OnDisable()
	{
		GameModel.OnHealthChanged -= UpdateHealthBar;
		GameModel.OnCollectWeapon -= OnCollectWeapon;
		GameModel.OnCollectWeapon -= UpdateWeaponShootButton;
        GameModel.OnKillStickman -= UpdateStickmenKills;
        GameModel.OnKillZombie -= UpdateZombieKills;
	}

	private void UpdateWeaponShootButton(WeaponTypes weapon)
	{
		if (weapon == WeaponTypes.None)
		{
			_weaponShootButton.SetActive(false);
		}
		else
		{
			_weaponShootButton.SetActive(true);
		}
	}

    public void SetFriendlySpeech()
    {
        _imageFriendlySpeech.enabled = true;
        _friendlySpeechAnimator.Play("SpeechFriendly", 0, 0f);
    }

	/// <summary>
	/// The privacy banner is left as it is here. The game-over and pause setters hide it, but
	/// SetGameUI does not.
	/// </summary>
	public void DisableUI()
	{
		_uiGame.SetActive(false);
		_uiGameOver.SetActive(false);
		_uiGamePause.SetActive(false);
	}

	public void SetGameUI()
	{
		DisableUI();
		_uiGame.SetActive(true);
	}

	public void SetGameOverUI()
	{
		DisableUI();
		_bannerPrivacy.SetActive(false);
		_uiGameOver.SetActive(true);
	}

	// Use this for initialization
	void Start()
	{
		// C# events do not replay earlier raises, so Start syncs the view once with the current
		// state.
		UpdateHealthBar();
		SetAmmoBarEnabled(false);
		UpdateWeaponShootButton(GameModel.ActiveWeapon);
        UpdateStickmenKills();
        UpdateZombieKills();
	}

	// Update is called once per frame
	void Update()
	{
		// Gives the ammo fraction of the active weapon's maximum, so 15 of 30 gives 0.5. The
		// lookup throws if ActiveWeapon has no entry in WeaponsMaxAmmoDict.
		float percentage = GameModel.Ammo / WeaponsModel.WeaponsMaxAmmoDict[GameModel.ActiveWeapon];

		SetAmmoBarAmmo(percentage);

		UpdateFoodBar();
	}

	private void UpdateHealthBar()
	{
		_healthBar.value = GameModel.Health;

		// Below 0.01 the fill graphic is hidden, so a nearly empty bar shows no leftover sliver.
		if (GameModel.Health < 0.01f)
		{
			_healthBar.fillRect.gameObject.SetActive(false);
		}
		else
		{
			_healthBar.fillRect.gameObject.SetActive(true);
		}
	}

	private void UpdateFoodBar()
	{
		_foodBar.value = GameModel.Food;

		// Once health is 0 or less, the whole food bar is deactivated, and nothing in this class
		// turns it back on.
		if (GameModel.Health > 0)
		{
			if (GameModel.Food < 0.01f)
			{
				_foodBar.fillRect.gameObject.SetActive(false);
				_foodBarEmpty.SetActive(true);
			}
			else
			{
				_foodBar.fillRect.gameObject.SetActive(true);
				_foodBarEmpty.SetActive(false);
			}
		}
		else
		{
			_foodBar.gameObject.SetActive(false);
		}
	}

	public void SetAmmoBarAmmo(float amount)
	{
		_ammoBar.value = amount;
	}

	public void OnCollectWeapon(WeaponTypes weapon)
	{
		// Pistols hide the ammo bar, and every other weapon value, including None, shows it.
		if (weapon == WeaponTypes.Pistol1 ||
			weapon == WeaponTypes.Pistol2)
		{
			SetAmmoBarEnabled(false);
		}
		else
		{
			SetAmmoBarEnabled(true);
		}
	}

	public void SetAmmoBarEnabled(bool isEnabled)
	{
		_ammoBar.gameObject.SetActive(isEnabled);
	}

	public void UpdateTimeSurvived()
	{
		// The survived time is drawn only when this is called, because Update does not refresh it.
		_textTimeSurvived.text = "Survived" + System.Environment.NewLine + GameModel.TimeSurvived.ToString("#0.0");
	}

	public void SetUIPause()
	{
		DisableUI();
		_bannerPrivacy.SetActive(false);
		_uiGamePause.SetActive(true);
	}

    public void UpdateStickmenKills()
    {
        _labelStickmanKills.SetNumber(GameModel.StickmenKilled);
    }

    public void UpdateZombieKills()
    {
        _labelZombieKills.SetNumber(GameModel.ZombiesKilled);
    }
}
