/*
 * Builds a six-axis radar chart: a filled hexagon mesh on this object, with corners on fixed
 * directions 60 degrees apart at distances set by six values, plus an optional outline band on a
 * second mesh on the Line object. SetVertex(float[]) is the public entry point. It makes sure the
 * mesh filters are hooked up, rewrites the fill vertices, then rebuilds the outline from the same
 * values. Each instance owns both meshes and overwrites them in place on every call, and SetColor
 * tints the two renderers separately.
 */
using UnityEngine;
[ExecuteInEditMode]
public class DrawHexagon:MonoBehaviour
{
    public Transform SelfTF;
    private MeshFilter curMeshFilter;
    private MeshRenderer curMeshRenderer;
    public GameObject Line;
    private MeshFilter LineMeshFilter;
    private MeshRenderer LineMeshRenderer;

    private  Mesh curMesh = new Mesh();
    /// <summary>
    /// Index 0 is the centre. Indices 1 to 6 are the corners, going clockwise from 60 degrees at
    /// the upper right.
    /// </summary>
    private Vector3[] vertices = new Vector3[7];
    private float sLineWidth = 0.02f;
    /// <summary>
    /// Six fan triangles share the centre, such as 0,1,2 and 0,2,3, and 0,6,1 wraps the last wedge
    /// back to corner 1.
    /// </summary>
    private static int[] triangles = new int[] {
       0,1,2,0,2,3,0,3,4,0,4,5,0,5,6,0,6,1
	
    };
    static Vector2[] uvs = new Vector2[] { 
        //为每个顶点定义UV坐标系 范围是0到1
        new Vector2(0.5f, 0.5f),
        new Vector2(0f , 0f),
        new Vector2(1f , 0f),
        new Vector2(1f , 1f),
        new Vector2(0f , 1f),
        new Vector2(0f , 0f),
         new Vector2(1f , 0f),
    };
    public bool isSetted = false;
    public bool isAwaked = false;
    void Awake()
    {
        SelfTF = transform;
        if(curMeshFilter == null)
        {
            //获取到MeshFilter组件。
            curMeshFilter = GetComponent<MeshFilter>();
            curMeshRenderer = GetComponent<MeshRenderer>();
        }
        // Needs a MeshFilter on this object, or this assignment throws.
        curMeshFilter.mesh = curMesh;
        LineInit();
    }
    void SetVertex(float v1 = 1,float v2 = 1,float v3 = 1,float v4 = 1,float v5 = 1,float v6 = 1)
    {
        vertices[0] = new Vector3(0, 0, 0);
        // 0.5 and 0.5*1.732 approximate cos and sin of 60 degrees, so each value is that corner's
        // distance from the centre. All values at 1 give a regular hexagon of radius 1.
        vertices[1] = new Vector3(v1 * 0.5f, v1 * 0.5f * 1.732f, 0f);
        vertices[2] = new Vector3(v2, 0, 0);
        vertices[3] = new Vector3(v3 * 0.5f, -v3 * 0.5f * 1.732f, 0);
        vertices[4] = new Vector3(-v4 * 0.5f, -v4 * 0.5f * 1.732f, 0f);
        vertices[5] = new Vector3(-v5, 0, 0);
        vertices[6] = new Vector3(-v6 * 0.5f, v6 * 0.5f * 1.732f, 0);
        // 为Mesh赋值。
        curMesh.vertices = vertices;
        curMesh.triangles = triangles;
        curMesh.uv = uvs;
        curMesh.RecalculateNormals();
        curMeshFilter.mesh = curMesh;
        SetLineVertex(v1, v2, v3, v4, v5, v6);
    }


    private  Mesh LinecurMesh = new Mesh();
    /// <summary>
    /// Indices 0 to 5 are the hexagon corners and 6 to 11 the matching outer points, one per corner
    /// in the same order.
    /// </summary>
    private Vector3[] Linevertices = new Vector3[12];
 
    /// <summary>
    /// Each edge becomes a quad between a corner pair and its outer pair, for example 0,6,1 and
    /// 1,6,7 for the edge from corner 0 to corner 1.
    /// </summary>
    private static int[] Linetriangles = new int[] {
       0,6,1,1,6,7,1,7,2,2,7,8,2,8,3,3,8,9 , 4,3,9,9,10,4,4,10,5,5,10,11,5,11,0,0,11,6
	
    };
   
