// Stand-in for the Unity engine: what UltraMines calls, and Engine, which runs frames for a host.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x}, {y}, {z})";
}

public struct Quaternion
{
    public static Quaternion identity;
}

public class Transform
{
    /// <summary>
    /// In this stub, forward is a fixed field that starts at +z. In Unity it is worked out from the
    /// object's rotation.
    /// </summary>
    public Vector3 position, forward = new(0, 0, 1);
}

public class Object
{
    public string name;

    /// <summary>
    /// This stub makes only a new, bare object named with "(Clone)" at the given position. It
    /// ignores rotation. Unity also copies the original's components and children and applies the
    /// rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
        new(original.name + "(Clone)") { transform = { position = position } };
}

public class GameObject : Object
{
    public Transform transform = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.Scene.Add(this);
    }

    public static GameObject Find(string name) => Engine.Scene.Find(o => o.name == name);

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        var component = new T();
        Engine.Components.Add(component);
        Engine.Starting.Add(component);
        component.Call("Awake");
        return component;
    }
}

public class MonoBehaviour : Object
{
    internal void Call(string method) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public enum KeyCode { P, Slash, Equals, Minus }

public static class Input
{
    internal static KeyCode[] held = [], down = [];

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Engine
{
    public static List<GameObject> Scene = [];
    internal static List<MonoBehaviour> Components = [], Starting = [];
    static List<(IEnumerator routine, double wakeAt)> waiting = [];
    static double time;

    public static void Clear()
    {
        Scene.Clear();
        Components.Clear();
        Starting.Clear();
        waiting.Clear();
        Input.held = [];
    }

    // One frame with these keys held: Start once, Update, then the coroutines that are due.
    public static void Frame(float seconds, params KeyCode[] keys)
    {
        time += seconds;
        Input.down = keys.Except(Input.held).ToArray();
        Input.held = keys;
        Starting.ForEach(c => c.Call("Start"));
        Starting.Clear();
        Components.ForEach(c => c.Call("Update"));
        foreach (var wait in waiting.Where(w => w.wakeAt <= time).ToList())
        {
            waiting.Remove(wait);
            Resume(wait.routine);
        }
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            waiting.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }
}
