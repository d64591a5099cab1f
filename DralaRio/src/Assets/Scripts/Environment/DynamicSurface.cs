/*
 * Bends a mesh into a moving wave by tying its vertex columns to a row of control points, each of
 * which travels around a circle. Start rounds the vertex positions, lays out pointsAmount points
 * dist apart along x, and maps each point to the vertices that share its local x. Update runs only
 * while the renderer is visible. It first writes the points into the mapped vertices and then
 * moves each point along its circle, phase-shifted by Strength weights. Start must run before
 * Update, because Update reads the arrays that Start builds.
 */
using UnityEngine;

public class DynamicSurface : MonoBehaviour {

    private const float HEIGHT = 1;

    public float radius = 1;
    private float radius_tmp;
    public float speed;
    private float[] pointsSpeed;
    public float strength;
    private float[] _strength;

    private float _x;
    private float _y;

    private Mesh mesh;
    private Vector3[] vertices;
    private Vector3[] normals;
    private Vector3[] verticesOriginalPos;

    private int row;
    private int vertexPerRow;
    private int vertexCount;

    private int[,] vertexMatrix;

    private Vector3[] points = new Vector3[0];
    private Vector3[] pointsOriginalPos = new Vector3[0];
    
    private float[] angle = new float[0];
    private float[] angles = new float[0];

    public int pointsAmount = 10;
    public float dist = 1;

    public bool clampToEdges = false;

    private float[] result;

    private bool visible;

    public bool speedByHeight;

    public Strength str;
    public Strength.Type strType;

    void Start () 
    {
        mesh     = GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        normals  = mesh.normals;

        angle        = new float[pointsAmount];
        angles       = new float[pointsAmount];
        points       = new Vector3[pointsAmount];
        _strength    = new float[pointsAmount]; 
        pointsSpeed  = new float[pointsAmount];
        result       = new float[pointsAmount];

        verticesOriginalPos = new Vector3[vertices.Length];

        for (int i = 0; i < vertices.Length; i++)
        {
            // Rounding x and y lets the exact equality test below match columns. A match only
            // happens where i * dist is a whole number, so dist = 1 gives columns at local x 0, 1,
            // 2.
            vertices[i] = new Vector3(Mathf.Round(vertices[i].x),Mathf.Round(vertices[i].y), vertices[i].z);
            verticesOriginalPos[i] = vertices[i];
        }

        for (int i = 0; i < pointsAmount; i++)
        {
            // Points are in world space, starting at the object's position and placed HEIGHT above
            // it.
            points[i] = new Vector3(transform.position.x + i * dist, transform.position.y + HEIGHT, transform.position.z);
        }

        pointsOriginalPos = new Vector3[pointsAmount];

        for (int i = 0; i < points.Length; i++)
        {
            pointsOriginalPos[i] = points[i];
        }

        // Each row holds up to 16 vertex indices. A value of -1 marks an empty slot, which Update
        // skips.
        vertexMatrix = new int[pointsAmount, 16];

        for (int i = 0; i < pointsAmount; i++)
        {
             vertexPerRow = 0;
             for (int j = 0; j < 16; j++)
                 vertexMatrix[i, j] = -1;
             for (int j = 0; j < verticesOriginalPos.Length; j++)
             {
                 // pointsOriginalPos[i].x minus the object's x equals i * dist, so this compares a
                 // vertex's local x to the point's column.
                 if (verticesOriginalPos[j].x ==  pointsOriginalPos[i].x - transform.position.x)
                 {
                     vertexMatrix[i, vertexPerRow] = j;
                     vertexCount++;
                     vertexPerRow++;
                 }
                 // Past 16 matches the slot counter wraps to 0, so later vertices overwrite
                 // earlier slots.
                 if (vertexPerRow == 16)
                 {
                     vertexPerRow = 0;
                 }
             }
        }

        // Builds one weight per point; Update multiplies each point's phase offset by its weight.
        str = new Strength(pointsAmount, strType);
    }

