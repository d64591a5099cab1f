/*
 * Shows the player's raycast target while playerRaycast.showRaycastTargeting is on: a red line
 * from a point 2 units above the player to the nearest hit, plus a label naming the hit object and
 * its surface type. Update converts both ends to viewport coordinates, OnPostRender draws them as
 * a thin quad in orthographic GL space, and OnGUI places the label; all three use the camera on
 * this GameObject.
 */
using UnityEngine;

public class DrawGL : MonoBehaviour {
 
    /// <summary>
    /// Half the line thickness in viewport units; on a 1080-pixel-high view it is about 2.7 pixels
    /// either side.
    /// </summary>
    private const float WIDTH = 0.0025F;
    
    public Material mat;
	
 	private Vector3 startVertex;
 	private Vector3 endVertex;
	
	private Vector3 offset;
	
	private GameObject player;
	private PlayerRaycast playerRaycast;	
	
 	private Vector3 target;
	
	
	void Awake () {
		player = GameObject.Find("Player");
		playerRaycast = player.GetComponent<PlayerRaycast>();
	}
	
    void Start ()
    {
        mat.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
    }
	
	void Update () {
		if ( !playerRaycast.showRaycastTargeting) return;
		
		Vector3 playerVertex = player.transform.position + new Vector3(0,2.0f,0.0f);
		// This local shadows the field; the field receives the viewport version below.
		Vector3 endVertex = playerRaycast.projectileNearestHit.point;
		// A zero hit point is taken as no hit, so the line collapses onto its start.
		if ( playerRaycast.projectileNearestHit.point == Vector3.zero ) endVertex = playerVertex;
	
 		// Convert beginning & end vertices to screen space.
		this.startVertex = camera.WorldToViewportPoint (playerVertex);
		this.endVertex = camera.WorldToViewportPoint (endVertex);
		this.startVertex.z = 0;
		this.endVertex.z = 0;
	}
	
    void OnPostRender () {
		if ( !playerRaycast.showRaycastTargeting) return;

		GL.PushMatrix ();
		mat.SetPass (0);
		GL.LoadOrtho (); // Draw in 2D screen space.
		GL.Begin (GL.QUADS);
		
		GL.Color (Color.red);

		// Generate quad out of line axis.
        GL.Vertex3 (startVertex.x, startVertex.y + WIDTH, 0);
        GL.Vertex3 (endVertex.x, endVertex.y + WIDTH, 0);
        GL.Vertex3 (endVertex.x, endVertex.y - WIDTH, 0);
        GL.Vertex3 (startVertex.x, startVertex.y - WIDTH, 0);
        GL.End ();
        GL.PopMatrix ();
    }
	
	void OnGUI () {
        if ( !playerRaycast.showRaycastTargeting) return;
		
		Vector3 target = playerRaycast.projectileNearestHit.point;
		target.z = 0.0f;
		
		Vector3 pos = camera.WorldToScreenPoint (target);
		
		string text = string.Empty;
		if ( playerRaycast.projectileNearestHit.transform != null ) {
			string type = playerRaycast.projectileNearestHit.transform.GetComponent<ObjectType>().surfaceType.ToString();
			text = "name: " + playerRaycast.projectileNearestHit.transform.name + " surface:  " + type;
		}
		
		// GUI y runs downward while screen y runs up, hence Screen.height - pos.y; the extra 50
		// lifts the label above the point.
		GUI.Label(new Rect( pos.x, Screen.height - pos.y - 50.0f, 150, 60), text);
	}
}
