/*
 * Gives each food pellet a flat 10-triangle disc of radius 0.5 and a random colour. The disc is
 * shared through a static field in the same way as in ActorView, but it has no UVs. The first
 * pellet without a MeshFilter builds the disc, while one that already has a MeshFilter donates its
 * mesh instead.
 */
using UnityEngine;

public class FoodView : MonoBehaviour
{
    const int SEGS = 10;
    const float RADIUS = 0.5f;
    static Mesh mesh = null;
    Vector3[] v = new Vector3[3 * SEGS];

    void CreateMesh()
    {
        if (mesh != null)
        {
            // A pellet that already has a MeshFilter (AddComponent returns null then) takes the
            // shared mesh in it.
            MeshFilter own = GetComponent<MeshFilter>();
            (own != null ? own : gameObject.AddComponent<MeshFilter>()).mesh = mesh;
            return;
        }

        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter != null)
        {
            mesh = filter.mesh;
            return;
        }
        
        mesh = new Mesh();
        int[] tri = new int[SEGS * 3];
        for (int i = 0; i < SEGS; ++i )
        {
            float a0 = i * Mathf.PI * 2 / SEGS;
            float a1 = (i + 1) * Mathf.PI * 2 / SEGS;
            v[i * 3] = Vector3.zero;
            v[i * 3 + 1] = new Vector3(Mathf.Sin(a0) * RADIUS, Mathf.Cos(a0) * RADIUS, 0);
            v[i * 3 + 2] = new Vector3(Mathf.Sin(a1) * RADIUS, Mathf.Cos(a1) * RADIUS, 0);
        }

        for (int i = 0; i < tri.Length; ++i)
        {
            tri[i] = i;
        }

        mesh.MarkDynamic();
        mesh.vertices = v;
        mesh.triangles = tri;

        gameObject.AddComponent<MeshFilter>().mesh = mesh;
    }

    void Start()
    {
        CreateMesh();

        MeshRenderer r = GetComponent<MeshRenderer>();
        if (r != null)
        {
            // Each absolute component of a point on a sphere of radius 0.5 lies between 0 and 0.5,
            // so the colours stay dark. Reading material gives this renderer its own copy, so
            // other pellets keep theirs.
            Vector3 c = Random.onUnitSphere * 0.5f;
            r.material.color = new Color(Mathf.Abs(c.x), Mathf.Abs(c.y), Mathf.Abs(c.z));
        }
    }
}
