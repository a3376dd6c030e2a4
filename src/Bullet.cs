using UnityEngine;

/// <summary>
/// Hits the first live zombie it meets and is gone; an explosion hits every live zombie within its
/// radius instead.
/// </summary>
public class Bullet : MonoBehaviour
{
  public Damage damage;

  void OnTriggerEnter(Collider coll)
  {
    Zombie z = coll.GetComponent<Zombie>();
    if (z == null || z.dead)
    {
      return;
    }
    if (damage.type == DamageType.Explosion)
    {
      explode();
    }
    else
    {
      z.takeDamage(damage, transform.position, GetComponent<Rigidbody>().velocity.normalized);
    }
    Destroy(gameObject);
  }

  public void explode()
  {
    GameObject[] zl = RoadManager.instance.getNearZomInDistance(transform.position, damage.explosionRadius, 36);
    for (int i = 0; i < zl.Length; i++)
    {
      if (zl[i])
      {
        zl[i].GetComponent<Zombie>().takeDamage(damage, transform.position, Vector3.zero);
      }
    }
  }
}
