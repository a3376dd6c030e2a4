using UnityEngine;

/// <summary>
/// A gun held by a character or helper: fires its bullet prefab toward the given direction at its
/// fire rate and holds the holder's animator in the shooting pose meanwhile.
/// </summary>
public class Weapon : MonoBehaviour
{
  [Header("type")]
  public WeaponType weaponType;
  public WeaponSlot weaponSlot;
  public WeaponAni weaponAni;
  public Sprite icon;

  [Header("obj")]
  public GameObject bullet;
  public Transform firePos;
  public GameObject fireEffect;
  public AudioClip snd;
  public float vol;

  [Header("stat")]
  public float fireRate;
  public int bulletCount;
  public float spread;
  public float bulletLife;

  float lastFire;
  Animator ani;

  void Awake()
  {
    ani = GetComponentInParent<Animator>();
  }

  public void _update(Vector3 shootDir)
  {
    ani.SetBool("Shoot_b", true);
    if (lastFire + fireRate >= Time.time)
    {
      return;
    }
    lastFire = Time.time;

    if (spread > 0)
    {
      shootDir.x = shootDir.x + Random.Range(-spread, spread);
      shootDir.z = shootDir.z + Random.Range(-spread, spread);
    }
    GameObject tempOBJ = Instantiate(bullet, firePos.position, Quaternion.LookRotation(shootDir));
    tempOBJ.GetComponent<Rigidbody>().AddForce(shootDir * 400);
    Destroy(tempOBJ, bulletLife);
    SoundManager.instance.audioFx.PlayOneShot(snd, vol);

    if (fireEffect)
    {
      Destroy(Instantiate(fireEffect, firePos), 1);
    }
    // Only a secondary has limited ammo.
    if (weaponSlot == WeaponSlot.Secondary)
    {
      bulletCount--;
    }
  }

  public void stop()
  {
    ani.SetBool("Shoot_b", false);
  }
}
