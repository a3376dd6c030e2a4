/*
 * A pickup in the world that destroys itself after life seconds. Helper items pose their animator
 * in a fixed state on start. Coins fly toward the player once they come within 6 units.
 */
using UnityEngine;


[AddComponentMenu("ChaosRoad/Item")]
[RequireComponent(typeof(BoxCollider))]
public class Item : MonoBehaviour
{
  public enum ItemType
  {
    Coin, Weapon, HP, Vehicle, Missile, Turret, Helper
  }

  public ItemType type;
  public WeaponType weaponType;
  public VehicleType vehicleType;
  public string itemName;
  public float life;
  public AudioClip snd;

  /// <summary>
  /// Set once a coin comes within range and never cleared, so the coin keeps homing even if the
  /// player moves away.
  /// </summary>
  bool trace = false;

  private void Awake()
  {
    Destroy(gameObject, life);
  }

  private void Start()
  {
    if (type == ItemType.Helper)
    {
      Animator ani = GetComponentInChildren<Animator>();
      ani.SetFloat("Speed_f", 0);
      ani.SetBool("Shoot_b", false);
      ani.SetBool("FullAuto_b", false);
      ani.SetInteger("WeaponType_int", (int)WeaponAni.None);
      ani.SetInteger("Animation_int", 2);
    }
  }

  private void Update()
  {
    if (type == ItemType.Coin)
    {
      Vector3 pos = PlayerManager.instance.getPlayerPosition();

      if (!trace)
      {
        if (Vector3.Distance(pos, transform.position) < 6)
        {
          trace = true;
        }
      }

      if (trace)
      {
        // Moves at 20 units per second without overshooting the player position.
        transform.position = Vector3.MoveTowards(transform.position, pos, 20 * Time.deltaTime);
      }
    }


  }
}
