/*
 * Acts as a one-shot trigger button. The first collider to enter plays the press animation and
 * sound, calls the optional activator, and swaps the red renderer for the green one. It then
 * destroys this component, so later entries do nothing.
 */
using UnityEngine;

public class SceneButton : MonoBehaviour
{
	[SerializeField]
	private Animator _button;
	[SerializeField]
	private SceneButtonActivator _activator;
	[SerializeField]
	private AudioSource _audio;

	[SerializeField]
	private Renderer _rendererRed;
	[SerializeField]
	private Renderer _rendererGreen;

	// Use this for initialization
	void Start()
	{
		_rendererRed.enabled = true;
		_rendererGreen.enabled = false;
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter(Collider col)
	{
		_button.Play("Press");
		if (_activator != null)
		{
			_activator.OnPress();
		}
		_audio.Play();
		_rendererRed.enabled = false;
		_rendererGreen.enabled = true;
		Destroy(this);
	}
}
