// Stand-in for the Unity engine: the members that src/ calls, and those that example/ needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x, y = y;

    public float magnitude => MathF.Sqrt(x * x + y * y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public override string ToString() => $"({x:0.00}, {y:0.00})";
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        t = Mathf.Clamp(t, 0, 1);
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public class GameObject
{
    // The objects of the level that is loaded, active or not.
    public static List<GameObject> all = new();

    public string name;
    public bool activeSelf = true;
    public Transform transform;
    public List<Component> components = new();

    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        foreach (Type type in types)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
        }
        all.Add(this);
    }

    public static GameObject Find(string name) => all.Find(o => o.activeSelf && o.name == name);

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Transform is held apart from the components list here, so GetComponent&lt;Transform&gt;()
    /// gives null, unlike Unity, where it returns the object's transform.
    /// </summary>
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    /// <summary>
    /// A method that no script has is silently skipped here, while Unity's SendMessage by default
    /// logs an error when no receiver has it.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
        {
            script.Call(methodName, value);
        }
    }
}

public class Component
{
    public GameObject gameObject;
    public bool enabled = true;

    public Transform transform => gameObject.transform;

    public string name => gameObject.name;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public static List<(MonoBehaviour script, string method, float time)> invokes = new();

    public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.time + time));

    public static void RunDueInvokes()
    {
        foreach (var i in invokes.FindAll(i => i.time <= Time.time))
        {
            invokes.Remove(i);
            i.script.Call(i.method, null);
        }
    }

    internal void Call(string methodName, object value)
    {
        MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : [value]);
    }
}

public class Transform : Component
{
    public Vector3 position, localScale = new Vector3(1, 1, 1);
    public Transform parent;
}

public class Camera : Component
{
    /// <summary>
    /// Takes the first Camera of any object, active or not, with no tag check, unlike Unity, which
    /// takes the first enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main => GameObject.all.SelectMany(o => o.GetComponents<Camera>()).FirstOrDefault();
}

public class Animator : Component
{
    public string state;
    public float normalizedTime;
    public Dictionary<string, bool> bools = new();

    public void Play(string stateName) => state = stateName;

    public void SetBool(string name, bool value) => bools[name] = value;

    public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
    {
        state = stateName;
        normalizedTime = normalizedTimeOffset;
    }
}

public class ParticleSystem : Component
{
    public bool isPlaying = true;

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class Collider2D : Component { }

public class Collision2D
{
    public GameObject gameObject;
    public Vector2 relativeVelocity;
}

public class Joint2D : Component
{
    public float breakForce = float.PositiveInfinity;
}

public class HingeJoint2D : Joint2D { }

public class Rigidbody2D : Component
{
    public float mass = 1, gravityScale = 1, rotation, angularVelocity, torque;
    public bool freezeRotation;
    public Vector2 velocity, force;

    public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);

    public void AddRelativeForce(Vector2 f)
    {
        float r = rotation * MathF.PI / 180;
        AddForce(new Vector2(f.x * MathF.Cos(r) - f.y * MathF.Sin(r), f.x * MathF.Sin(r) + f.y * MathF.Cos(r)));
    }

    public void AddTorque(float t) => torque += t;
}

public static class Physics2D
{
    // One step of gravity and the forces added since the last; it finds no contacts.
    public static void Simulate(float step)
    {
        foreach (GameObject o in GameObject.all)
        {
            foreach (Rigidbody2D rb in o.GetComponents<Rigidbody2D>())
            {
                rb.velocity.x += rb.force.x / rb.mass * step;
                rb.velocity.y += (rb.force.y / rb.mass - 9.81f * rb.gravityScale) * step;
                o.transform.position.x += rb.velocity.x * step;
                o.transform.position.y += rb.velocity.y * step;
                if (!rb.freezeRotation)
                {
                    rb.angularVelocity += rb.torque / rb.mass * step;
                    rb.rotation += rb.angularVelocity * step;
                }
                rb.force = new Vector2(0, 0);
                rb.torque = 0;
            }
            // A joint breaks here only when its breakForce is exactly 0, whatever force acts on
            // it, while Unity breaks a joint when the force on it exceeds breakForce.
            foreach (Joint2D joint in o.GetComponents<Joint2D>().Where(j => j.breakForce == 0))
            {
                o.components.Remove(joint);
                o.SendMessage("OnJointBreak2D", joint);
            }
        }
    }
}
