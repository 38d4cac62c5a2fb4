/*
 * Builds a flat disc of radius 0.5 out of 60 separate triangles and shares that one mesh, through
 * a static field, among all ActorView objects. Start calls CreateMesh, which does one of three
 * things: it puts the shared mesh into this object's MeshFilter, adopts the mesh of a MeshFilter
 * already on the object as the shared one, or builds the disc, stores it and adds a MeshFilter for
 * it.
 */
using UnityEngine;

public class ActorView : MonoBehaviour
{
    const int SEGS = 60;
    const float RADIUS = 0.5f;
    static Mesh mesh = null;
    Vector3[] v = new Vector3[SEGS * 3];

    void CreateMesh()
    {
        // Later instances reuse the shared mesh, in the MeshFilter they already have (AddComponent
        // returns null then) or in a new one.
        if (mesh != null)
        {
            MeshFilter own = GetComponent<MeshFilter>();
            (own != null ? own : gameObject.AddComponent<MeshFilter>()).mesh = mesh;
            return ;
        }

        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter != null)
        {
            mesh = filter.mesh;
            return ;
        }

        mesh = new Mesh();
        var uv1 = new Vector2[SEGS * 3];
        var uv2 = new Vector2[SEGS * 3];
        int[] tri = new int[SEGS * 3];
        for (int i = 0; i < SEGS; ++i )
        {
            // Wedge i spans 2π/60 radians measured clockwise from the +y axis; for i = 15, a0 =
            // π/2 gives the rim vertex (0.5, 0, 0) and the uv1 (1, 0.5).
            float a0 = i * Mathf.PI * 2 / SEGS;
            float a1 = (i + 1) * Mathf.PI * 2 / SEGS;
            v[i * 3] = Vector3.zero;
            v[i * 3 + 1] = new Vector3(Mathf.Sin(a0) * RADIUS, Mathf.Cos(a0) * RADIUS, 0);
            v[i * 3 + 2] = new Vector3(Mathf.Sin(a1) * RADIUS, Mathf.Cos(a1) * RADIUS, 0);
            
            uv1[i * 3] = new Vector2(0.5f, 0.5f);
            uv1[i * 3 + 1] = new Vector2(v[i * 3 + 1].x + 0.5f, v[i * 3 + 1].y + 0.5f);
            uv1[i * 3 + 2] = new Vector2(v[i * 3 + 2].x + 0.5f, v[i * 3 + 2].y + 0.5f);

            uv2[i * 3] = new Vector2(0.5f, 0);
            uv2[i * 3 + 1] = new Vector2(0 , 1);
            uv2[i * 3 + 2] = new Vector2(1 , 1);
        }

        for (int i = 0; i < tri.Length; ++i )
        {
            tri[i] = i;
        }

        mesh.MarkDynamic();
        mesh.vertices = v;
        mesh.triangles = tri;
        mesh.uv = uv1;
        mesh.uv2 = uv2;

        gameObject.AddComponent<MeshFilter>().mesh = mesh;
    }
    
    void Start()
    {
        CreateMesh();
    }

    void OnWillRenderObject()
    {
    }

    void Update () 
    {
	
	}
}
