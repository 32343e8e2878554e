/*
 * Spawns an enemy at its own position whenever its countdown passes zero. The timer starts at 0,
 * so the first spawn happens on the first frame.
 */
using UnityEngine;

public class LevelEnemySpawner : MonoBehaviour
{
	private float _timer;

	[SerializeField]
	private Camera _camera;

	private int _spawnTries;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		_timer -= Time.deltaTime;
		if (_timer < 0)
		{
			SpawnEnemy();
		}
    }

	private void NextTimer()
	{
		// The roll is 10 to 19, and each kill shortens it. 15 with 3 kills gives 12, but 15 with 6
		// kills gives 9, which is replaced by 11.
		_timer = Random.Range(10, 20) - GameModel.Kills;
		if (_timer < 10)
		{
			_timer = 11;
		}
	}

	private void SpawnEnemy()
	{
		NextTimer();

		_spawnTries = 0;

		GameFactory.CreateEnemy(transform.position);
	}
}
