/*
 * Holds a level's lighting style as a field set in the inspector.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour
{
	public LevelLightingStyle LightingStyle;
}
