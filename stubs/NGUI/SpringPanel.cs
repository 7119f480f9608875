// Stand-in for NGUI's SpringPanel: instead of springing over frames, the panel jumps to the target at once.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    /// <summary>Moves the panel's transform to pos (local) and shifts its clip offset back by the move, as the
    /// finished spring would leave them.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        Transform t = go.transform;
        Vector3 offset = pos - t.localPosition;
        t.localPosition = pos;
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            co.x -= offset.x;
            co.y -= offset.y;
            panel.clipOffset = co;
        }
        sp.enabled = false;
        return sp;
    }
}
