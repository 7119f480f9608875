// Stand-in for Unity's MeshFilter, Renderer, MeshRenderer and SkinnedMeshRenderer (UnityEngine): hold their mesh and materials; nothing is drawn.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            // Returns the shared mesh itself, making an empty one only when none is set; Unity
            // instead gives this filter its own copy of the shared mesh.
            get => sharedMesh ??= new Mesh();
            set => sharedMesh = value;
        }
    }

    public class Renderer : Component
    {
        Material[] materialArray = new Material[0];

        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public bool receiveShadows { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int lightmapIndex { get; set; } = -1;

        public Material sharedMaterial
        {
            get => materialArray.Length > 0 ? materialArray[0] : null;
            set
            {
                if (materialArray.Length == 0)
                {
                    materialArray = new Material[1];
                }
                materialArray[0] = value;
            }
        }

        public Material material
        {
            // Gives back the shared material itself, whereas Unity copies it for this renderer on
            // first access.
            get => sharedMaterial;
            set => sharedMaterial = value;
        }

        public Material[] sharedMaterials
        {
            get => (Material[])materialArray.Clone();
            set => materialArray = value == null ? new Material[0] : (Material[])value.Clone();
        }

        public Material[] materials
        {
            get => sharedMaterials;
            set => sharedMaterials = value;
        }

        /// <summary>The world box of the mesh on the same object, or a point at the object's position.</summary>
        public virtual Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                return WorldBounds(mesh);
            }
        }

        protected Bounds WorldBounds(Mesh mesh)
        {
            if (mesh == null)
            {
                return new Bounds(transform.position, Vector3.zero);
            }
            Bounds local = mesh.bounds;
            Vector3 min = local.min;
            Vector3 max = local.max;
            var world = new Bounds(transform.TransformPoint(min), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                var corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
                world.Encapsulate(transform.TransformPoint(corner));
            }
            return world;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }

        public override Bounds bounds => WorldBounds(sharedMesh);
    }
}
