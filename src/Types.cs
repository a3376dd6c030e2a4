using UnityEngine;

/// <summary>
/// Vehicle kinds; No (0) means no vehicle, the rest follow the vehicle codenames FirstUI seeds.
/// </summary>
public enum VehicleType
{
  No, Eastern, Classic, Family, Garbage, Van, Water, Ambulance, Tanker, Army,
  Muscle1, Muscle2, Muscle3, Rv, Bigute1, Bigute2, Buggy1, Buggy2, Dbuggy, Fire, Monster, Mute,
  School, SheriffCar, War, BigMonster
}

/// <summary>
/// Index into WeaponManager.weapons: the guns, then the thrown and called-in weapons.
/// </summary>
public enum WeaponType
{
  Pistol, Rifle, Shotgun, Bow, Grenade, MissileStrike, Turret, Helper
}

public enum WeaponSlot
{
  Primary, Secondary
}

/// <summary>
/// The animator's WeaponType_int: 0 is no weapon.
/// </summary>
public enum WeaponAni
{
  None, Pistol, Rifle, Bow
}

public enum DamageType
{
  Normal, Explosion
}

/// <summary>
/// A value type, so each bullet clone carries its own copy.
/// </summary>
[System.Serializable]
public struct Damage
{
  public DamageType type;
  public float power;
  public float explosionRadius;
}
