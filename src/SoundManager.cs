/*
 * Keeps one persistent instance that plays one-shot sound effects through a single AudioSource,
 * each method using its own fixed clip and volume. The zombie death and zombie idle sounds each
 * pick between two clips with even odds.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
  public static SoundManager instance = null;

  public AudioSource audioFx;
  public AudioClip sndCoin;
  public AudioClip sndWeaponEquip;
  public AudioClip sndSoldierEquip;
  public AudioClip sndCarStart;
  public AudioClip sndCarFire;
  public AudioClip sndCarCrashZom;

  public AudioClip sndZomDie1;
  public AudioClip sndZomDie2;
  public AudioClip sndZom1;
  public AudioClip sndZom2;

  public AudioClip sndCarCrash;

  /// <summary>
  /// The first instance is kept across scene loads; any later one destroys its own object.
  /// </summary>
  void Awake()
  {
    if (instance == null)
    {
      instance = this;
    }
    else if (instance != this)
    {
      Destroy(gameObject);
    }

    DontDestroyOnLoad(gameObject);
  }

  public void weaponEquip()
  {
    audioFx.PlayOneShot(sndWeaponEquip, 0.15f);
  }

  public void carStart()
  {
    audioFx.PlayOneShot(sndCarStart, 0.5f);
  }

  public void carCrashZom()
  {
    audioFx.PlayOneShot(sndCarCrashZom, 0.23f);
  }

  public void increaseCoin()
  {
    audioFx.PlayOneShot(sndCoin, 0.25f);
  }

  public void zomDie()
  {
    if (Random.value > 0.5f)
    {
      audioFx.PlayOneShot(sndZomDie1, 0.07f);
    }
    else
    {
      audioFx.PlayOneShot(sndZomDie2, 0.07f);
    }
  }

  public void zomSound()
  {
    if (Random.value > 0.5f)
    {
      audioFx.PlayOneShot(sndZom1, 0.13f);
    }
    else
    {
      audioFx.PlayOneShot(sndZom2, 0.13f);
    }
  }

  /// <summary>
  /// The caller supplies the volume here, unlike the other methods.
  /// </summary>
  public void carCrash(float vol)
  {
    audioFx.PlayOneShot(sndCarCrash, vol);
  }

  public void soldierEquip()
  {
    audioFx.PlayOneShot(sndSoldierEquip, 0.5f);
  }
}
