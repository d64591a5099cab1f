/*
 * Holds a named row of clue symbols and a count of clues found.
 */
using UnityEngine;

public class Clue
{
  public enum ClueType { None, Eagle, Fist, Pyramid };
  public int cluesFound = 0;
  public ClueType[] clueRow = new ClueType[0];
  public string name = string.Empty;

	public Clue(int clues)
	{
    clueRow = new ClueType[ clues ];
	}

  /// <summary>
  /// The row size is fixed by the constructor; clues must have at least that many entries, and any
  /// extra entries are ignored.
  /// </summary>
  public void CreateClues( string name, ClueType[] clues )
  {
    this.name = name;
    for(int i = 0; i < clueRow.Length; i++)
    {
      clueRow[i] = clues[i];
    }
  }
}
