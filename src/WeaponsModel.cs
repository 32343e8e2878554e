using System.Collections.Generic;

/// <summary>
/// Maximum ammo of each weapon. None has an entry too, since the HUDs divide by it every frame
/// before any weapon is collected.
/// </summary>
public class WeaponsModel
{
	public static Dictionary<WeaponTypes, int> WeaponsMaxAmmoDict = new Dictionary<WeaponTypes, int>
	{
		{ WeaponTypes.None, 1 },
		{ WeaponTypes.Pistol1, 12 },
		{ WeaponTypes.Pistol2, 18 }
	};
}
