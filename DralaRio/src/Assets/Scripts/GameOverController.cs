/*
 * Pulses the first material's gray level between 0.2 and 1.0, rising or falling once every 0.4
 * seconds.
 */
using UnityEngine;

public class GameOverController : MonoBehaviour {
	
	public Material[] materials;
	
	private Camera cam;
	
	private void Start () {
		
	}
	
	private void Update () {
		float value = Mathf.Lerp(0.2f, 1.0f, Mathf.PingPong(Time.time * 2.5f, 1.0f));
		
		materials[0].color = new Color(value, value, value, 1);
	}
}
