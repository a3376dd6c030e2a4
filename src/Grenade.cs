/*
 * setTargetPos flattens the target to y 0 and arms flight. Each Update then moves the grenade at
 * most speed × deltaTime toward it: at 25 and a 0.02 s frame, that is 0.5 units. Within 0.1 units
 * it stops, explodes once, plays its sound and destroys itself.
 */
using UnityEngine;

/// <summary>
/// Flies to its target point and explodes there through its Bullet's explosion damage.
/// </summary>
[RequireComponent(typeof(Bullet))]
public class Grenade : MonoBehaviour
{
  public float speed = 25;
  public GameObject explosionEffect;
  public AudioClip snd;

  Vector3 targetPos;
  bool flying;

  public void setTargetPos(Vector3 pos)
  {
    targetPos = pos;
    targetPos.y = 0;
    flying = true;
  }

  void Update()
  {
    if (!flying)
    {
      return;
    }
    transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
    if (Vector3.Distance(transform.position, targetPos) < 0.1f)
    {
      flying = false;
      GetComponent<Bullet>().explode();
      SoundManager.instance.audioFx.PlayOneShot(snd, 0.5f);
      if (explosionEffect)
      {
        Destroy(Instantiate(explosionEffect, transform.position, Quaternion.identity), 2);
      }
      Destroy(gameObject);
    }
  }
}
