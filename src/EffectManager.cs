/*
 * Awake publishes this component as the static instance, so other scripts reach its blood prefabs
 * and floating-text prefab without a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectManager : MonoBehaviour
{
  public static EffectManager instance;

  [Header("blood")]
  public GameObject blood1;
  public GameObject blood2;
  public GameObject crashBlood;

  [Header("message")]
  public GameObject msg3d;

  void Awake()
  {
    instance = this;
  }

  /// <summary>
  /// Shows msg at pos for time seconds.
  /// </summary>
  public void Msg3d(Vector3 pos, string msg, float time)
  {
    GameObject m = Instantiate(msg3d, pos, Quaternion.identity);
    m.GetComponent<Text>().text = msg;
    Destroy(m, time);
  }
}
