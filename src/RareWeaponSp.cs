/*
 * Cuts the picture of an NGUI UITexture into an x_num by y_num grid of quads, spreads the pieces
 * apart, darkens one chosen piece and draws everything as one combined mesh on this GameObject.
 * Start first calls CreateClip. It builds a template quad the size of the texture with getMesh,
 * which also creates the material. It then slices that quad into mMeshList with CreateCombineMeshs
 * and attaches a MeshFilter and MeshRenderer. Start then places each slice with Transpos and
 * combines the list again into the filter's shared mesh. Each enable also starts a coroutine that
 * logs every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RareWeaponSp : MonoBehaviour
{
    /// <summary>
    /// Source picture: its width and height size the template quad, and its shader and texture make
    /// the material.
    /// </summary>
    public UITexture nTex;
    private MeshFilter _meshFilter;
	private MeshRenderer _renderer;
    private Material mMat;
	/// <summary>
	/// Grid columns; y_num below is the row count. The slicing loops, Start's loops and Transpos's
	/// index all depend on both.
	/// </summary>
	private int x_num = 4;
    private int y_num = 4;
    /// <summary>
    /// Extra spacing in mesh units added per column and per row when Start spreads the slices.
    /// </summary>
    private float destine = 10f;
    /// <summary>
    /// One CombineInstance per slice, stored column by column: the slice at column x, row y sits at
    /// x*y_num+y.
    /// </summary>
    private List<CombineInstance> mMeshList = new List<CombineInstance>();
    /// <summary>
    /// 1-based number of the tile to darken, counted left to right starting from the top row; see
    /// the trace in Start.
    /// </summary>
    private int cube = 13;

    void OnEnable()
    {
        // Each enable starts a new loop, and Unity stops it when the GameObject is deactivated or
        // destroyed.
        StartCoroutine(TAe());
    }

    IEnumerator TAe()
    {
        while (true)
        {
            DaltaVo.Log("....GI.", string.Empty);
            // Yielding 0 waits one frame, so the message is logged once per frame.
            yield return 0;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Must run first: it fills mMeshList, which Transpos reads by index.
        CreateClip(x_num, y_num, nTex);
        int index = cube % x_num - 1;
        int index1 = y_num - cube / (1 + x_num) - 1;
        for (int i = 0; i < x_num; i++)
        {
            for (int j = 0; j < y_num; j++)
            {
               // Offsets each slice by its grid index minus half the grid: with x_num 4 and
               // destine 10, columns 0 to 3 move by -20, -10, 0 and 10, on top of the slice's own
               // place in the picture.
               Vector3 pos = new Vector3(destine * (i - x_num / 2), destine * (j - y_num / 2), 0);
               bool isGray = false;
               // Row j is counted from the bottom, so y_num-j-1 counts rows from the top. With a 4
               // by 4 grid and cube 13, only i 0 and j 0 give 1+3*4 = 13, which is the bottom-left
               // tile.
               if(i+1 + (y_num-j-1) * x_num == cube){
                    isGray = true;
               }
               Transpos(i, j, pos,isGray);
            }
        }
        // CombineMeshes copies geometry and applies the transforms at call time. The first combine
        // in CreateClip used identity transforms, so the mesh is cleared and combined again to
        // pick up the new positions and colours.
        _meshFilter.sharedMesh.Clear();
        _meshFilter.sharedMesh.CombineMeshes(mMeshList.ToArray(),true);
    }
    
	/// <summary>
	/// Reuses the MeshFilter and MeshRenderer if present and otherwise adds them. getMesh runs
	/// while the argument at the next call is evaluated, so mMat exists before it is given to the
	/// renderer.
	/// </summary>
	public void CreateClip(int maxX,int maxY, UITexture go)
    {
        _meshFilter = GetComponent<MeshFilter>();
        _meshFilter = (_meshFilter == null) ? gameObject.AddComponent<MeshFilter>() : _meshFilter;
        CreateCombineMeshs(maxX, maxY, getMesh(go));
        // This first combine uses the identity transforms, so the slices still sit edge to edge
        // and show the whole picture until Start combines again.
        _meshFilter.sharedMesh = new Mesh();
        _meshFilter.sharedMesh.CombineMeshes(mMeshList.ToArray(), true);
		
		_renderer = GetComponent<MeshRenderer>();
		_renderer = (_renderer == null) ? gameObject.AddComponent<MeshRenderer>() : _renderer;
		
		_renderer.material = mMat;
    }

    public void Transpos(int x, int y, Vector3 pos, bool isGray)
    {
        // Matches the column-by-column order in which CreateCombineMeshs added the slices.
        int i = x * y_num+y;
        var cur = mMeshList[i];
        // Matrix4x4 and CombineInstance are structs. SetTRS changes only the local copy, which is
        // why it is assigned back here and the instance is stored back into the list at the end.
        var c = cur.transform;
        c.SetTRS(pos, Quaternion.identity, Vector3.one);
        cur.transform = c;
        if (isGray)
        {
            // Opaque black for all four corners. Mesh is a class, so this changes the slice's mesh
            // object itself.
            Color cc = new Color(0,0,0,1);
            Color[] colors = new Color[] { cc,cc,cc,cc};
            cur.mesh.colors = colors;
        }
        mMeshList[i] = cur;
    }
    
    /// <summary>
    /// Slices the template quad into xSize by ySize pieces, each with its own vertices and UVs.
    /// Each piece uses the order 0 bottom-left, 1 bottom-right, 2 top-left, 3 top-right.
    /// </summary>
    void CreateCombineMeshs(float xSize,float ySize,Mesh me)
    {
        for (var x = 0; x < xSize; x++)
        {
            for (var y = 0; y < ySize; y++)
            {
                var m = new Mesh();
                var xPos = x;
                var yPos = y;
                var vertices = new Vector3[4];
                // Linear interpolation between template corners: the x span runs from vertex 0 to
                // vertex 1 and the y span from vertex 0 to vertex 2. For a 200-wide template and
                // xSize 4, piece x 1 spans from -100+200*1/4 = -50 to 0.
                vertices[0] = new Vector3(me.vertices[0].x+(-me.vertices[0].x + me.vertices[1].x) * xPos / xSize, me.vertices[0].y + (-me.vertices[0].y + me.vertices[2].y) * yPos / ySize, me.vertices[0].z);
                vertices[1] = new Vector3(me.vertices[0].x + (-me.vertices[0].x + me.vertices[1].x) * (xPos + 1) / xSize, me.vertices[0].y +(-me.vertices[0].y + me.vertices[2].y) * yPos / ySize, me.vertices[1].z);
                vertices[2] = new Vector3(me.vertices[0].x + (-me.vertices[0].x + me.vertices[1].x) * xPos / xSize, me.vertices[0].y + (-me.vertices[0].y + me.vertices[2].y) * (yPos + 1) / ySize, me.vertices[2].z);
                vertices[3] = new Vector3(me.vertices[0].x + (-me.vertices[0].x + me.vertices[1].x) * (xPos + 1) / xSize, me.vertices[0].y + (-me.vertices[0].y + me.vertices[2].y) * (yPos + 1) / ySize, me.vertices[3].z);
                m.vertices = vertices;
                
                // Both triangles wind clockwise when seen from -z, the side Unity renders and the
                // side the -forward normals face.
                var tri = new int[6];
                // Lower left triangle.
                tri[0] = 0;
                tri[1] = 3;
                tri[2] = 1;
                // Upper right triangle.
                tri[3] = 0;
                tri[4] = 2;
                tri[5] = 3;
                
                m.triangles = tri;
                
                var normals = new Vector3[4];
                normals[0] = -Vector3.forward;
                normals[1] = -Vector3.forward;
                normals[2] = -Vector3.forward;
                normals[3] = -Vector3.forward;
                m.normals = normals;
                
                // Same interpolation over the template UV corners, so piece x 1 of 4 covers u 0.25
                // to 0.5. Each Vector3 converts to Vector2, dropping z.
                var uv = new Vector2[4];
                // Make maps 0-1.
                uv[0] = new Vector3(me.uv[0].x + (-me.uv[0].x + me.uv[1].x) * xPos / xSize, me.uv[0].y + (-me.uv[0].y + me.uv[2].y) * yPos / ySize, 0); ;
                uv[1] = new Vector3(me.uv[0].x + (-me.uv[0].x + me.uv[1].x) * (xPos + 1) / xSize, me.uv[0].y + (-me.uv[0].y + me.uv[2].y) * yPos / ySize, 0); ;
                uv[2] = new Vector3(me.uv[0].x + (-me.uv[0].x + me.uv[1].x) * xPos / xSize, me.uv[0].y + (-me.uv[0].y + me.uv[2].y) * (yPos + 1) / ySize, 0); ;
                uv[3] = new Vector3(me.uv[0].x + (-me.uv[0].x + me.uv[1].x) * (xPos + 1) / xSize, me.uv[0].y + (-me.uv[0].y + me.uv[2].y) * (yPos + 1) / ySize, 0); ;
                m.uv = uv;
                
                CombineInstance CII = new CombineInstance();
                CII.subMeshIndex = 0;
                CII.mesh =  m;
                // Identity for now; Transpos replaces it.
                CII.transform = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, Vector3.one);
                mMeshList.Add(CII);
            }
        }
    }


    /// <summary>
    /// Creates mMat as a side effect. The vertex order is bottom-left, bottom-right, top-right,
    /// top-left, so vertex 2 gives the top edge for the slicing.
    /// </summary>
    Mesh getMesh(UITexture ut)
    {
        mMat = new Material(ut.shader);
        mMat.mainTexture = ut.mainTexture;
        int w = ut.width;
        int h = ut.height;
        Mesh me = new Mesh();
        // Integer halves: width 200 gives x from -100 to 100, and an odd width 201 also gives -100
        // to 100.
        Vector3[] vertices = new Vector3[]{
                new Vector3(-w/2, -h/2, 0),
                new Vector3(w/2, -h/2, 0),
                new Vector3(w/2, h/2, 0),
                new Vector3(-w/2, h/2, 0),
            };
        me.vertices = vertices;
        
        Vector2[] uv = new Vector2[]{
                new Vector2(0,0),
                new Vector2(1,0),
                new Vector2(1,1),
                new Vector2(0,1),
            };
        me.uv = uv;
        return me;
    }
}
