/*
 * Drives a projectile through its ProjectileProperties. Start scales the initial vertical speed
 * once, FixedUpdate moves the projectile each physics step, and collisions are passed on for
 * filtering.
 */
using UnityEngine;
using DralaRio.Base;
using DralaRio.Force;

public class ProjectileMain : MonoBehaviour
{
	private ProjectileProperties projectileProperties;
	private GameObject gameobj;
	// Use this for initialization
	void Awake()
	{
		gameobj = gameObject;
		projectileProperties = gameObject.GetComponent<ProjectileProperties>();
	}
	
	void Start()
	{
		projectileProperties.InitProjectile();
	}
	void FixedUpdate()
	{
		projectileProperties.ApplyProjectileProperties(gameobj);
	}
	
	private void OnTriggerEnter(Collider collider)
	{}
	
	void OnCollisionEnter(Collision collision)
	{
		projectileProperties.ProjectileOnCollisionEnter(gameobj, collision);
	}
	
}
