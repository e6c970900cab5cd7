// Stands in for the Unity engine: what the game's scripts and its start use, no physics or rendering.
global using Vector3 = System.Numerics.Vector3;
global using Quaternion = System.Numerics.Quaternion;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime, time, timeScale = 1;
}

public static class Mathf
{
    public static int Min(int a, int b) => Math.Min(a, b);
}

public static class Random
{
    public static float Range(float min, float max) => min + (max - min) * System.Random.Shared.NextSingle();
}

public static class Debug
{
    public static void LogWarning(object message) => Console.WriteLine(message);
}

public class SerializeField : Attribute
{
}

public enum KeyCode
{
    Mouse0,
    R
}

public static class Input
{
    // The keys that went down or up in this frame.
    public static HashSet<KeyCode> down = new(), up = new();

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public class GameObject
{
    public List<Component> components = new();
    public bool activeSelf = true;
    public Transform transform => GetComponent<Transform>();

    public GameObject()
    {
        AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Only stores the flag, unlike Unity, where an inactive object's scripts get no Update;
    /// Engine.Frame here still calls them.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject();
        copy.components = original.components.ConvertAll(c => (Component)c.MemberwiseClone());
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.scene.Add(copy);
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.Identity;
    public Vector3 forward => Vector3.Transform(Vector3.UnitZ, rotation);
}

public class Rigidbody : Component
{
    /// <summary>
    /// Nothing applies this velocity, so bodies never move in this stub, unlike Unity's physics.
    /// </summary>
    public Vector3 velocity;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Step(new Routine(this, routine, false));
    }

    public void StopAllCoroutines()
    {
        Engine.routines.RemoveAll(r => r.owner == this && !r.invoke);
    }

    public void InvokeRepeating(string name, float delay, float rate)
    {
        Engine.Step(new Routine(this, Repeat(name, delay, rate), true));
    }

    IEnumerator Repeat(string name, float delay, float rate)
    {
        yield return new WaitForSeconds(delay);
        while (true)
        {
            Engine.Call(this, name);
            yield return new WaitForSeconds(rate);
        }
    }
}

public record Routine(MonoBehaviour owner, IEnumerator steps, bool invoke)
{
    public float due;
}

public static class Engine
{
    public static List<GameObject> scene = new();
    public static List<Routine> routines = new();
    static HashSet<MonoBehaviour> started = new();

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (var behaviour in scene.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()))
        {
            if (started.Add(behaviour))
            {
                Call(behaviour, "Start");
            }
            Call(behaviour, "Update");
        }
        routines.FindAll(r => r.due <= Time.time).ForEach(Step);
        Input.down.Clear();
        Input.up.Clear();
    }

    // Runs a routine to its next yield and waits the seconds it yields.
    public static void Step(Routine routine)
    {
        routines.Remove(routine);
        if (routine.steps.MoveNext())
        {
            // Every yielded value is cast to WaitForSeconds, so yielding null throws here, whereas
            // Unity resumes the coroutine on the next frame.
            routine.due = Time.time + ((WaitForSeconds)routine.steps.Current).seconds;
            routines.Add(routine);
        }
    }

    public static void Call(MonoBehaviour behaviour, string name)
    {
        behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}
