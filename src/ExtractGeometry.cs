/*
 * Bakes the UI widgets under a parent into one new mesh object, run from the editor context menu.
 * Each child widget with geometry adds its world-space vertices, colors, UVs and material, all
 * appended to shared lists in the same order. The mesh then gets one submesh per contributing
 * widget, with triangles built from that widget's quads and offset by the number of vertices from
 * earlier widgets, so submesh i pairs with material i.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExtractGeometry : MonoBehaviour
{
    public UIWidget widgetParent;

    [ContextMenu("Extract geometry")]
    public void ExtractGeomtry()
    {
        GameObject meshGO = new GameObject("Mesh1");
        var meshRenderer = meshGO.AddComponent<MeshRenderer>();
        var meshFilter = meshGO.AddComponent<MeshFilter>();

        var vertices = new List<Vector3>();
        var uvs = new List<Vector2>();
        var materials = new List<Material>();
        var colors = new List<Color>();
        UIWidget[] widgets = widgetParent.GetComponentsInChildren<UIWidget>();

        var validWidgets = new List<UIWidget>();
        foreach (var w in widgets)
        {
            // The parent's own widget and widgets with no vertices are skipped, so they add
            // neither a submesh nor a material.
            if ((w == widgetParent || w.geometry.verts.size == 0))
                continue;

            validWidgets.Add(w);
            // Points are transformed by each widget's own transform.
            vertices.AddRange(GetsVerticesInWorldCoordinates(w.geometry.verts.ToArray(), w.transform));
            colors.AddRange(w.geometry.cols.ToArray());
            uvs.AddRange(w.geometry.uvs.ToArray());
            materials.Add(w.material);
        }


        var mesh = new Mesh();
        // The submesh count must be set before SetTriangles is called for each index.
        mesh.subMeshCount = validWidgets.Count;
        mesh.vertices = vertices.ToArray();
        mesh.colors = colors.ToArray();
        mesh.uv = uvs.ToArray();

        meshFilter.mesh = mesh;

        meshRenderer.materials = materials.ToArray();

        int firstVertex = 0;
        for (int i = 0; i < validWidgets.Count; i++)
        {
            Vector3[] widgetVertices = validWidgets[i].geometry.verts.ToArray();
            mesh.SetTriangles(GetTriangles(widgetVertices, firstVertex), i);
            // Example: widgets with 8 and 4 vertices give offsets 0 and 8, so the second submesh's
            // triangles use indices 8 to 11.
            firstVertex += widgetVertices.Length;
        }
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// ini is the index of this widget's first vertex within the combined vertex array.
    /// </summary>
    private int[] GetTriangles(Vector3[] vertices, int ini)
    {
        var triangles = new List<int>();

        for (int i = 0; i < vertices.Length / 4; i++)
        {

            // Each quad of four vertices becomes two triangles, (0,1,3) and (1,2,3); leftover
            // vertices beyond a multiple of four are ignored.
            triangles.Add(ini + 0);
            triangles.Add(ini + 1);
            triangles.Add(ini + 3);
            triangles.Add(ini + 1);
            triangles.Add(ini + 2);
            triangles.Add(ini + 3);
            ini += 4;
        }
        return triangles.ToArray();
    }

    private List<Vector3> GetsVerticesInWorldCoordinates(Vector3[] vertices, Transform widgetTransform)
    {
        List<Vector3> worldVertices = new List<Vector3>();
        foreach (var v in vertices)
        {
            // TransformPoint applies position, rotation and scale, and the new object is created
            // at the origin with no rotation, so the baked mesh lines up with the widgets in world
            // space.
            worldVertices.Add(widgetTransform.TransformPoint(v));
        }
        return worldVertices;

    }
}
