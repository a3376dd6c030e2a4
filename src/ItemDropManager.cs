/*
 * Spawns drops 4 units ahead on z of a given position, using prefab groups set in the inspector.
 * dropCoin is a coin flip. dropItem rolls nested random values to choose a coin, a weapon, a
 * vehicle group, a grenade or another item. createVehicleItem looks up a vehicle pickup by type
 * across the four groups in order.
 */
using UnityEngine;

public class ItemDropManager : MonoBehaviour
{
  public static ItemDropManager instance;

  [Header("item")]
  public GameObject coin;
  public GameObject grenade;
  public GameObject[] etcItem;
  public GameObject[] weaponGroup1;
  public GameObject[] vehicleGroup1;
  public GameObject[] vehicleGroup2;
  public GameObject[] vehicleGroup3;
  public GameObject[] vehicleGroup4;

  private void Awake()
  {
    instance = this;
  }

  public void dropCoin(Vector3 pos)
  {
    // About half of the calls return without dropping anything.
    float rn = Random.value;

    if (rn < 0.5f)
    {
      return;
    }

    Vector3 dp = pos;
    dp.z += 4;
    Instantiate(coin, dp, Quaternion.identity);
  }

  public void dropItem(Vector3 pos)
  {
    Vector3 dp = pos;
    dp.z += 4;

    float rn = Random.value;

    // First roll: below 0.52 a coin drops, 0.52 to 0.72 goes on to the nested rolls, and from 0.72
    // up nothing drops.
    if (rn < 0.52f)
    {
      Instantiate(coin, dp, Quaternion.identity);
    }
    else if (rn > 0.52f && rn < 0.72f)
    {
      rn = Random.value;
      // Second roll: up to 0.46 gives a random weapon, 0.46 to 0.64 a vehicle, and from 0.64 a
      // grenade or a misc item. For example, a first roll of 0.6 and a second of 0.5 picks a
      // vehicle.
      if (rn <= 0.46f)
      {
        int r = Random.Range(0, weaponGroup1.Length);
        Instantiate(weaponGroup1[r], dp, Quaternion.identity);
      }
      else if (rn > 0.46f && rn < 0.64f)
      {
        float rn2 = Random.value;

        // Vehicle group odds: below 0.5 gives group 1, 0.5 to 0.65 group 2, 0.65 to 0.75 group 3,
        // 0.75 to 0.80 group 4, and above 0.80 nothing, so earlier groups are far more likely.
        if (rn2 < 0.5f)
        {
          int r = Random.Range(0, vehicleGroup1.Length);
          Instantiate(vehicleGroup1[r], dp, Quaternion.identity);
        }
        else if (rn2 > 0.5f && rn2 < 0.65f)
        {
          int r = Random.Range(0, vehicleGroup2.Length);
          Instantiate(vehicleGroup2[r], dp, Quaternion.identity);
        }
        else if (rn2 > 0.65f && rn2 < 0.75f)
        {
          int r = Random.Range(0, vehicleGroup3.Length);
          Instantiate(vehicleGroup3[r], dp, Quaternion.identity);
        }
        else if (rn2 > 0.75f && rn2 < 0.80f)
        {
          int r = Random.Range(0, vehicleGroup4.Length);
          Instantiate(vehicleGroup4[r], dp, Quaternion.identity);
        }
      }
      else if (rn >= 0.64f)
      {
        float rn2 = Random.value;

        // Below 0.4 gives a grenade, 0.4 to 0.7 a random misc item, and above 0.7 nothing.
        if (rn2 < 0.4f)
        {
          Instantiate(grenade, dp, Quaternion.identity);
        }
        else if (rn2 > 0.4f && rn2 < 0.7f)
        {
          int r = Random.Range(0, etcItem.Length);
          Instantiate(etcItem[r], dp, Quaternion.identity);
        }
      }
    }
  }

  public void createVehicleItem(VehicleType type, Vector3 pos)
  {
    // The first prefab whose Item vehicleType matches wins, with groups searched from 1 to 4; if
    // none matches, nothing spawns. Unlike the random drops, this uses pos with no z offset.
    for (int i = 0; i < vehicleGroup1.Length; i++)
    {
      if (vehicleGroup1[i].GetComponent<Item>().vehicleType == type)
      {
        Instantiate(vehicleGroup1[i], pos, Quaternion.identity);
        return;
      }
    }
    for (int i = 0; i < vehicleGroup2.Length; i++)
    {
      if (vehicleGroup2[i].GetComponent<Item>().vehicleType == type)
      {
        Instantiate(vehicleGroup2[i], pos, Quaternion.identity);
        return;
      }
    }
    for (int i = 0; i < vehicleGroup3.Length; i++)
    {
      if (vehicleGroup3[i].GetComponent<Item>().vehicleType == type)
      {
        Instantiate(vehicleGroup3[i], pos, Quaternion.identity);
        return;
      }
    }
    for (int i = 0; i < vehicleGroup4.Length; i++)
    {
      if (vehicleGroup4[i].GetComponent<Item>().vehicleType == type)
      {
        Instantiate(vehicleGroup4[i], pos, Quaternion.identity);
        return;
      }
    }
  }
}
