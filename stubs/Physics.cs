// Stand-in for the Unity engine's physics, kept plain: rigidbodies move by velocity, forces, drag
// and gravity down to a ground plane at y 0; colliders overlap as axis-aligned boxes; a pair that
// starts to overlap, one of them with a Rigidbody, gets OnTriggerEnter (a trigger among them) or
// OnCollisionEnter; a body is pushed out of a solid collider that has no Rigidbody. No rotation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Rigidbody : Component
  {
    public Vector3 velocity;
    public bool useGravity = true;
    public float mass = 1;
    public float drag;
    public float angularDrag = 0.05f;
    internal Vector3 force;

    /// <summary>As ForceMode.Force: applied over the next physics step.</summary>
    public void AddForce(Vector3 f) => force += f;

    /// <summary>Rotation is not simulated.</summary>
    public void AddRelativeTorque(Vector3 torque) { }

    public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
    {
      Vector3 d = transform.position - explosionPosition;
      float dist = d.magnitude;
      if (explosionRadius > 0 && dist > explosionRadius)
        return;
      d.y += upwardsModifier;
      AddForce(d.normalized * explosionForce * (explosionRadius > 0 ? 1 - dist / explosionRadius : 1));
    }
  }

  public abstract class Collider : Component
  {
    public bool isTrigger;
    public Vector3 center;
    internal abstract Vector3 half { get; }
    internal Vector3 min => transform.position + center - half;
    internal Vector3 max => transform.position + center + half;
  }

  public class BoxCollider : Collider
  {
    public Vector3 size = Vector3.one;
    internal override Vector3 half => size / 2;
  }

  public class CapsuleCollider : Collider
  {
    public float radius = 0.5f;
    public float height = 2;
    internal override Vector3 half => new Vector3(radius, height / 2 > radius ? height / 2 : radius, radius);
  }

  public class Collision
  {
    public GameObject gameObject;
  }

  public static class Physics
  {
    public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    static HashSet<(int, int)> touching = new HashSet<(int, int)>();

    internal static void step(float dt)
    {
      foreach (Rigidbody b in Engine.active<Rigidbody>())
      {
        Vector3 v = b.velocity + b.force / b.mass * dt;
        b.force = Vector3.zero;
        if (b.useGravity)
          v += gravity * dt;
        v = v / (1 + b.drag * dt);
        Vector3 p = b.transform.position + v * dt;
        if (p.y < 0)
        {
          p.y = 0;
          v.y = v.y < 0 ? 0 : v.y;
        }
        b.velocity = v;
        b.transform.position = p;
      }

      List<Collider> cs = Engine.active<Collider>().ToList();
      var now = new HashSet<(int, int)>();
      var begun = new List<(Collider, Collider)>();
      for (int i = 0; i < cs.Count; i++)
        for (int j = i + 1; j < cs.Count; j++)
        {
          Collider a = cs[i], c = cs[j];
          Rigidbody ra = a.GetComponent<Rigidbody>(), rc = c.GetComponent<Rigidbody>();
          if (ra == null && rc == null || !overlap(a, c))
            continue;
          now.Add((a.id, c.id));
          if (!touching.Contains((a.id, c.id)))
            begun.Add((a, c));
          if (!a.isTrigger && !c.isTrigger && (ra == null) != (rc == null))
            pushOut(ra == null ? c : a, ra == null ? a : c);
        }
      touching = now;
      foreach (var (a, c) in begun)
      {
        if (!a || !c)
          continue;
        if (a.isTrigger || c.isTrigger)
        {
          Engine.sendAll(a.gameObject, "OnTriggerEnter", c);
          Engine.sendAll(c.gameObject, "OnTriggerEnter", a);
        }
        else
        {
          Engine.sendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject });
          Engine.sendAll(c.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
        }
      }
    }

    static bool overlap(Collider a, Collider b)
    {
      Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
      return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
    }

    /// <summary>Moves the body along the axis of least depth until it just touches the solid.</summary>
    static void pushOut(Collider body, Collider solid)
    {
      Vector3 b0 = body.min, b1 = body.max, s0 = solid.min, s1 = solid.max;
      float[] depth = { s1.x - b0.x, b1.x - s0.x, s1.z - b0.z, b1.z - s0.z };
      int k = System.Array.IndexOf(depth, depth.Min());
      float d = depth[k] + 0.001f;
      Vector3 move = k == 0 ? new Vector3(d, 0, 0) : k == 1 ? new Vector3(-d, 0, 0) : k == 2 ? new Vector3(0, 0, d) : new Vector3(0, 0, -d);
      body.transform.position = body.transform.position + move;
    }
  }
}
