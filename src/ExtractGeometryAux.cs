/*
 * Creates, from the editor context menu, a single mesh object named after one widget. The mesh
 * holds that widget's vertices, colors, UVs, quad triangles and material, and the object is tagged
 * with a GeneratedMesh that remembers the widget.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExtractGeometryAux : MonoBehaviour {

	public UIWidget widget;


	[ContextMenu("Extract geometry")]
	public void ExtractGeomtry()
	{
		GameObject meshGO = new GameObject(widget.name + "_3D");
		var meshRenderer = meshGO.AddComponent<MeshRenderer>();
		var meshFilter = meshGO.AddComponent<MeshFilter>();

		Vector3[] verts = widget.geometry.verts.ToArray();
		Vector2[] uvs = widget.geometry.uvs.ToArray();

		Vector3[] deprecated2 = new Vector3[]
			{
				Vector3.zero
			};

		Mesh mesh = new Mesh();

		mesh.vertices = verts;
		mesh.colors = widget.geometry.cols.ToArray();
		mesh.uv = uvs;

		mesh.normals = verts;

		int ini = 0;
		List<int> triangles = new List<int>();
		// Integer division drops leftover vertices; for example, 6 vertices yield one quad and six
		// indices.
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

		meshFilter.mesh = mesh;

		

		meshRenderer.material = widget.material;

		var gen = meshGO.AddComponent<GeneratedMesh>();
		gen.widget = widget;
	}
}
