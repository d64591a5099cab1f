/*
 * Draws a tabbed codex window with Unity's immediate-mode GUI: a Bestiary tab lists enemies and a
 * Trophies tab lists collected trophies, each with an info panel beside it. OnGUI opens the window
 * only while showCodex is true, and CodexWindow then draws the toolbar, a left button column and a
 * right info panel. The fields indexID (tab), i (enemy slot), currentButtonID (trophy id) and
 * showCodexInfo (panel visible) carry the selection from one GUI pass to the next; buttons write
 * them and the info methods read them.
 */
using UnityEngine;

// classes
using DralaRio.Database.Enemies;

public class Codex : MonoBehaviour {
	
	private bool showCodex;
	private Rect codexWindowRect;
	public GUISkin codexGUISkin;
	
	private bool showCodexInfo;
	/// <summary>
	/// Enemy slot chosen in the Bestiary tab; it indexes both enemyArray and imageArray, so texture
	/// slot n must belong to enemy slot n.
	/// </summary>
	int i;
	
	// classes
	private GameStats gameStats;
	
	// array storage
	DralaRio.Database.Enemies.Enemy[] enemyArray = new Enemy[10];
		
	// array database
	public Texture2D[] imageArray = new Texture2D[10];
	
	// index id
	int indexID;
	int currentButtonID;
	
	void Awake(){
		gameStats = gameObject.GetComponent<GameStats>();
		
		enemyArray[1] = new DralaRio.Database.Enemies.WebSpider();
		enemyArray[2] = new DralaRio.Database.Enemies.PoisonousSpider();
	}
	
	void Update(){	
	}
	
	void OnGUI(){
		GUI.skin = codexGUISkin;
		if ( showCodex ) {
			
			// Rebuilt every pass before GUI.Window, so the 600x400 window stays centred (its
			// corner sits half its size back from the screen centre) rather than keeping a dragged
			// position.
			codexWindowRect 	= new Rect ( Screen.width / 2 - 300, Screen.height / 2 - 200, 600, 400 );
			codexWindowRect		= GUI.Window ( 0, codexWindowRect, CodexWindow, "Codex Window" );
		}
	}
	
	void CodexWindow(int windowID){
		
		// Render first window component
		MainCodexToolbar();
	
		GUI.BeginGroup ( new Rect(0, 25, 125, 400) );
		
		// Render enemies codex in toolbar
		switch (indexID) {
			case 1:
			
				CodexBestiaryWindowButtons();
				
				break;
			case 2:
			
				CodexTrophiesWindowButtons();
				
				break;
		}

		GUI.EndGroup ();
			
		GUI.BeginGroup ( new Rect(150, 25, 450, 400) );
		
		switch (indexID) {
			case 1:
				CodexWindowInfo( i );
				break;
			case 2:
			
				CodexTrophyInfoWindow( currentButtonID );
				
				break;
		}
		
		GUI.EndGroup ();
		
		Debug.Log("Codex: CodexWindow(): " + Time.time);
	}
	

	
	void MainCodexToolbar() {
		

		// Show enemies
		if ( GUI.Button( new Rect(0, 0, 75, 25), "Bestiary")) {
			indexID = 1;
			// Switching tabs hides the info panel until a new entry is picked, so the last enemy
			// or trophy is not shown under the other tab.
			showCodexInfo = false;
		}
		
		
		// Show trophies
		if ( GUI.Button( new Rect(75, 0, 75, 25), "Trophies")) {
			indexID = 2;
			showCodexInfo = false;
		}
		
	}
	
	// Create bestiary codex
	void CodexBestiaryWindowButtons( ) {
		
		string spider1Name = "Unidentified";
		string spider2Name = "Unidentified";
		
		// Before research the first button reads Unidentified and clicking it does nothing; after
		// research it shows the name and selects slot 1.
		if ( gameStats.CheckEnemyResearch() ) {
			spider1Name = "Web Spider";
		}
		
		if ( GUI.Button ( new Rect( 0, 25, 100, 25 ), spider1Name )) {
			if ( gameStats.CheckEnemyResearch() ) {
				i = 1;
				ShowCodex();
			}
		}
		
		if ( GUI.Button ( new Rect( 0, 50, 100, 25), spider2Name )) {
			i = 2;
			ShowCodex();
		}			
	}
	
