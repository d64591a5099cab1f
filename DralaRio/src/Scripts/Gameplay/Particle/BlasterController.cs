/*
 * Each frame mirrors the player's playerShoot flag onto a particle system. Emission and rendering
 * are on only while the player shoots and this object's right axis has a y component below 0.7,
 * that is, it points less than about 44° upward. Releasing Fire2 switches both off for that frame
 * regardless.
 */
using UnityEngine;

public class BlasterController : MonoBehaviour {
	
	public ParticleSystem particleSystem;
	public bool play;
	GameObject gameobj;
	PlayerGameplay playerGameplay;
	
	void Awake() {
		gameobj = gameObject;
		playerGameplay = GameObject.Find("Player").GetComponent<PlayerGameplay>();
	}
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
				
		play = playerGameplay.playerShoot;
		
		// TransformDirection ignores scale, so this stays a unit vector and its y is the sine of
		// the upward angle.
		Vector3 pdir = gameobj.transform.TransformDirection(Vector3.right);
		
		if(play && pdir.y < 0.7f) {
			particleSystem.enableEmission = true;
			particleSystem.renderer.enabled = true;
		} else {
			particleSystem.enableEmission = false;	
			particleSystem.renderer.enabled = false;
		}
		
		if(Input.GetButtonUp("Fire2")) {
			particleSystem.enableEmission = false;	
			particleSystem.renderer.enabled = false;
		}
	}
}
