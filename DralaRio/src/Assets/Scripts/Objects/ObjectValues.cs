/*
 * Holds force, gravity and density values for an object.
 */
using UnityEngine;

public class ObjectValues : MonoBehaviour {

	public float force;
	public float gravity;
	public float density;
}
