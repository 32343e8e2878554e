/// <summary>
/// Weapon kinds; None is the round's starting weapon after StartGame.
/// </summary>
public enum WeaponTypes
{
	None,
	Pistol1,
	Pistol2
}
