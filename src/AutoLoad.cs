/*
 * Keeps one static list of subscribers shared by all instances, and fires it either when any
 * instance is disabled or when LaunchAutoLoad is called directly.
 */
using UnityEngine;

public class AutoLoad : MonoBehaviour {

    public delegate void AutoLoadSignal();

    private static AutoLoadSignal autoLoadSignal;


    public static event AutoLoadSignal OnAutoLoadSignal { add { autoLoadSignal += value; } remove { autoLoadSignal -= value; } }


    void OnDisable()
    {
        if (autoLoadSignal != null)
        {
            autoLoadSignal();
        }
    }

    public static void LaunchAutoLoad()
    {
        if (autoLoadSignal != null)
        {
            autoLoadSignal();
        }
    }
}
