using System.Collections;
using UnityEngine;

/// <summary>
/// Called in where it is placed: explodes, one after another, on the live zombies within range,
/// through its Bullet's explosion damage.
/// </summary>
[RequireComponent(typeof(Bullet))]
public class MissileStrike : MonoBehaviour
{
  public float range = 60;
  public int count = 36;
  public float term = 0.05f;
  public GameObject explosionEffect;
  public AudioClip snd;

  GameObject[] targets;

  public void setTarget()
  {
    Vector3 p = transform.position;
    p.y = 0;
    targets = RoadManager.instance.getNearZomInDistance(p, range, count);
    StartCoroutine("strike");
  }

  IEnumerator strike()
  {
    for (int i = 0; i < targets.Length; i++)
    {
      if (targets[i])
      {
        transform.position = targets[i].transform.position;
        GetComponent<Bullet>().explode();
        SoundManager.instance.audioFx.PlayOneShot(snd, 0.3f);
        if (explosionEffect)
        {
          Destroy(Instantiate(explosionEffect, transform.position, Quaternion.identity), 2);
        }
        yield return new WaitForSeconds(term);
      }
    }
    Destroy(gameObject);
  }
}
