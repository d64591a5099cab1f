/*
 * Swings each assigned GameObject around a circle of the given radius, centered on its starting
 * position. All objects share one advancing angle, and each has a phase offset of strength * index
 * * weight. Start records the start positions, and Update places the objects and then advances the
 * angle.
 */
using UnityEngine;

public class DynamicWaves : MonoBehaviour 
{
    public GameObject[] points;

    private float angle;
    private float _x;
    private float _y;
    public float speed;

    public float strength;
    public float radius = 1;
    public float[] _strength;

    Vector3[] pos  = new Vector3[10];
    float[] angles = new float[10];

    void Start()
    {
        pos = new Vector3[points.Length];
        angles = new float[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            pos[i] = points[i].transform.position;
        }
    }

    void Update()
    {
        radius = Mathf.Clamp(radius, 0, 100);

        for (int i = 0; i < points.Length; i++)
        {
            // _strength needs at least as many entries as points. Each entry is clamped in place
            // to 0.1..1, which changes the stored values.
            _strength[i] = Mathf.Clamp(_strength[i], 0.1f, 1f);
            angles[i] = angle + strength * i * _strength[i];
            _x = radius * Mathf.Sin(angles[i] * Mathf.Deg2Rad);
            _y = radius * Mathf.Cos(angles[i] * Mathf.Deg2Rad);

            // z is forced to 0 whatever the start position was.
            points[i].transform.position = new Vector3(pos[i].x + _x, pos[i].y + _y, 0);
        }

        angle += speed * Time.deltaTime;

        // Wraps to 0, so any overshoot past 360 is dropped.
        if (angle > 360)
        {
            angle = 0;
        }
    }
}