    void Update () 
    {
        if (!visible)
            return;

        for (int i = 0; i < pointsAmount; i++)
        {
            for (int j = 0; j < 16; j ++)
            {
                int temp = vertexMatrix[i, j];  

                // Vertices whose original z is 0.25 or less keep their positions.
                if (temp >= 0 && verticesOriginalPos[temp].z > 0.25f)
                {
                     // The point's world y becomes the vertex's local z and its x becomes local x.
                     // The points used here are last frame's, since they are moved further down.
                     vertices[temp] = new Vector3(points[i].x - transform.position.x, vertices[temp].y, points[i].y - transform.position.y);
                }
            }
        }

        // Mesh.vertices returns a copy, so the edited array has to be assigned back before it
        // shows.
        mesh.vertices = vertices;

        radius = Mathf.Clamp(radius, 0, 100);
        
        for (int i = 0; i < points.Length; i++)
        {
            float temp = 1f/(radius + radius);
            // Maps the point's offset from -radius to +radius onto 1 to 2. With radius 1, a point
            // at its start height gives 1 + (0 + 1) * 0.5 = 1.5, and a point at the top gives 2.
            result[i] = 1 + (points[i].y - pointsOriginalPos[i].y + radius) * temp;
            result[i]= Mathf.Clamp(result[i], 1, 2);

            if (speedByHeight)
            {
                pointsSpeed[i] = result[i];
            }
            else
            {
                pointsSpeed[i] = 1;
            }

            // The phase grows with the index. With strength 30, i = 2 and weight 0.5, the offset
            // is 30 degrees.
            angles[i] = angle[i] + strength * i * str.STRENGTH[i];

            // Sine drives x and cosine drives y, so angle 0 puts the point radius above its
            // origin.
            _x = radius * Mathf.Sin(angles[i] * Mathf.Deg2Rad);
            _y = radius * Mathf.Cos(angles[i] * Mathf.Deg2Rad);

            points[i] = new Vector3(pointsOriginalPos[i].x + _x, pointsOriginalPos[i].y + _y, 0);
            angle[i] += speed * pointsSpeed[i] * Time.deltaTime;

            // Resets to 0 rather than subtracting 360, so the overshoot past 360 is dropped.
            if (angle[i] > 360)
            {
                angle[i] = 0;
            }

            if (clampToEdges)
            {
                 // The end points keep their original x and only move vertically. Inner points are
                 // clamped to the renderer's world bounds.
                 if (i == 0)
                 {
                     points[0].x = pointsOriginalPos[0].x;
                 }
                 else if (i == points.Length -1)
                 {
                     points[points.Length-1].x = pointsOriginalPos[points.Length-1].x;
                 }
                 else
                 { 
                     points[i].x  = Mathf.Clamp(points[i].x, renderer.bounds.min.x, renderer.bounds.max.x);
                 }
             }
        }
    }

    /// <summary>
    /// Unity calls these when the renderer enters or leaves view, which gates Update.
    /// </summary>
    void OnBecameVisible() 
    {
        visible = true;
    }

    void OnBecameInvisible() 
    {
        visible = false;
    }

    void OnDrawGizmosSelected()
    {
        Color32[] color = new Color32[points.Length];

        float height = 0;
        float heightScale = 1f/(radius + radius);
        float normalizedHeight = 0;

        for (int i = 0; i < points.Length; i++)
        {
            // Normalizes height to 0..1, giving red at the top and green at the bottom. At start
            // height 0.5 gives r = g = 127, because the byte cast truncates 127.5.
            height = points[i].y - pointsOriginalPos[i].y + radius;
            normalizedHeight = height * heightScale; 

            byte r = (byte)(255 * normalizedHeight);
            byte g = (byte)(255 - (normalizedHeight * 255));
            
            color[i] = new Color32(r, g, 0, 255);
            
            Gizmos.color = color[i];
            // Draws two spheres 1.5 above each point, offset by plus and minus the object's z.
            Gizmos.DrawSphere(new Vector3(points[i].x, points[i].y +1.5f, points[i].z + transform.position.z), 0.25f);
            Gizmos.DrawSphere(new Vector3(points[i].x, points[i].y +1.5f, points[i].z - transform.position.z), 0.25f);
        }
    }
}
