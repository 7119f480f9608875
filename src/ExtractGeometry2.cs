/*
 * Builds, from the editor context menu, one helper mesh object for each UI widget under a parent
 * that has vertices. Each helper gets the widget's vertices, colors, UVs, quad triangles and
 * material, plus a GeneratedMesh component that links back to the widget.
 */
using System.Collections.Generic;
using UnityEngine;
public class ExtractGeometry2 : MonoBehaviour {
	public Transform parent;

	[ContextMenu("Extract geometry")]
	public void ExtractGeomtry()
	{
		List<UIWidget> widgetsWithGeometry = GetWidgetsWithGeometry(parent);
		List<MeshRenderer> meshes = GenerateMeshes(widgetsWithGeometry);

		List<Material> materials = new List<Material>();
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		List<Vector3> normals = new List<Vector3>();
		List<Color> colors = new List<Color>();

		Dictionary<Material, List<int>> subMeshTriangles = new Dictionary<Material, List<int>>();

		// worldToLocalMatrix maps world-space points into the parent's local space.
		Matrix4x4 itm = parent.worldToLocalMatrix;
		Mesh combinedMesh = new Mesh();

		foreach(MeshRenderer meshRenderer in meshes){
			
			MeshFilter mf = meshRenderer.gameObject.GetComponent<MeshFilter>();
		}

	}

	/// <summary>
	/// Transforms a mesh's vertices by transformMatrix as an affine 3x4 transform and appends them
	/// to the shared vertex list.
	/// </summary>
	private void MergeMesheInto(Mesh meshToMerge, Material[] ms, Matrix4x4 transformMatrix, List<Vector3> vertices, List<Vector3> normals, List<Vector2> uvs, Dictionary<Material, List<int>> subMeshes)
	{
		int vertexOffset = vertices.Count;

		// Mesh.vertices returns a copy, so changing vs leaves the source mesh unchanged.
		Vector3[] vs = meshToMerge.vertices;
		for (int j = 0; j < vs.Length; j++)
		{
			vs[j] = transformMatrix.MultiplyPoint3x4(vs[j]);
		}

		vertices.AddRange(vs);
	}
	/// <summary>
	/// For each of the widgets, will create and populate a mesh with the proper vertices and them will attach them to the widgets.
	/// </summary>
	private List<MeshRenderer> GenerateMeshes(List<UIWidget> widgetsWithGeometry)
	{
		List<MeshRenderer> renderers = new List<MeshRenderer>();
		foreach (var widget in widgetsWithGeometry)
		{

			// The helper object is created at the scene root, and its vertices stay as the widget
			// stores them, untransformed.
			GameObject meshGO = new GameObject("MeshAux");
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
			// Each group of four vertices becomes two triangles, (0,1,3) and (1,2,3); for 8
			// vertices the loop runs twice, and the second quad uses indices 4 to 7.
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

			// GeneratedMesh keeps the source widget so the mesh can be rebuilt from it later.
			var gen = meshGO.AddComponent<GeneratedMesh>();
			gen.widget = widget;

			renderers.Add(meshGO.GetComponent<MeshRenderer>());
		}


		return renderers;
	}

	private List<UIWidget> GetWidgetsWithGeometry(Transform parent)
	{
		List<UIWidget> widgets = new List<UIWidget>();
		foreach (var widget in parent.GetComponentsInChildren<UIWidget>())
		{
			// Only widgets whose geometry holds vertices are returned; the parent's own widget is
			// included if it has any, since GetComponentsInChildren also searches the parent
			// itself.
			if (widget.geometry.verts.size > 0)
				widgets.Add(widget);
		}
		return widgets;
	}
}
