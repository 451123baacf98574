// Stand-in for Unity's engine: the camera, rays and box physics. A collider is an axis-aligned box
// centred on its transform, the size of its localScale; touching faces do not overlap.
using Numerics = System.Numerics;

namespace UnityEngine;

public class Camera : Component
{
    /// <summary>The camera on the object tagged "MainCamera".</summary>
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault();

    /// <summary>From the camera's position; (0.5, 0.5) goes along its forward. A 60° view on a square screen.</summary>
    public Ray ViewportPointToRay(Vector3 position) =>
        new(transform.position, transform.rotation * new Vector3((position.x - 0.5f) * 1.1547f, (position.y - 0.5f) * 1.1547f, 1));
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }

    public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct RaycastHit
{
    public Vector3 point;
}

public struct LayerMask
{
    int value;

    public static implicit operator int(LayerMask mask) => mask.value;

    public static implicit operator LayerMask(int value) => new() { value = value };
}

public class Collider : Component
{
    public bool isTrigger;

    internal Numerics.Vector3 Half => transform.localScale.Num / 2;

    internal bool Overlaps(Vector3 center, Collider other)
    {
        var gap = Numerics.Vector3.Abs(center.Num - other.transform.position.Num) - Half - other.Half;
        return gap.X < 0 && gap.Y < 0 && gap.Z < 0;
    }
}

public class CharacterController : Collider
{
    /// <summary>Moves unless the moved box would overlap a collider that is not a trigger.</summary>
    public void Move(Vector3 motion)
    {
        var to = transform.position + motion;
        if (!Physics.Colliders.Any(c => c != this && !c.isTrigger && Overlaps(to, c)))
        {
            transform.position = to;
        }
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Collision
{
    public GameObject gameObject { get; internal set; }
}

public static class Physics
{
    static HashSet<(Collider, Collider)> contacts = new();

    internal static IEnumerable<Collider> Colliders => Engine.scene.Where(g => !g.Gone).SelectMany(g => g.components).OfType<Collider>();

    /// <summary>Moves the rigidbodies, then sends the messages of the contacts that began or ended.</summary>
    internal static void Step(float deltaTime)
    {
        foreach (var body in Engine.scene.SelectMany(g => g.components).OfType<Rigidbody>())
        {
            body.transform.position += body.velocity * deltaTime;
        }
        var colliders = Colliders.ToList();
        var overlapping = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                if (colliders[i].Overlaps(colliders[i].transform.position, colliders[j]))
                {
                    overlapping.Add((colliders[i], colliders[j]));
                }
            }
        }
        foreach (var (a, b) in overlapping.Except(contacts))
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTriggerEnter", b);
                Engine.Send(b.gameObject, "OnTriggerEnter", a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }
        // A pair that ends because one of them was destroyed sends nothing.
        foreach (var (a, b) in contacts.Except(overlapping).Where(pair => !pair.Item1.Gone && !pair.Item2.Gone))
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTriggerExit", b);
                Engine.Send(b.gameObject, "OnTriggerExit", a);
            }
        }
        contacts = overlapping;
    }

    /// <summary>The nearest collider the ray enters ahead of its origin; one that holds the origin is not hit.</summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default;
        float nearest = float.PositiveInfinity;
        foreach (var collider in Colliders)
        {
            var offset = ray.origin.Num - collider.transform.position.Num;
            var toLow = (-collider.Half - offset) / ray.direction.Num;
            var toHigh = (collider.Half - offset) / ray.direction.Num;
            var enters = Numerics.Vector3.Min(toLow, toHigh);
            var exits = Numerics.Vector3.Max(toLow, toHigh);
            float enter = Math.Max(enters.X, Math.Max(enters.Y, enters.Z));
            if (enter > 0 && enter < Math.Min(exits.X, Math.Min(exits.Y, exits.Z)) && enter < nearest)
            {
                nearest = enter;
                hitInfo.point = ray.GetPoint(enter);
            }
        }
        return nearest < float.PositiveInfinity;
    }

    /// <summary>True when a collider on a layer in the mask touches the sphere.</summary>
    public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
        Colliders.Any(c => (1 << c.gameObject.layer & layerMask) != 0
            && Numerics.Vector3.Max(Numerics.Vector3.Abs(position.Num - c.transform.position.Num) - c.Half, Numerics.Vector3.Zero).Length() <= radius);
}
