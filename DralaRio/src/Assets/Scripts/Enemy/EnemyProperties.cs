using UnityEngine;

using DralaRio.Gameplay;
using DralaRio.Database.Enemies;

//Contains all base enemy properties and methods
public class EnemyProperties : MonoBehaviour
{
	 public GameObject model 	= null;
	 public GameObject skin 	= null;

	 public string enemyName = string.Empty;

	 EnemyClass defaultEnemyProperties = new EnemyClass();

	 public EnemyType enemyType;//Enemy Type
	 Gameplay gameplay = new Gameplay();

	 public Transform enemyAreaTrigger;
	 public GameObject[] CustomTransforms = new GameObject[0];
	 /// <summary>
	 /// This attribute applies to triggerController below; the blank line does not detach it.
	 /// </summary>
	 [System.NonSerialized]

	 public TriggerController[] triggerController = new TriggerController[0];

	 //Enemy Skin
	 //-------------------------------------------------------------------------
	 public Material enemySkin;
	 
	 //Spawn object
	 //-------------------------------------------------------------------------
	 [System.NonSerialized]
	 public SpawnPoint[] spawnPoint = new SpawnPoint[0];

	 //Particle FX (must be on children)
	 //-------------------------------------------------------------------------
	 [System.NonSerialized]
	 public ParticleSystem[] particleFX = new ParticleSystem[0];

	 //Main Enemy collider Object
	 //attached to Collider Trigger component
	 public Collider[] damageColliders;

	 //Enemy Projectiles
	 //-------------------------------------------------------------------------
	 public bool shoot = false;
	 public float projectileVelocity = 0;
	 public float projectileVectorHeight = 0;
	 public float projectileFrequency = 0;
	 public bool projectileUseGravity = false;
	 public float projectileGravity = 0f;
	 public GameObject projectile;
	 public Vector3 projectileVectors;
	 GameObject clone;
	 ProjectileClass enemyProjectile = new ProjectileClass();
	 int i; 				//For projectile for each loops.
	
	 /// <summary>
	 /// gameobj needs a child named "Model" with a child "Skin" that has a renderer. If either is
	 /// missing, model or skin keeps its earlier value and a later line dereferences it.
	 /// CustomTransforms must hold no null entries.
	 /// </summary>
	 public void InitEnemyProperties(GameObject gameobj)
	 {
			if (gameobj.transform.FindChild("Model") != null)
				 model = gameobj.transform.FindChild("Model").gameObject;

			if (model.transform.FindChild("Skin") != null)
				 skin = model.transform.FindChild("Skin").gameObject;

			//Set skin. Needed to determine matetrial outline hook size
			enemySkin = skin.renderer.material;

			//Initializes and grabs Spawn points
			spawnPoint 		= GetSpawnPointComponents(spawnPoint);
			// Each array is rebuilt from CustomTransforms. The array passed in is replaced, and
			// its contents are dropped.
			particleFX		= GetParticleSystemComponents(particleFX);
			triggerController = GetTriggerControllerComponents(triggerController);

	 }//end InitEnemyProperties

	 private void SaveEnemyDefaultProperties()
	 {
	 }
	 //-------------------------------------------------------------------------
	 public void LoadEnemyDefaultProperties()
	 {
	 }
	 //-------------------------------------------------------------------------
	 private void GetSpawnPoints()
	 {
			// Uses two passes, counting first and then filling, so the array is sized exactly.
			// Entries keep CustomTransforms order. For example, 5 transforms with 2 SpawnPoints
			// give a length of 2.
			int size = 0;
			//Determine the size of the spawn point array based on the size
			//of the custom transforms array
			foreach (GameObject goPoint in CustomTransforms)
			{
				 if (goPoint.GetComponent<SpawnPoint>() != null)
						size++;
			}

			//Redefine array with new information
			spawnPoint = new SpawnPoint[size];
			// x is the next free slot. It never passes size because both passes test the same
			// condition.
			int x = 0;
			for (int i = 0; i < CustomTransforms.Length; i++)
			{
				 if (CustomTransforms[i].GetComponent<SpawnPoint>() != null)
				 {
						spawnPoint[x] = CustomTransforms[i].GetComponent<SpawnPoint>();
						x++;
				 }
			}
	 }//end GetSpawnPoints
	 //-------------------------------------------------------------------------
	 private SpawnPoint[] GetSpawnPointComponents(SpawnPoint[] component)
	 {
			// Same scan as GetSpawnPoints, but it returns the array instead of assigning the
			// field.
			int size = 0;
			//Determine the size of the spawn point array based on the size
			//of the custom transforms array
			foreach (GameObject goPoint in CustomTransforms)
			{
				 if (goPoint.GetComponent<SpawnPoint>() != null)
						size++;
			}

			component = new SpawnPoint[size];
			int x = 0;
			for (int i = 0; i < CustomTransforms.Length; i++)
			{
				 if (CustomTransforms[i].GetComponent<SpawnPoint>() != null)
				 {
						component[x] = CustomTransforms[i].GetComponent<SpawnPoint>();
						x++;
				 }
			}

			return component;
	 }//end GetSpawnPointComponents
	 //-----------------------------------------------------------------------
	 private ParticleSystem[] GetParticleSystemComponents(ParticleSystem[] component)
	 {
			// A GameObject holding several of these components appears in every matching array.
			int size = 0;
			//Determine the size of the particle system array based on the size
			//of the custom transforms array
			foreach (GameObject goPoint in CustomTransforms)
			{
				 if (goPoint.GetComponent<ParticleSystem>() != null)
						size++;
			}

			component = new ParticleSystem[size];
			int x = 0;
			for (int i = 0; i < CustomTransforms.Length; i++)
			{
				 if (CustomTransforms[i].GetComponent<ParticleSystem>() != null)
				 {
						component[x] = CustomTransforms[i].GetComponent<ParticleSystem>();
						x++;
				 }
			}

			return component;
	 }//end GetParticleSystemComponents

	 //-----------------------------------------------------------------------
	 private TriggerController[] GetTriggerControllerComponents(TriggerController[] component)
	 {
			int size = 0;
			//Determine the size of the trigger controller array based on the size
			//of the custom transforms array
			foreach (GameObject goPoint in CustomTransforms)
			{
				 if (goPoint.GetComponent<TriggerController>() != null)
						size++;
			}

			component = new TriggerController[size];
			int x = 0;
			for (int i = 0; i < CustomTransforms.Length; i++)
			{
				 if (CustomTransforms[i].GetComponent<TriggerController>() != null)
				 {
						component[x] = CustomTransforms[i].GetComponent<TriggerController>();
						x++;
				 }
			}

			return component;
	 }//end GetTriggerControllerComponents


}//end enemy properties
