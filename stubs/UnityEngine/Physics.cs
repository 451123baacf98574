// Stand-in for Unity's engine: the camera, rays and the physics types.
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
}

public class CharacterController : Collider
{
    public void Move(Vector3 motion) => transform.position += motion;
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
    internal static void Step(float deltaTime) { }

    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default;
        return false;
    }

    public static bool CheckSphere(Vector3 position, float radius, int layerMask) => false;
}
