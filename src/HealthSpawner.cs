/*
 * Runs a two-state loop through _action, which Update calls each frame. While the pickup is shown
 * it does nothing; after StartEmpty it counts down a random delay and then reactivates the pickup.
 */
using System;
using UnityEngine;

public class HealthSpawner : MonoBehaviour
{
	private System.Action _action;
	private float _timer;

	[SerializeField]
	private GameObject _health;

	// Use this for initialization
	void Start()
	{
		StartHealth();
	}

	// Update is called once per frame
	void Update()
	{
		_action();
	}

	public void StartEmpty()
	{
		NextTimer();
		_action = ActionEmpty;
		NextTimer();
	}

	private void StartHealth()
	{
		_action = ActionHealth;
		_health.SetActive(true);
	}

	private void ActionEmpty()
	{
		_timer -= Time.deltaTime;
		if (_timer < 0)
		{
			StartHealth();
		}
	}

	private void ActionHealth()
	{
		
	}

	private void NextTimer()
	{
		// The integer overload of Random.Range excludes its maximum, so the delay is 10 to 49
		// seconds.
		_timer = UnityEngine.Random.Range(10, 50);
	}
}
