/// <summary>
/// Lighting styles for a level; Default is its single value.
/// </summary>
public enum LevelLightingStyle
{
	Default
}
