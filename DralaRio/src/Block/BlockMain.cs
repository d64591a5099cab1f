/*
 * Wires a block's components together on one object. Awake caches them, Start saves the initial
 * state into initValues, Update mirrors raycast results into the controller, FixedUpdate applies
 * gravity, and collision and trigger callbacks are forwarded.
 */
using UnityEngine;

public class BlockMain : MonoBehaviour
{
	private GameObject gameobj;
	private BlockProperties blockProperties;
	private BlockController blockController;
	private BlockCollision blockCollision;
	private BlockTrigger blockTrigger;
	private BlockRaycast blockRaycast;

	void Awake()
	{
		gameobj = gameObject;
		blockProperties = gameobj.GetComponent<BlockProperties>();
		
		blockController = gameobj.GetComponent<BlockController>();
		blockCollision = gameobj.GetComponent<BlockCollision>();

		blockTrigger = gameobj.GetComponent<BlockTrigger>();
		blockRaycast = gameobj.GetComponent<BlockRaycast>();

	}

	void Start()
	{
		blockController.SaveBlockControllerValues(blockController.initValues);
	}

	void Update()
	{
		// Time.time counts from game start, so raycasts and movement stay idle for the first two
		// seconds, while collision callbacks are not held back.
		if (Time.time < 2f) return;
		blockController.BlockControllerRaycast(blockRaycast);
		blockRaycast.ApplyBlockRaycast(gameobj);
	}

	void FixedUpdate()
	{
		if (Time.time < 2f) return;
		blockController.ApplyBlockController(gameobj);
	}
	void OnCollisionStay(Collision collision)
	{
		blockCollision.BlockCollisionStay(gameobj, collision, blockController);
	}
	void OnCollisionExit(Collision collision)
	{
		blockCollision.BlockCollisionExit(gameobj, collision, blockController);
	}
	void OnTriggerEnter(Collider collider)
	{
		blockTrigger.BlockTriggerEnter (collider, blockController);
	}

	public void ActivateDynamicBlock()
	{
		// Turning the component off stops Update and FixedUpdate.
		enabled = true;
	}
	public void DeActivateDynamicBlock()
	{
		enabled = false;
	}
}
