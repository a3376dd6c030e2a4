/*
 * Spins its object every frame at the given degrees per second about x, y and z.
 */
using UnityEngine;

public class ObjRotate : MonoBehaviour
{
  public float xspeed;
  public float yspeed;
  public float zspeed;

  private void Update()
  {
    transform.Rotate(xspeed * Time.deltaTime, yspeed * Time.deltaTime, zspeed * Time.deltaTime);
  }
}
