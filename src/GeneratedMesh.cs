/*
 * Rebuilds, in place and from the editor context menu, the mesh already assigned to this object's
 * MeshFilter, using the linked widget's current geometry, then reapplies the widget's material.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneratedMesh : MonoBehaviour {
	Mesh mesh;
	public UIWidget widget;

	[ContextMenu("Recalculate")]
	public void RecalculateUV()
	{
		// Editing the sharedMesh changes it for every renderer that uses the same mesh.
		mesh = GetComponent<MeshFilter>().sharedMesh;
		// Clear runs before the empty check, so a widget with no vertices leaves the mesh empty
		// and the material unchanged.
		mesh.Clear();

		MeshRenderer mr = GetComponent<MeshRenderer>();
		MeshFilter mf = GetComponent<MeshFilter>();

		Vector3[] verts = widget.geometry.verts.ToArray();
		Vector2[] uvs = widget.geometry.uvs.ToArray();

		Vector3[] deprecated2 = new Vector3[]
			{
				Vector3.zero
			};

		if (verts.Length <= 0)
			return;

		mesh.vertices = verts;
		mesh.colors = widget.geometry.cols.ToArray();
		mesh.uv = uvs;

		mesh.normals = verts;

		int ini = 0;
		List<int> triangles = new List<int>();
		for (int i = 0; i < verts.Length / 4; i++)
		{

			triangles.Add(ini + 0);
			triangles.Add(ini + 1);
			triangles.Add(ini + 3);
			triangles.Add(ini + 1);
			triangles.Add(ini + 2);
			triangles.Add(ini + 3);
			ini += 4;
		}

		mesh.triangles = triangles.ToArray();






		mr.material = widget.material;
	}
}
