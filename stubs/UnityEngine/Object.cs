// Stand-in for Unity's engine: objects, components and behaviours, as plain C# objects in one scene
// list (Engine.scene). A destroyed object equals null; a child's position ignores its parent's scale.
using System.Collections;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public class Object
{
    public string name;
    internal bool destroyed;

    internal virtual bool Gone => destroyed;

    public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>Takes effect at the end of the frame.</summary>
    public static void Destroy(Object obj) => Engine.doomed.Add(obj);

    /// <summary>A copy of the original placed in the scene; its components carry the original's field values.</summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        copy.transform.localScale = original.transform.localScale;
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // Unlike Unity, which copies the child objects too and points references inside the copied
        // hierarchy at the copies, this stub copies only the object's own components as shallow
        // clones. Fields that point at the original's components therefore keep pointing at the
        // original.
        foreach (var component in original.components.Skip(1))
        {
            copy.Attach((Component)component.MemberwiseClone());
        }
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.scene.Add(this);
        transform = AddComponent<Transform>();
    }

    internal override bool Gone => destroyed || transform.parent is not null && transform.parent.gameObject.Gone;

    public bool CompareTag(string tag) => this.tag == tag;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Unlike Unity, adding a component here runs no Awake or OnEnable.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    internal Component Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name && !g.Gone);

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag && !g.Gone).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    internal override bool Gone => destroyed || gameObject.Gone;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component
{
    Transform parentTransform;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new(1, 1, 1);

    /// <summary>Setting it keeps the world position and rotation, as in Unity.</summary>
    public Transform parent
    {
        get => parentTransform;
        set
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parentTransform = value;
            (position, rotation) = (worldPosition, worldRotation);
        }
    }

    public Vector3 position
    {
        get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent is null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * new Vector3(0, 0, 1);

    public Vector3 right => rotation * new Vector3(1, 0, 0);

    /// <summary>Turns about the transform's own axes.</summary>
    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

    public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
}