	// Create trophies codex
	void CodexTrophiesWindowButtons( ) {
		
		// This local i shadows the field and is the y position of the next button: it starts below
		// the count label and grows by 25 per collected trophy, so with trophies 3 and 7 set the
		// buttons sit at y 50 and 75.
		int i  = 50;
		
		GUI.Label(new Rect(0,25, 275, 25), "Trophies Found: " + gameStats.trophiesCollected + " / " + 500 + " ");
		
		// Walks ids 0 to 499, so gameStats.trophiesArray needs at least 500 entries; a value of 1
		// marks a collected trophy.
		for (int j = 0; j < 500; j++ ) {
			
			if ( gameStats.trophiesArray[j] == 1 ) {
				if ( GUI.Button ( new Rect( 0, i, 100, 25 ), "Trophy: " + j )) {
					currentButtonID = j;
					showCodexInfo = true;
				}
				
				i = i + 25;
			}
		}
	}
	
	void ShowCodex () {
		showCodexInfo = true;
	}
	
	void CodexWindowInfo (int i) {
		// Draws nothing until a Bestiary button has called ShowCodex.
		if ( !showCodexInfo ) return;
	
		
		GUI.Label(new Rect(0,25, 275, 25), "Type: " + enemyArray[i].type );
		GUI.Label(new Rect(0,50, 275, 25), "Name: " + enemyArray[i].name );
		GUI.Label(new Rect(0,75, 275, 350), "Description: " + enemyArray[i].description );
		
		GUI.DrawTexture ( new Rect ( 275, 25, 150, 150 ), imageArray[i]);
	}
	
	void CodexTrophyInfoWindow ( int i ) {
		TrophyDatabase trophyDatabase;
		trophyDatabase = gameObject.GetComponent<TrophyDatabase>();
		
		if ( !showCodexInfo ) return;
	
		string name = string.Empty;
		string description = string.Empty;
		// Only ids listed here have text; any other id leaves both strings empty and the labels
		// show only their prefixes.
		switch ( i ) {
			case 1:
				name = trophyDatabase.trophyID1.name;
				description = trophyDatabase.trophyID1.description;
				break;
			case 2:
				name = trophyDatabase.trophyID2.name;
				description = trophyDatabase.trophyID2.description;
				break;
				
			case 101:
				name = trophyDatabase.trophyID101.name;
				description = trophyDatabase.trophyID101.description;
				break;
			case 102:
				name = trophyDatabase.trophyID102.name;
				description = trophyDatabase.trophyID102.description;
				break;
			case 103:
				name = trophyDatabase.trophyID103.name;
				description = trophyDatabase.trophyID103.description;
				break;
			case 104:
				name = trophyDatabase.trophyID104.name;
				description = trophyDatabase.trophyID104.description;
				break;
			case 105:
				name = trophyDatabase.trophyID105.name;
				description = trophyDatabase.trophyID105.description;
				break;
			case 106:
				name = trophyDatabase.trophyID106.name;
				description = trophyDatabase.trophyID106.description;
				break;
			case 107:
				name = trophyDatabase.trophyID107.name;
				description = trophyDatabase.trophyID107.description;
				break;
			case 108:
				name = trophyDatabase.trophyID108.name;
				description = trophyDatabase.trophyID108.description;
				break;
			case 109:
				name = trophyDatabase.trophyID109.name;
				description = trophyDatabase.trophyID109.description;
				break;
																					
		}
		
		GUI.Label(new Rect(0,50, 275, 25), "Name: " + name );
		GUI.Label(new Rect(0,75, 275, 350), "Description: " + description );
	}
	
	
	
}
