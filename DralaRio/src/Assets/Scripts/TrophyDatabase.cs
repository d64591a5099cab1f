/*
 * Component holding the trophy definitions as named public fields, each built when the component
 * is created; the IDs in the names fall into general trophies 1 and 2 and puzzle trophies 101 to
 * 109.
 */
using UnityEngine;

public class TrophyDatabase : MonoBehaviour
{
	/// <summary>
	/// Nothing here assigns these images to the image member of the Trophy fields.
	/// </summary>
	public Texture2D[] 	TrophyImageArray;

	public Trophy 		trophyID1 = new Trophy("Trophy 1", "Description here.");
	public Trophy 		trophyID2 = new Trophy("Trophy 2", "Description here.");

	public Trophy 		trophyID101 = new Trophy("Puzzle Trophy 1", "Puzzle 1 Solved.");
	public Trophy 		trophyID102 = new Trophy("Puzzle Trophy 2", "Puzzle 2 Solved.");
	public Trophy 		trophyID103 = new Trophy("Puzzle Trophy 3", "Puzzle 3 Solved.");
	public Trophy 		trophyID104 = new Trophy("Puzzle Trophy 4", "Puzzle 4 Solved.");
	public Trophy 		trophyID105 = new Trophy("Puzzle Trophy 5", "Puzzle 5 Solved.");
	public Trophy 		trophyID106 = new Trophy("Puzzle Trophy 6", "Puzzle 6 Solved.");
	public Trophy 		trophyID107 = new Trophy("Puzzle Trophy 7", "Puzzle 7 Solved.");
	public Trophy 		trophyID108 = new Trophy("Puzzle Trophy 8", "Puzzle 8 Solved.");
	public Trophy 		trophyID109 = new Trophy("Puzzle Trophy 9", "Puzzle 9 Solved.");
}
