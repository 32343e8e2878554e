/*
 * Heals the player on trigger contact, shows a pickup effect, then hides itself and tells a parent
 * HealthSpawner to start its refill countdown.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour
{
	[SerializeField]
	private Animator _heart;

	void OnEnable()
	{

	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			Vector3 targetPos = transform.position;
            targetPos.y += 0.5f;
			GameFactory.CreatePickupEffect(targetPos);

			// Random.value lies between 0 and 1, so the heal is 0.3 to 0.8, and AddHealth then
			// caps it at full health.
			GameModel.AddHealth(Random.value * 0.5f + 0.3f);
			GameModel.OnHealthChangedInvoke();
		}
		if (transform.parent != null)
		{
			HealthSpawner spawner = transform.parent.GetComponent<HealthSpawner>();
			if (spawner != null)
			{
				spawner.StartEmpty();
			}
		}
		gameObject.SetActive(false);
	}
}
