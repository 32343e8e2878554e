using UnityEngine;

/// <summary>
/// Shows kill-streak texts one at a time. A new text appears only after the previous effect object
/// has been destroyed.
/// </summary>
public class GameTextsEffects : MonoBehaviour
{
	private float _timerLastKill;
	private int _killStreak;

	private GameObject _activeEffect;
	private int _activeText;

	void OnEnable()
	{
		GameModel.OnKillEnemy += OnKillEvent;
	}

	void OnDisable()
	{
		GameModel.OnKillEnemy -= OnKillEvent;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		_timerLastKill += Time.deltaTime;

		// The K key fakes a kill for testing.
		if (Input.GetKeyDown(KeyCode.K))
		{
			OnKillEvent();
		}

		if (_killStreak > 0 && _activeEffect == null)
		{
			ShowNextText();
		}
	}

	/// <summary>
	/// The first kill with nothing on screen shows text 0 at once. Later kills within 3 s only grow
	/// the streak, going on from the next text after the one shown. Every kill resets the gap timer.
	/// </summary>
	public void OnKillEvent()
	{
		if (_activeEffect == null && _killStreak == 0)
		{
			_activeText = 0;
			ShowNextText();
		}
		else if (_timerLastKill < 3.0f)
		{
			_killStreak = _killStreak == 0 ? _activeText : _killStreak + 1;
		}
		_timerLastKill = 0;
	}

	/// <summary>
	/// Steps through the texts until _activeText passes _killStreak, then clears the streak; a new
	/// streak sets _activeText back to 0.
	/// Indices 2 and 3 both show the triple-kill text, and indices above 4 create no effect.
	/// </summary>
	private void ShowNextText()
	{
		if (_activeText == 0)
		{
			_activeEffect = GameFactory.CreateTextGoodKill(transform.position);
		}
		else if (_activeText == 1)
		{
			_activeEffect = GameFactory.CreateTextDoubleKill(transform.position);
		}
		else if (_activeText == 2)
		{
			_activeEffect = GameFactory.CreateTextTripleKill(transform.position);
		}
		else if (_activeText == 3)
		{
			_activeEffect = GameFactory.CreateTextTripleKill(transform.position);
		}
		else if (_activeText == 4)
		{
			_activeEffect = GameFactory.CreateTextMegaKill(transform.position);
		}

		if (_activeText < _killStreak)
		{
			_activeText++;
		}
		else
		{
			_activeText++;
			_killStreak = 0;
		}
	}
}
