using UnityEngine;

/// <summary>
/// Base class for things a SceneButton triggers. Subclasses override the hooks rather than Unity's
/// own callbacks.
/// </summary>
public class SceneButtonActivator : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		OnStart();
	}

	// Update is called once per frame
	void Update()
	{
		OnUpdate();
	}

	public virtual void OnPress()
	{

	}

	public virtual void OnStart()
	{

	}

	public virtual void OnUpdate()
	{

	}
}
