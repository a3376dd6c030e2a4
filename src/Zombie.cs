/*
 * A zombie that walks forward at a fixed speed through physics. It either wanders, turning to a
 * random heading every few seconds, or, when trace is set, turns toward the player at a set
 * interval. It dies when shot to zero health, hit by a car, lifted above 0.6 in y, or left more
 * than 26 behind the player on z. Dying drops an item or coin, adds score, and sets dead so
 * RoadManager removes it; setLevel scales its stats when it spawns.
 */
using UnityEngine;
using DamageEffect;

public class Zombie : MonoBehaviour
{
  [Header("stat")]
  public bool dead = false;

  public float health;
  public float power;
  public float velocity;

  public bool trace = false;
  public float traceUpdateTerm;

  public int point;

  private float lastTraceTime;
  private float lastNewDirTime;
  private float newDirTerm;

  public Transform center;

  private bool crash;

  private Animator ani;
  private Rigidbody body;

  private DamageEffectScript damEf;

  private void Start()
  {
    body = GetComponent<Rigidbody>();
    damEf = GetComponent<DamageEffectScript>();
    ani = GetComponentInChildren<Animator>();

    // Each zombie waits 6 to 9 seconds between wanders, since the integer Range excludes 4.
    newDirTerm = 6.0f + Random.Range(0, 4);
    newDirection();
  }

  private void FixedUpdate()
  {
    if (!crash && !dead)
    {
      Vector3 moveVec = transform.forward;
      moveVec *= velocity;
      // Zeroing vertical velocity keeps walking from lifting or sinking the body.
      moveVec.y = 0;
      body.velocity = moveVec;
    }
  }

  private void Update()
  {
    if (dead)
    {
      return;
    }

    if (trace)
    {
      if (lastTraceTime + traceUpdateTerm < Time.time)
      {
        lastTraceTime = Time.time;
        if (PlayerManager.instance)
        {
          Vector3 dir = PlayerManager.instance.getPlayerPosition() - transform.position;
          transform.localRotation = Quaternion.LookRotation(dir);
        }
      }
    }
    else
    {
      if (lastNewDirTime + newDirTerm < Time.time)
      {
        newDirection();
        lastNewDirTime = Time.time;
      }
    }

    if (PlayerManager.instance)
    {
      if (PlayerManager.instance.getPlayerPosition().z - transform.position.z > 26)
      {
        dead = true;
      }
      // A zombie thrown upward, as by a crash or an explosion, counts as dead from this point.
      if (transform.position.y > 0.6f)
      {
        dead = true;
      }
    }
  }

  private void newDirection()
  {
    if (crash)
    {
      return;
    }
    Vector3 moveVec = Vector3.zero;
    // Picks a yaw from 30 to 330 degrees, never within 30 degrees of facing +z.
    moveVec.y = Random.Range(30f, 330f);

    transform.localEulerAngles = moveVec;
  }

  /// <summary>
  /// The crash guard makes a second hit do nothing. The torque and upward force throw the body, and
  /// crash also stops FixedUpdate and newDirection.
  /// </summary>
  public void carCrash()
  {
    if (crash)
    {
      return;
    }
    crash = true;
    body.AddRelativeTorque(new Vector3(0.5f, 0, 1) * 1000.0f);
    body.AddForce(new Vector3(0, 1000, 0));

    SoundManager.instance.carCrashZom();

    Instantiate(EffectManager.instance.blood1, center.position, Quaternion.identity, center);
    Instantiate(EffectManager.instance.crashBlood, center.position, Quaternion.identity, center);

    dead = true;
    ItemDropManager.instance.dropCoin(transform.position);
    UIManager.instance.commonHud.addScore(1);
  }

  private void OnCollisionEnter(Collision coll)
  {
    if (dead)
    {
      return;
    }
    if (coll.gameObject.tag == "Wall")
    {
      newDirection();
    }
    else if (coll.gameObject.tag == "Player")
    {
      // Against a dead player the zombie stops and plays the eating animation instead of dealing
      // damage.
      if (coll.gameObject.GetComponent<Player>().curState == Player.State.Dead)
      {
        velocity = 0;
        ani.CrossFade("Zombie_Eating", 0.1f);
      }
      else
      {
        coll.gameObject.GetComponent<Player>().takeDamage(power);
      }
    }
  }

  public void takeDamage(Damage d, Vector3 bulletPos, Vector3 dir)
  {
    if (dead)
    {
      return;
    }

    damEf.Blink(0f, 0.15f);
    Destroy(Instantiate(EffectManager.instance.blood2, center.position, Quaternion.identity), 0.6f);

    health -= d.power;

    if (health <= 0)
    {
      ani.CrossFade("Zombie_Idle", 0.1f);
      if (d.type == DamageType.Explosion)
      {
        // An explosion pushes from the bullet position with upward lift; any other hit spins the
        // body forward or back by the sign of dir.z and pushes it along dir.
        body.AddExplosionForce(2800, bulletPos, d.explosionRadius, 3200);
      }
      else
      {
        float dirV = dir.z < 0 ? -0.5f : 0.5f;
        body.AddRelativeTorque(new Vector3(dirV, 0, 0) * 1000.0f);
        body.AddForce(dir * 1000);
      }
      dead = true;
      ItemDropManager.instance.dropItem(transform.position);
      UIManager.instance.commonHud.addScore(point);
      float rn = Random.value;
      // The death sound plays on about 15% of kills.
      if (rn > 0.7f && rn < 0.85f)
      {
        SoundManager.instance.zomDie();
      }
    }


  }

  public void setLevel(int lv)
  {
    // Each level adds 12% health and 4% power and speed on top of the prefab values, so 100 health
    // at level 5 becomes 160.
    health = health + (health * (lv * 0.12f));
    power = power + (power * (lv * 0.04f));
    velocity = velocity + (velocity * (lv * 0.04f));

    // Keeps the spawn height at or below 0.2, well under the 0.6 height at which Update marks the
    // zombie dead.
    if (transform.position.y > 0.2f)
    {
      Vector3 pos = transform.position;
      pos.y = 0.2f;
      transform.position = pos;
    }
  }
}
