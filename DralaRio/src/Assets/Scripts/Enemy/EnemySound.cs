using UnityEngine;

public class EnemySound : MonoBehaviour
{
	 /// <summary>
	 /// Public fields are serialized by Unity. Nothing here checks them for null or empty.
	 /// </summary>
	 public AudioClip[] soundFX;
	 public GameObject audioSource;
}//end class EnemySound
