using UnityEngine;

public class SetRandomWeaponAnimationTime : MonoBehaviour
{
	private Animator _animator;

	// Use this for initialization
	void Start()
	{
		_animator = GetComponent<Animator>();
		// Starts at a random normalized time so floating weapons bob out of sync.
		_animator.Play("WeaponFloat", 0, Random.value);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
