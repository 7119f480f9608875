// Stand-in for Unity's Mesh (UnityEngine): vertex data and per-submesh triangles held in memory; bounds and normals computed from them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        Vector3[] normalArray = new Vector3[0];
        Vector4[] tangentArray = new Vector4[0];
        Vector2[] uvArray = new Vector2[0];
        Vector2[] uv2Array = new Vector2[0];
        Color[] colorArray = new Color[0];
        int[][] subMeshes = { new int[0] };

        public Bounds bounds { get; set; }
        public int vertexCount => vertexArray.Length;

        public Vector3[] vertices { get => (Vector3[])vertexArray.Clone(); set => vertexArray = Copy(value); }
        public Vector3[] normals { get => (Vector3[])normalArray.Clone(); set => normalArray = Copy(value); }
        public Vector4[] tangents { get => (Vector4[])tangentArray.Clone(); set => tangentArray = Copy(value); }
        public Vector2[] uv { get => (Vector2[])uvArray.Clone(); set => uvArray = Copy(value); }
        public Vector2[] uv2 { get => (Vector2[])uv2Array.Clone(); set => uv2Array = Copy(value); }
        public Color[] colors { get => (Color[])colorArray.Clone(); set => colorArray = Copy(value); }

        public Color32[] colors32
        {
            get => Array.ConvertAll(colorArray, c => (Color32)c);
            set => colorArray = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c);
        }

        /// <summary>All submeshes' triangles in one list; setting makes a single submesh.</summary>
        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                foreach (int[] t in subMeshes)
                {
                    all.AddRange(t);
                }
                return all.ToArray();
            }
            set
            {
                if (!IndicesValid(value))
                {
                    return;
                }
                subMeshes = new[] { Copy(value) };
                RecalculateBounds();
            }
        }

        public int subMeshCount
        {
            get => subMeshes.Length;
            set
            {
                var resized = new int[System.Math.Max(value, 0)][];
                for (int i = 0; i < resized.Length; i++)
                {
                    resized[i] = i < subMeshes.Length ? subMeshes[i] : new int[0];
                }
                subMeshes = resized;
            }
        }

        public void SetVertices(List<Vector3> inVertices) => vertexArray = inVertices.ToArray();
        public void SetNormals(List<Vector3> inNormals) => normalArray = inNormals.ToArray();
        public void SetColors(List<Color> inColors) => colorArray = inColors.ToArray();

        /// <summary>
        /// Only channels 0 and 1 are kept, and any other channel is silently dropped. Unity accepts
        /// the further channels, up to uv8.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs)
        {
            if (channel == 0)
            {
                uvArray = uvs.ToArray();
            }
            else if (channel == 1)
            {
                uv2Array = uvs.ToArray();
            }
        }

        public void SetTriangles(int[] triangles, int submesh) => SetTriangles(triangles, submesh, true);

        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds)
        {
            if (submesh < 0 || submesh >= subMeshes.Length)
            {
                Debug.LogError("Failed setting triangles. Submesh index is out of bounds.");
                return;
            }
            if (!IndicesValid(triangles))
            {
                return;
            }
            int[][] updated = (int[][])subMeshes.Clone();
            updated[submesh] = Copy(triangles);
            subMeshes = updated;
            if (calculateBounds)
            {
                RecalculateBounds();
            }
        }

        public void SetTriangles(List<int> triangles, int submesh) => SetTriangles(triangles.ToArray(), submesh, true);

        public int[] GetTriangles(int submesh) => (int[])subMeshes[submesh].Clone();

        public int[] GetIndices(int submesh) => GetTriangles(submesh);

        public void Clear() => Clear(true);

        public void Clear(bool keepVertexLayout)
        {
            vertexArray = new Vector3[0];
            normalArray = new Vector3[0];
            tangentArray = new Vector4[0];
            uvArray = new Vector2[0];
            uv2Array = new Vector2[0];
            colorArray = new Color[0];
            subMeshes = new[] { new int[0] };
            bounds = default;
        }

        public void RecalculateBounds()
        {
            if (vertexArray.Length == 0)
            {
                bounds = default;
                return;
            }
            var b = new Bounds(vertexArray[0], Vector3.zero);
            foreach (Vector3 v in vertexArray)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }

        /// <summary>Each vertex gets the normalised sum of the normals of the triangles that use it.</summary>
        public void RecalculateNormals()
        {
            var result = new Vector3[vertexArray.Length];
            foreach (int[] t in subMeshes)
            {
                for (int i = 0; i + 2 < t.Length; i += 3)
                {
                    Vector3 a = vertexArray[t[i]];
                    Vector3 n = Vector3.Cross(vertexArray[t[i + 1]] - a, vertexArray[t[i + 2]] - a);
                    result[t[i]] += n;
                    result[t[i + 1]] += n;
                    result[t[i + 2]] += n;
                }
            }
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = result[i].normalized;
            }
            normalArray = result;
        }

        /// <summary>
        /// Leaves tangents untouched, where Unity computes them from the normals and UVs.
        /// </summary>
        public void RecalculateTangents()
        {
        }

        public void MarkDynamic()
        {
        }

        /// <summary>
        /// The mesh stays readable even when markNoLongerReadable is true, unlike Unity, which then
        /// frees the data held for scripts.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable)
        {
        }

        bool IndicesValid(int[] indices)
        {
            foreach (int i in indices)
            {
                if (i < 0 || i >= vertexArray.Length)
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                    return false;
                }
            }
            return true;
        }

        static T[] Copy<T>(T[] source) => source == null ? new T[0] : (T[])source.Clone();
    }
}
