/*
 * Runs a full-screen in-game menu that the V key opens and closes. Update handles key input and
 * enables the map camera only while the menu is open on the map screen. OnGUI draws the current
 * screen's panel, then the background and a column of four buttons. Buttons can be clicked, or
 * chosen with the arrow keys through buttonFocus; on key release the focused button's screen
 * becomes current.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour {

	public bool openGUI = false;
	
	public GUISkin guiSkin;
	
	public int buttonFocus = 0;
	public GUIScreen guiScreen = GUIScreen.ShowItems;
	public float xPos;
	public float yPos;
	
	public Texture2D mapAlphaTex;
	public int pixelCount;
	
	public Camera mapCam = new Camera();
	
	public bool useWideScreen = true;
	public int blockSize = 32;
	public int blockCount = 2;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mapCam == null)
			return;
		
		OpenGUI();
		
		if(openGUI){
			if(guiScreen == GUIScreen.ShowMap){
			  mapCam.enabled = true;
			}else{
			  mapCam.enabled = false;
			}			
			// Arrow keys are read only while the menu is open.
			ButtonFocus();
		}else{
			mapCam.enabled = false;
		}
	}
	
	void OnGUI(){
		
		GUI.skin = guiSkin;
		
		if(openGUI){
			switch(guiScreen){
			case GUIScreen.ShowMap:
				ShowMapScreen();
				break;
			case GUIScreen.ShowItems:
				// The string names a GUIStyle in guiSkin that draws that screen's panel.
				ShowScreen("ItemsScreen");
				break;
			case GUIScreen.ShowLog:
				ShowScreen("LogScreen");
				break;
			case GUIScreen.ShowCodex:
				ShowScreen("CodexScreen");
				break;
			}
			
		  ShowGUI();
		}
	}
	
	void OpenGUI(){
		if(Input.GetKeyDown(KeyCode.V)){
			if(!openGUI)
				openGUI = true;
			else
				openGUI = false;
		}
	}
	
	
	void ShowGUI(){
		
		float posX = Screen.width / 2;
		float posY = Screen.height / 2;
		
		// BG Area
		GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
			GUILayout.Label(string.Empty , "Background");
			GUIButtons();
		GUILayout.EndArea();
	}
	
	void GUIButtons(){
		
		// Layout uses percentages of the screen: at 1920x1080 the column starts at (384, 237.6)
		// and each button is 153.6 by 64.8.
		float posX = 20f * Screen.width / 100f;
		float posY = 22f * Screen.height / 100f;
		
		float width = 8f * Screen.width / 100f;
		float height = 6f * Screen.height / 100f;
		// Button Area
		GUILayout.BeginArea(new Rect(posX, posY, width, Screen.height));
			
			// Each control gets a name so that FocusControl below can highlight the
			// keyboard-selected button.
			GUI.SetNextControlName( "FocusMap" );
			if(GUILayout.Button("MAP", GUILayout.Width(width), GUILayout.Height(height))){
				guiScreen = GUIScreen.ShowMap;
			}
			
			GUI.SetNextControlName( "FocusItems" );
			if(GUILayout.Button("ITEMS", GUILayout.Width(width), GUILayout.Height(height))){
				guiScreen = GUIScreen.ShowItems;
			}
			
			GUI.SetNextControlName( "FocusLog" );
			if(GUILayout.Button("LOG", GUILayout.Width(width), GUILayout.Height(height))){
				guiScreen = GUIScreen.ShowLog;

			}
			
			GUI.SetNextControlName( "FocusCodex" );
			if(GUILayout.Button("CODEX", GUILayout.Width(width), GUILayout.Height(height))){
				guiScreen = GUIScreen.ShowCodex;

			}

		GUILayout.EndArea();
		
		switch(buttonFocus){
			case 0:
				GUI.FocusControl( "FocusMap" );
				// Any key-up event while the menu is drawn, including the arrow key that moved
				// focus, switches to the focused button's screen.
				if(Event.current.type == EventType.KeyUp){
					guiScreen = GUIScreen.ShowMap;
				}
				break;
			case 1:
				GUI.FocusControl( "FocusItems" );
				if(Event.current.type == EventType.KeyUp){
					guiScreen = GUIScreen.ShowItems;
				}
				break;
			case 2:
				GUI.FocusControl( "FocusLog" );
				if(Event.current.type == EventType.KeyUp){
					guiScreen = GUIScreen.ShowLog;
				}
				break;
			case 3:
				GUI.FocusControl( "FocusCodex" );
				if(Event.current.type == EventType.KeyUp){
					guiScreen = GUIScreen.ShowCodex;
				}
				break;
		}
		
	}
	
	void ShowScreen(string name){
		float posX = 31.5f * Screen.width / 100;
		float posY = 22f * Screen.height / 100f;
		
		float width = 0.48f * Screen.width;
		float height = 0.55f * Screen.height;
		GUILayout.BeginArea(new Rect(posX, posY , width, height));
		GUILayout.Label(string.Empty, name);
		GUILayout.EndArea();

	}
	
	/// <summary>
	/// The 0.001 factors cancel, so this is width / height; 1920x1080 gives about 1.78.
	/// </summary>
	float CalculateAspectRatio(){
		
		float x = (Screen.width * 0.001f);
		float y = (Screen.height * 0.001f);
		
		float aspectRatio = x / y;
		
		return aspectRatio;
	}
	
	void ButtonFocus(){
		
		// Wrapping happens before this frame's keys are read, so buttonFocus can be 4 or -1 for
		// one frame; in that frame no case in GUIButtons matches and no button is focused.
		if(buttonFocus < 0)
			buttonFocus = 3;
		else if(buttonFocus > 3)
			buttonFocus = 0;
			
		if(Input.GetKeyDown(KeyCode.DownArrow)){
			
			// Down moves focus to the next button in the list (MAP, ITEMS, LOG, CODEX); Up moves
			// it back.
			buttonFocus ++;
		}
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			
			buttonFocus --;
		}
		
	}
	
	void ShowMapScreen(){
	}

}
