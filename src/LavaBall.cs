using UnityEngine;

/// <summary>
/// Explodes and removes itself 7 s after it appears.
/// </summary>
public class LavaBall : MonoBehaviour
{
	private float _timer;
	private float _timerMax = 7;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		_timer += Time.deltaTime;
		if (_timer > _timerMax)
		{
			GameFactory.CreateLavaBallExplosion(transform.position);
			Destroy(gameObject);
		}
	}
}
