/*
 * Builds the level as a chain of road segments, each 560 units long along z, and spawns zombies
 * onto them. Live zombies are kept in a list that other code queries for the nearest one, a random
 * one, or those within a distance. Each createRoad places a random road at startZ, tells it its
 * start and end, then moves startZ forward and raises curLevel, which scales zombie count and
 * stats.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadManager : MonoBehaviour
{
  public static RoadManager instance;

  [Header("stat")]
  public int curLevel = 0;

  [Header("road")]
  public GameObject backWall;
  public float startZ = 0;
  public GameObject[] roadList;

  [Header("zombie")]
  private float genWidth = 20;
  private float genHeight = 20;
  private List<GameObject> zomList = new List<GameObject>();

  private static float roadLength = 560;
  private float lastZomSound;

  private void Awake()
  {
    instance = this;
  }

  private void Update()
  {
    // Every 6 seconds there is a 15% chance of an ambient zombie sound.
    if (lastZomSound + 6 < Time.time)
    {
      lastZomSound = Time.time;
      if (Random.value < 0.15f)
      {
        SoundManager.instance.zomSound();
      }
    }

    for (int i = 0; i < zomList.Count; i++)
    {
      // Dead zombies leave the list at once, but their objects remain for 3 more seconds.
      if (zomList[i].GetComponent<Zombie>().dead)
      {
        Destroy(zomList[i], 3.0f);
        zomList.Remove(zomList[i]);
      }
    }
  }

  public void createRoad()
  {
    Vector3 startPos = new Vector3(0, 0, startZ);

    int rn = Random.Range(0, roadList.Length);
    GameObject r = Instantiate(roadList[rn], startPos, Quaternion.identity);
    r.GetComponent<Road>().startPos = startPos;
    r.GetComponent<Road>().endPos = startPos + new Vector3(0, 0, roadLength);

    startZ += roadLength;

    curLevel++;
  }

  public void destroyRoad(GameObject dr)
  {
    Destroy(dr.GetComponentInParent<Road>().gameObject);
  }

  public void genZoms(Road curRoad, Vector3 curPos, float dis)
  {
    Vector3 genPos = curPos;
    genPos.z += dis;

    // The count rises by 3 per level from 12 and caps at 36: level 4 gives 24, and level 8 or
    // above gives 36.
    int count = 12 + curLevel * 3;
    if (count > 36)
    {
      count = 36;
    }

    for (int i = 0; i < count; i++)
    {
      // Zombies spread over x from -9 to 9 and over z within 40 either side of curPos.z plus dis;
      // y starts at 0.
      float xPos = (Random.Range(0f, 18f) - 9);
      float zPos = genPos.z + (Random.Range(0f, 80f) - 40);

      int rn = Random.Range(0, curRoad.zl.Length);
      GameObject z = Instantiate(curRoad.zl[rn], new Vector3(xPos, 0, zPos), Quaternion.identity);
      z.GetComponent<Zombie>().setLevel(curLevel);

      zomList.Add(z);
    }
  }

  public GameObject getNearZom(Vector3 curPos)
  {
    GameObject rz = null;

    // A zombie 10000 or more units away is never chosen; the method returns null when none
    // qualifies.
    float lastDis = 10000;

    for (int i = 0; i < zomList.Count; i++)
    {
      Zombie z = zomList[i].GetComponent<Zombie>();
      if (!z.dead)
      {
        float curDis = Vector3.Distance(curPos, z.transform.position);
        if (curDis < lastDis)
        {
          lastDis = curDis;
          rz = zomList[i];
        }
      }
    }

    return rz;
  }

  public GameObject getRandomZom()
  {
    int rn = Random.Range(0, zomList.Count);
    return zomList[rn];
  }

  public GameObject[] getNearZomInDistance(Vector3 curPos, float dis, int count)
  {
    // Fills up to count slots, in list order rather than nearest first, with live zombies closer
    // than dis; any unfilled slots stay null.
    GameObject[] rl = new GameObject[count];
    int c = 0;

    for (int i = 0; i < zomList.Count; i++)
    {
      Zombie z = zomList[i].GetComponent<Zombie>();
      if (!z.dead)
      {
        float curDis = Vector3.Distance(curPos, z.transform.position);
        if (curDis < dis)
        {
          rl[c] = zomList[i];
          c++;
        }
      }
      if (c >= count)
      {
        break;
      }
    }

    return rl;
  }
}
