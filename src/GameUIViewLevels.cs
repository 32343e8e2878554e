/*
 * Mirrors GameUIView for levels: it has the same event-driven health bar, shoot button and ammo
 * bar, but no food bar or kill labels. It adds win and complete panels. Each Set* method calls
 * DisableUI to hide all five panels before showing one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameUIViewLevels : MonoBehaviour
{
	[SerializeField]
	private Slider _healthBar;
	[SerializeField]
	private Text _textTimeSurvived;
	[SerializeField]
	private Slider _ammoBar;

	[SerializeField]
	private GameObject _uiGame;
	[SerializeField]
	private GameObject _uiGameOver;
	[SerializeField]
	private GameObject _uiGameWin;
	[SerializeField]
	private GameObject _uiGameComplete;
	[SerializeField]
	private GameObject _uiGamePause;
	[SerializeField]
	private GameObject _weaponShootButton;

	[SerializeField]
	private GameObject _bannerPrivacy;

	void OnEnable()
	{
		GameModel.OnHealthChanged += UpdateHealthBar;
		GameModel.OnCollectWeapon += OnCollectWeapon;
		GameModel.OnCollectWeapon += UpdateWeaponShootButton;
	}

	void OnDisable()
	{
		GameModel.OnHealthChanged -= UpdateHealthBar;
		GameModel.OnCollectWeapon -= OnCollectWeapon;
		GameModel.OnCollectWeapon -= UpdateWeaponShootButton;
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

	private void DisableUI()
	{
		_uiGame.SetActive(false);
		_uiGameOver.SetActive(false);
		_uiGameWin.SetActive(false);
		_uiGameComplete.SetActive(false);
		_uiGamePause.SetActive(false);
	}

	public void SetUIPause()
	{
		DisableUI();
		_bannerPrivacy.SetActive(false);
		_uiGamePause.SetActive(true);
	}

	public void SetGameUI()
	{
		DisableUI();
		_uiGame.SetActive(true);
	}

	public void SetGameWinUI()
	{
		DisableUI();
		_bannerPrivacy.SetActive(false);
		_uiGameWin.SetActive(true);
	}

	public void SetGameOverUI()
	{
		DisableUI();
		_bannerPrivacy.SetActive(false);
		_uiGameOver.SetActive(true);
	}

	public void SetGameCompleteUI()
	{
		DisableUI();
		_bannerPrivacy.SetActive(false);
		_uiGameComplete.SetActive(true);
	}

	// Use this for initialization
	void Start()
	{
		UpdateHealthBar();
		SetAmmoBarEnabled(false);
		// Runs once at start, because weapon events raised before OnEnable are not replayed.
		UpdateWeaponShootButton(GameModel.ActiveWeapon);
	}

	// Update is called once per frame
	void Update()
	{
		// GameModel raises no event when Ammo changes, so the fraction is recomputed every frame.
		// The dictionary lookup throws if ActiveWeapon has no entry.
		float percentage = GameModel.Ammo / WeaponsModel.WeaponsMaxAmmoDict[GameModel.ActiveWeapon];

		SetAmmoBarAmmo(percentage);
	}

	private void UpdateHealthBar()
	{
		// There is no low-value threshold here, so the fill graphic stays active even at zero
		// health.
		_healthBar.value = GameModel.Health;
	}

	public void SetAmmoBarAmmo(float amount)
	{
		_ammoBar.value = amount;
	}

	public void OnCollectWeapon(WeaponTypes weapon)
	{
		// As in GameUIView, only the two pistols hide the ammo bar.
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
		_textTimeSurvived.text = "Survived" + System.Environment.NewLine + GameModel.TimeSurvived.ToString("#0.0");
	}

	public void SetTutorialMove()
	{

	}
}
