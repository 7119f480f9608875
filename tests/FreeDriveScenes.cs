using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A stunt reader that keeps what the car's stunt detector reports, as a challenge's reader would
/// take it: live (RegisterStun) and banked (RecordStun).
/// </summary>
public class StuntRecorder : StuntReader
{
    public readonly List<(StunType stun, float quantity)> live = new List<(StunType, float)>();
    public readonly List<(StunType stun, float quantity)> banked = new List<(StunType, float)>();

    public override void RegisterStun(StunType stun, float quantity) => live.Add((stun, quantity));

    public override void RecordStun(StunType stun, float quantity) => banked.Add((stun, quantity));

    public List<float> Live(StunType stun) => live.FindAll(x => x.stun == stun).ConvertAll(x => x.quantity);

    public List<float> Banked(StunType stun) => banked.FindAll(x => x.stun == stun).ConvertAll(x => x.quantity);
}

/// <summary>What the free-drive tests build beyond the game's scenes.</summary>
public static class FreeDriveScenes
{
    /// <summary>
    /// A part of a car touches a trigger: both get OnTriggerEnter with the other's collider, and so
    /// does the car's own object, as the physics engine sends it to the rigidbody's object too. A
    /// disabled collider touches nothing.
    /// </summary>
    public static void Touch(Collider carPart, Collider other)
    {
        if (!carPart.enabled || !other.enabled)
        {
            return;
        }
        Enter(other.gameObject, carPart);
        Enter(carPart.gameObject, other);
        Rigidbody body = carPart.attachedRigidbody;
        if (body != null && body.gameObject != carPart.gameObject)
        {
            Enter(body.gameObject, other);
        }
    }

    static void Enter(GameObject go, Collider other)
    {
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        if (System.Array.Exists(go.GetComponents<MonoBehaviour>(), x => x.GetType().GetMethod("OnTriggerEnter", flags) != null))
        {
            go.SendMessage("OnTriggerEnter", other);
        }
    }
}
