using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A vehicle: stands still on display (isIdle); in play it drives forward by itself, moves sideways
/// while a side button is held, crashes through zombies at a cost in health and sets off the road's
/// events as the character does on foot.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class HoverCarControl : MonoBehaviour
{
  [Header("vehicle")]
  public VehicleType type;
  public ObscuredString codeName;
  public ObscuredInt price;
  public bool isIdle;

  [Header("stat")]
  public float health = 100;
  public float crashDamage = 10;
  public float speed = 20;
  public float sideSpeed = 10;

  float healthMax;
  bool left, right;
  Rigidbody body;

  void Start()
  {
    body = GetComponent<Rigidbody>();
    healthMax = health;
    if (!isIdle)
    {
      UIManager.instance.carHud.setCarHP(health, healthMax);
    }
  }

  void FixedUpdate()
  {
    if (isIdle)
    {
      return;
    }
    Vector3 v = body.velocity;
    v.z = speed;
    v.x = left ? -sideSpeed : right ? sideSpeed : 0;
    body.velocity = v;
  }

  void OnCollisionEnter(Collision coll)
  {
    if (isIdle || health <= 0)
    {
      return;
    }
    Zombie z = coll.gameObject.GetComponent<Zombie>();
    if (z)
    {
      if (z.dead)
      {
        return;
      }
      z.carCrash();
      health -= crashDamage;
      UIManager.instance.carHud.setCarHP(health, healthMax);
      if (health <= 0)
      {
        PlayerManager.instance.destroyVehicle();
      }
    }
    else if (coll.gameObject.tag == "Wall")
    {
      // Louder the faster the car hits.
      SoundManager.instance.carCrash(body.velocity.magnitude * 0.02f);
    }
  }

  void OnTriggerEnter(Collider coll)
  {
    if (isIdle)
    {
      return;
    }
    if (coll.tag == "EventCreate")
    {
      RoadManager.instance.createRoad();
    }
    else if (coll.tag == "EventDestroy")
    {
      RoadManager.instance.destroyRoad(coll.gameObject);
    }
    else if (coll.tag == "EventZom")
    {
      RoadManager.instance.genZoms(coll.GetComponentInParent<Road>(), transform.position, 120);
    }
    else if (coll.tag == "item" && coll.GetComponent<Item>().type == Item.ItemType.Coin)
    {
      SoundManager.instance.audioFx.PlayOneShot(coll.GetComponent<Item>().snd, 0.08f);
      DataManager.instance.addCoin(1);
      UIManager.instance.commonHud.updateCoin();
      Destroy(coll.gameObject);
    }
  }

  public void leftDown()
  {
    left = true;
  }

  public void leftUp()
  {
    left = false;
  }

  public void rightDown()
  {
    right = true;
  }

  public void rightUp()
  {
    right = false;
  }
}
