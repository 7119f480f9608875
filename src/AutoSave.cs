using UnityEngine;

/// <summary>
/// Static signal telling the managers to save their state now.
/// </summary>
public class AutoSave : MonoBehaviour
{
    public delegate void AutosaveSignal();

    public static event AutosaveSignal OnAutosaveSignal;
}
