/*
 * Publishes the weapon prefab table through a static instance; getWeapon indexes it by
 * WeaponType's integer value.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
  public static WeaponManager instance;

  [Header("prefab by WeaponType")]
  public GameObject[] weapons;

  void Awake()
  {
    instance = this;
  }

  public GameObject getWeapon(WeaponType type)
  {
    return weapons[(int)type];
  }
}
