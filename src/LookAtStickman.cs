using UnityEngine;

/// <summary>
/// Turns only around the Y axis to face the player.
/// </summary>
public class LookAtStickman : MonoBehaviour
{
	[SerializeField]
	private Transform _target;

	// Use this for initialization
	void Start()
	{
		// Removes only this component when there is no player.
		if (GameModel.Player == null)
		{
			Destroy(this);
			return;
		}

		_target = GameModel.Player.transform;
	}

	// Update is called once per frame
	void Update()
	{
		transform.LookAt(_target);
		// Clears X and Z tilt so the object stays upright.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);


	}
}
