// Stand-in for UnityEngine's object model (Object, Component, Behaviour, MonoBehaviour, GameObject, Transform).
namespace UnityEngine
{
    public class Object { public string name; }
    public class Component : Object { }
    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { }
    public sealed class GameObject : Object { }
    public class Transform : Component { }
}
