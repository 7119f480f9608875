// Stand-in for the vehicle-physics package's TireMarkCreate: only the static switch that turns tire marks off; no marks are drawn.
using UnityEngine;

public class TireMarkCreate : MonoBehaviour
{
    public static bool disableOnStart;

    static TireMarkCreate()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        disableOnStart = false;
    }
}
