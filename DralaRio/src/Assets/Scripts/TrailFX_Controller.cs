/*
 * Fades the trail material's _TintColor alpha according to how far the object moved vertically
 * since the last frame. Alpha rises toward 1 while that move exceeds 0.5 units, and otherwise
 * falls toward 0 twice as fast.
 */
using UnityEngine;

public class TrailFX_Controller : MonoBehaviour
{
    GameObject gameobj;
    TrailRenderer trailRenderer;
    public Material mat;

    Vector3 activePoint = new Vector3();
    public Vector3 velocity = new Vector3();

    Color col = new Color();

    float transparency = 1.0f;

    void Awake ()
    {
        gameobj = gameObject;
        trailRenderer = gameobj.GetComponent<TrailRenderer>();
    }

	void Start ()
    {
        // The tint is read once; mat is changed directly, so every renderer using it sees the
        // fade.
        col = mat.GetColor("_TintColor");
        trailRenderer.enabled = true;
	}
	
	void Update ()
    {
        Vector3 currentPoint = gameobj.transform.position; 
        // activePoint starts at the origin, so the first frame measures the whole position.
        velocity = currentPoint - activePoint;

      velocity = new Vector3(Mathf.Abs(velocity.x), Mathf.Abs(velocity.y), Mathf.Abs(velocity.z));

      // The threshold is per frame, so it depends on frame rate: 0.5 units per frame is 30 units
      // per second at 60 fps.
      if(velocity.y > 0.5f)
      {
        transparency = Mathf.Lerp(transparency, 1.0f, 1.0f * Time.deltaTime);
      }
      else
      {
        transparency = Mathf.Lerp(transparency, 0.0f, 2.50f * Time.deltaTime);
      }
        
        mat.SetColor("_TintColor", new Color(col.r, col.g, col.b, transparency) );
        activePoint = gameobj.transform.position;
	}
}