    static Vector2[] Lineuvs = new Vector2[] { 
        //为每个顶点定义UV坐标系 范围是0到1
        new Vector2(0.5f, 0.5f),
        new Vector2(0.5f , 0.5f),
        new Vector2(0.5f , 0.5f),
        new Vector2(0.5f , 0.5f),
        new Vector2(0.5f , 0.5f),
        new Vector2(0.5f , 0.5f),
         new Vector2(0.5f , 0.5f),
         new Vector2(0.5f, 0.5f),
        new Vector2(0.5f , 0.5f),
        new Vector2(0.5f , 0.5f),
        new Vector2(0.5f , 0.5f),
        new Vector2(0.5f , 0.5f),
    };
    void LineInit()
    {
        if (Line != null)
        {
            LineMeshFilter = Line.GetComponent<MeshFilter>();
            LineMeshRenderer = Line.GetComponent<MeshRenderer>();

            LineMeshFilter.mesh = LinecurMesh;
        }

    }
    void SetLineVertex(float v1 = 1, float v2 = 1, float v3 = 1, float v4 = 1, float v5 = 1, float v6 = 1)
    {
        if (Line == null)
        {
            return;
        }
        if (LineMeshFilter == null)
        {
            LineInit();
        }
         
        Linevertices[0] = new Vector3(v1 * 0.5f, v1 * 0.5f * 1.732f, 0f);
        Linevertices[1] = new Vector3(v2, 0, 0);
        Linevertices[2] = new Vector3(v3 * 0.5f, -v3 * 0.5f * 1.732f, 0);
        Linevertices[3] = new Vector3(-v4 * 0.5f, -v4 * 0.5f * 1.732f, 0f);
        Linevertices[4] = new Vector3(-v5, 0, 0);
        Linevertices[5] = new Vector3(-v6 * 0.5f, v6 * 0.5f * 1.732f, 0);

        Linevertices[6] = getVertices(Linevertices[5], Linevertices[0], Linevertices[1]);
        Linevertices[7] = getVertices(Linevertices[0], Linevertices[1], Linevertices[2]);
        Linevertices[8] = getVertices(Linevertices[1], Linevertices[2], Linevertices[3]);
        Linevertices[9] = getVertices(Linevertices[2], Linevertices[3], Linevertices[4]);
        Linevertices[10] = getVertices(Linevertices[3], Linevertices[4], Linevertices[5]);
        Linevertices[11] = getVertices(Linevertices[4], Linevertices[5], Linevertices[0]);
        LinecurMesh.vertices = Linevertices;
        LinecurMesh.triangles = Linetriangles;
        LinecurMesh.uv = Lineuvs;
        LinecurMesh.RecalculateNormals();
        LineMeshFilter.mesh = LinecurMesh;

    }
    /// <summary>
    /// Returns the outer point for a corner. The unit vectors to both neighbours sum to a bisector,
    /// and the point moves along it by sLineWidth divided by the sine of the half-angle, which
    /// keeps it sLineWidth from both edges. A regular hexagon's 60-degree half-angle gives
    /// 0.02/0.866, about 0.023.
    /// </summary>
    Vector3 getVertices(Vector3 left,Vector3 center,Vector3 right)
    {
        left -= center;
        left.Normalize();
        right -= center;
        right.Normalize();
        Vector3 middle = (left + right);
        middle.Normalize();
        // The bisector is flipped when it points toward the origin, so the band lies away from the
        // chart centre. Flipping left and right as well leaves dot*dot, and so the offset,
        // unchanged.
        if(Vector3.Dot(left+right,center - Vector3.zero)<0)
        {
            middle *= -1;
            left *= -1;
            right *= -1;
        }
        float dot = Vector3.Dot(middle,left);
        
            return center + middle * sLineWidth / Mathf.Sqrt(1 - dot * dot);
        

    }
    public void SetVertex(float[] vlaues)
    {
        if(vlaues == null || vlaues.Length < 6)
        {
            return;
        }
        // Lets the chart be set before Unity has called Awake, for example on an object that is
        // not active yet.
        if(!isAwaked)
        {
            Awake();
            isAwaked = true;
        }
        isSetted = true;
        SetVertex(vlaues[0], vlaues[1], vlaues[2], vlaues[3], vlaues[4], vlaues[5]);
    }

    /// <summary>
    /// Renderer.material gives each renderer its own material instance, so other charts keep their
    /// colours. A renderer not yet fetched is skipped.
    /// </summary>
    public void SetColor(Color back ,Color line)
    {
        if (curMeshRenderer != null)
        {
            curMeshRenderer.material.SetColor("_Color", back);
        }
        if (LineMeshRenderer != null)
        {
            LineMeshRenderer.material.SetColor("_Color", line);
        }
    }
}
