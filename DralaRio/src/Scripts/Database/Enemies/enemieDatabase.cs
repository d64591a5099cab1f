/*
 * Enemy type codes with explicit values clustered in bands, such as Bonecrusher at 10 to 15 and
 * Flower at 20 to 21, so new members need numbers not yet taken.
 */
namespace DralaRio.Database.Enemies {
	public enum EnemyType {
		Default = 0,
		// Basis
		Spider = 1,
		Ooze = 2,
		Blob_Hard = 3,
		// Bonecrusher
		Bonecrusher_Fall = 10,
		Bonecrusher_Bouncing = 11,
		Bonecrusher_ReturnUp = 12,
		Bonecrusher_Normal = 15,
		// Flower Gnaw
		Flower_Fire = 20,
		Flower_Poison = 21,
		//Toad 
		Toad_Normal = 30,
		Blob_Normal = 50,
		Blob_Black = 51
	}
}
