/*
 * Shows a row of clue icons that slides in from the left and later slides back out. SetClueValue
 * records each found clue type. Setting updateClues then makes FixedUpdate instantiate the icon
 * for the newest type from the clues prefabs. While startEvent is set, each physics step moves a
 * shared offset toward its shown or hidden value and lays the icons out 2 units apart, showing
 * only the first activeCluesAmount of them. Once fully shown, a coroutine hides the row again
 * after 2.5 seconds unless showAlways is set.
 */
using UnityEngine;
using System.Collections;

public class CluesController : MonoBehaviour {
	
	public GameObject[] clues = new GameObject[3];
	
	public bool startEvent = false;
	
	/// <summary>
	/// x is the hidden offset (-6) and y the shown offset (0); both are positions on the x axis,
	/// not a 2D point.
	/// </summary>
	private Vector2 horisontalOffset = new Vector2(-6, 0);
	private float offset;
	
	public bool slideIn = false;
	
	public GameObject[] activeClues = new GameObject[0];
	public int activeCluesAmount = 0;
	
	public bool updateClues = false;
	
	public bool slideBack = false;
	/// <summary>
	/// Set while a SlideBack coroutine is waiting, so that only one is started per slide-in.
	/// </summary>
	private bool slideBackPending = false;
	
	public Clue puzzle_01;
	
	public GameObject TextElement;
	
	public bool showAlways = false;
	
	// Use this for initialization
	void Start () {
		offset = horisontalOffset.x;
		puzzle_01 = new Clue(3);
		puzzle_01.CreateClues("Puzzle_01", new Clue.ClueType[3]);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		if(!startEvent)
			return;
		
		if(updateClues){
			// A new icon is stored only while activeClues has a free slot; the array's length
			// comes from the field, which starts at zero.
			if(activeCluesAmount < activeClues.Length){
				// Indexes the type recorded last, so SetClueValue must have run at least once
				// before updateClues is set; with cluesFound at 0 the index is -1.
				activeClues[activeCluesAmount] = CreateCluesRow(puzzle_01.clueRow[puzzle_01.cluesFound-1]);
				activeCluesAmount = puzzle_01.cluesFound;
			}
			updateClues = false;
		}
		
		// Starts the hide timer only when the row has fully arrived and no timer is already
		// pending.
		if(offset == horisontalOffset.y && slideIn && !slideBack && !slideBackPending && !showAlways)
			slideBack = true;
		
		if(slideBack){
			slideBackPending = true;
			StartCoroutine(SlideBack(2.5f));
			slideBack = false;
		}
		
		// Covering the 6 units from -6 to 0 at 5 units per second takes 1.2 seconds.
		if(slideIn)
			offset = Mathf.MoveTowards(offset, horisontalOffset.y, 5 * Time.deltaTime);
		else
			offset = Mathf.MoveTowards(offset, horisontalOffset.x, 5 * Time.deltaTime);	
		
		Vector3 position = gameObject.transform.position;
		for (int i = 0; i < activeClues.Length; i++) {
			if(activeClues[i] != null){
				// With offset 0, icon 2 sits 4 units right of this object.
				activeClues[i].transform.position = new Vector3(position.x + (i * 2) + offset, position.y, position.z);
				
				if(i < activeCluesAmount)
					activeClues[i].transform.renderer.enabled = true;
				else 
					activeClues[i].transform.renderer.enabled = false;
			}
		}
		
	}
	
	GameObject[] CreateCluesRow(GameObject[] row){
		GameObject[] newRow = new GameObject[row.Length];
		
		for (int i = 0; i < newRow.Length; i++) {
		  newRow[i] = Instantiate(row[i]) as GameObject;
		}
		
		return newRow;
	}
	
	GameObject[] CreateCluesRow(Clue.ClueType[] row){
		GameObject[] newRow = new GameObject[row.Length];
		
		for (int i = 0; i < newRow.Length; i++) {
			// Eagle, Fist and Pyramid map to clues[0], [1] and [2]; any other type leaves that
			// slot null.
			if(row[i] == Clue.ClueType.Eagle)
			  newRow[i] = Instantiate(clues[0]) as GameObject;
			else if(row[i] == Clue.ClueType.Fist)
				newRow[i] = Instantiate(clues[1]) as GameObject;
			else if(row[i] == Clue.ClueType.Pyramid)
				newRow[i] = Instantiate(clues[2]) as GameObject;
		}
		
		return newRow;
	}
	
	GameObject CreateCluesRow(Clue.ClueType type){
		if(type == Clue.ClueType.Eagle)
		  return Instantiate(clues[0]) as GameObject;
		else if(type == Clue.ClueType.Fist)
			return Instantiate(clues[1]) as GameObject;
		else if(type == Clue.ClueType.Pyramid)
			return Instantiate(clues[2]) as GameObject;
		
		return null;
	}
	
	/// <summary>
	/// Uses the same mapping as CreateCluesRow, but returns the prefab references themselves
	/// instead of instantiated copies.
	/// </summary>
	GameObject[] UpdateClues(Clue.ClueType[] row){
		GameObject[] newRow = new GameObject[row.Length];
		
		for (int i = 0; i < newRow.Length; i++) {
			if(row[i] == Clue.ClueType.Eagle)
				newRow[i] = clues[0];
			else if(row[i] == Clue.ClueType.Fist)
				newRow[i] = clues[1];
			else if(row[i] == Clue.ClueType.Pyramid)
				newRow[i] = clues[2];
		}
		
		return newRow;
	}
	
	public void SetClueValue(Clue clue, Clue.ClueType type){
		// Once the row is full, further calls are ignored, so cluesFound never exceeds the clueRow
		// length.
		if(clue.cluesFound < clue.clueRow.Length){
		  clue.clueRow[clue.cluesFound] = type;
		  clue.cluesFound++;
		}
	}
	
	/// <summary>
	/// Clearing slideIn makes FixedUpdate move the row back to the hidden offset.
	/// </summary>
	IEnumerator SlideBack(float t) {
		yield return new WaitForSeconds(t);
		slideIn = false;
		slideBackPending = false;
	}

}
