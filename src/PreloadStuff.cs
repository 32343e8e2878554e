/*
 * Keeps an array of textures referenced through a serialized field on this component.
 */
using UnityEngine;

public class PreloadStuff : MonoBehaviour
{
	[SerializeField]
	private Texture2D[] _textures;
}
