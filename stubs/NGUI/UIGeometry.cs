// Stand-in for NGUI's UIGeometry: the vertex lists a widget fills; nothing fills them here (no renderer).
using UnityEngine;

public class UIGeometry
{
    public BetterList<Vector3> verts = new BetterList<Vector3>();
    public BetterList<Vector2> uvs = new BetterList<Vector2>();
    public BetterList<Color> cols = new BetterList<Color>();
}
