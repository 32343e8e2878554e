using UnityEngine;

public class GameRestartTrigger : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Reloads the current scene whenever an object tagged "Player" enters the trigger. All scene
	/// objects are recreated, but GameModel statics keep their values.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
