/// <summary>
/// A Weapon subclass with no members; only its type sets it apart.
/// </summary>
public class RangedWeapon : Weapon
{
}
