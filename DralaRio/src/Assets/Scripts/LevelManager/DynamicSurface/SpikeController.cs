/*
 * Grows the child named "Model" from zero scale to 1.5 when startEvent is set, and raises a
 * particle system toward 12 units above the model. Update stops growing and clears startEvent once
 * the scale reaches 1.5.
 */
using UnityEngine;

public class SpikeController : MonoBehaviour {

	public bool startEvent;

	public GameObject gameobj;
	public Transform model;
	public ParticleSystem pSystem;
    public ParticleSystem particleFX_2;

    private float scale;

	void Awake () {

		gameobj = gameObject;
		model = gameobj.transform.FindChild("Model");
		
	}

	void Start()
	{
		model.localScale = new Vector3(0, 0, 0);
	}

	void Update()
	{
		if (startEvent)
		{
			if (scale < 1.5f)
			{
				// At 5 per second the scale reaches 1.5 in about 0.3 seconds.
				scale += 5 * Time.deltaTime;
			}
			else
			{
                scale = 1.5f;
				startEvent = false;
			}

            // Play is called on every frame while the event runs.
            particleFX_2.Play();

			pSystem.transform.position = new Vector3(pSystem.transform.position.x,
			                                         Mathf.MoveTowards(pSystem.transform.position.y, 
			                                                           model.position.y + 12,
			                                                           40 * Time.deltaTime),
			                                         pSystem.transform.position.z);
			// The clamped 1.5 is still applied on the frame that clears startEvent.
			model.transform.localScale = new Vector3(scale, scale, scale);
		}
	}
}
