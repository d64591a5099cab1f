/*
 * An empty MonoBehaviour whose constructor, Start and Update have no bodies.
 */
using UnityEngine;

public class EnvironmentMain : MonoBehaviour {

    

	public EnvironmentMain()
	{
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
