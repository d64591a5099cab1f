/*
 * Animates a collectible: four point objects bob along their own up, left, right and down axes,
 * while the whole object spins about the world -Z axis through its own position at 100 degrees per
 * second. point must hold at least four entries.
 */
using UnityEngine;
using System.Collections;

public class CollectiblePoint_FX : MonoBehaviour {


	GameObject gameobj;

	
	
	public GameObject[] point = new GameObject[0];
	Vector3[] startPosition = new Vector3[0];
	
	
	
	public bool startEvent = true;
	bool hideObject = false;
	
	// Use this for initialization
	void Awake () {

		gameobj = gameObject;
	}
	
	// Use this for initialization
	void Start () {
	
		startPosition = new Vector3[point.Length];
		
		for(int i = 0; i < point.Length; i++)
		{

			startPosition[i] = point[i].transform.position;
			
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		

		// height sweeps from -10 to 10 and back once per second and passes 0 at t = 0.25 and 0.75.
		// So each point moves one way for half a second, then the other way.
		float height = Mathf.Lerp(-10.0f, 10.0f, Mathf.PingPong(Time.time * 2.0f, 1.0f));
		point[0].transform.Translate(Vector3.up * height * Time.deltaTime); 
		point[1].transform.Translate(Vector3.left * height * Time.deltaTime); 
		point[2].transform.Translate(Vector3.right * height * Time.deltaTime); 
		point[3].transform.Translate(Vector3.down * height * Time.deltaTime); 
		gameobj.transform.RotateAround (gameobj.transform.position, -Vector3.forward, 100f * Time.deltaTime);
		
	}
	
		IEnumerator WaitAndPrint(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		startEvent = false;
		hideObject = true;
		
	}
	
	

	
	
	
				
	

}
