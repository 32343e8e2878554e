// Stand-in for tk2d's text mesh, a renderer's part: Commit shows the text that was set.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public string committedText;

	public void Commit()
	{
		committedText = text;
	}
}
