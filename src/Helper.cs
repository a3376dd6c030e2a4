using UnityEngine;

/// <summary>
/// Follows the player at an offset and shoots the nearest zombie with its weapon until bye().
/// </summary>
public class Helper : MonoBehaviour
{
  public Weapon weapon;
  public float speed = 8;
  public Vector3 offset = new Vector3(2, 0, -1);

  GameObject curTarget;
  float lastTargetCheck;

  void Update()
  {
    Vector3 pos = PlayerManager.instance.getPlayerPosition() + offset;
    transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);

    if (lastTargetCheck + 0.2f < Time.time)
    {
      curTarget = RoadManager.instance.getNearZom(transform.position);
      lastTargetCheck = Time.time;
    }
    if (curTarget)
    {
      transform.localRotation = Quaternion.LookRotation(curTarget.transform.position - transform.position);
      weapon._update(transform.forward);
    }
    else
    {
      weapon.stop();
    }
  }

  public void bye()
  {
    weapon.stop();
    Destroy(gameObject);
  }
}
