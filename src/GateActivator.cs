/*
 * Plays the Open animation on its Animator when a linked SceneButton calls OnPress.
 */
using UnityEngine;

public class GateActivator : SceneButtonActivator
{
	[SerializeField]
	private Animator _animator;

	public override void OnPress()
	{
		_animator.Play("Open");
	}
}
