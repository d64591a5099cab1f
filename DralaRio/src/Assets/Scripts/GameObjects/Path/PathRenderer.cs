/*
 * Turns the vertices of the MeshFilter's shared mesh into path points. The points are scaled by
 * the object's local scale but not rotated, and they are offsets from the object's position.
 * Because the class runs in edit mode, points are rebuilt in Start and whenever update is set. In
 * the editor the points are drawn as red spheres joined in vertex order, which is also the order
 * PathFollow visits them.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class PathRenderer : MonoBehaviour {

	Mesh mesh;
	
	public bool update;
	
	public Vector3[] vecs = new Vector3[0];
	
	void Awake() {
		mesh = gameObject.GetComponent<MeshFilter>().sharedMesh;
	}
	
	// Use this for initialization
	void Start () {
		vecs = new Vector3[mesh.vertices.Length];
		
		foreach(Vector3 vec in mesh.vertices) {
			// Afterwards vecs holds the mesh's vertices in vertex order.
			vecs = mesh.vertices;
		}
		
		for (int i = 0; i < vecs.Length; i++) {
			// Scaling is per component: the vertex (1,0,2) with scale (2,1,1) becomes (2,0,2).
			vecs[i] = Vector3.Scale(vecs[i], transform.localScale);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(update) {
			vecs = new Vector3[mesh.vertices.Length];
			
			foreach(Vector3 vec in mesh.vertices) {
				vecs = mesh.vertices;
			}
			
			for (int i = 0; i < vecs.Length; i++) {
				vecs[i] = Vector3.Scale(vecs[i], transform.localScale);
			}
			
			update = false;
		}
	}
	
	void OnDrawGizmos() {
		
		// Nothing is drawn until vecs has been filled.
		if(vecs.Length == 0) { return; }
		
		Gizmos.color = Color.red;
		
		for (int i = 0; i < vecs.Length; i++) {
			Gizmos.DrawSphere(gameObject.transform.position + vecs[i], 0.1f);
			
			if(i < vecs.Length-1) {
				Gizmos.DrawLine(transform.position + vecs[i], transform.position + vecs[i+1]);
			}
		}
	}
	
	/// <summary>
	/// Returns the array itself, so callers share it with this component.
	/// </summary>
	public Vector3[] GetPath() {
		Debug.Log(vecs);
		return vecs;
	}
	
	public int PathLength() {
		Debug.Log(vecs.Length);
		return vecs.Length;
	}
}
