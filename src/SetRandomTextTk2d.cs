using System;
using UnityEngine;

public class SetRandomTextTk2d : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh _textMesh;
	[SerializeField]
	private string[] _texts;
	[SerializeField]
	private Renderer _renderer;

	// Use this for initialization
	void Start()
	{
		// The int overload of Range excludes Length. An empty array throws here.
		int rnd = UnityEngine.Random.Range(0, _texts.Length);
		_textMesh.text = _texts[rnd];
		// tk2d needs Commit for the text change to be rebuilt.
		_textMesh.Commit();
		_renderer.enabled = true;
	}

	// Update is called once per frame
	void Update()
	{

	}
}
