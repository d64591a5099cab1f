/*
 * Provides immediate-mode GUI helpers: a centred message label, an Escape-toggled game menu with
 * restart and quit buttons, and storage for a timed message. The drawing methods use GUILayout, so
 * they belong inside an OnGUI call.
 */
using UnityEngine;

public class MessageSystem : MonoBehaviour {

	public float delayTime;
	public bool showMenu = false;
	public int counter = 0;
	public bool togglebut = false;
	
	public string message = string.Empty;
	
	public void ShowMessage(string text)
	{
		if(text != null)
		{
			Rect rectangle = new Rect((Screen.width / 2) - 50, (Screen.height / 2) - 125, 125, 50);
			GUILayout.BeginArea(rectangle);
			GUILayout.Label(text);
			GUILayout.EndArea();
		}
	}
	
	public void SendMessage(float delay, string text)
	{
		// Stores the absolute expiry time: at Time.time 10 with a delay of 3, this is 13.
		delayTime = Time.time + delay;
		message = "Message: " + text;
	}
	
	
	public void ShowMenu()
	{	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			counter++;
			print("ShowMenu True");
		}
		
		// The first Escape press gives counter 1 and shows the menu; the second gives 2, which
		// hides it and resets the counter to 0.
		if(counter == 1)
		{
			showMenu = true;
		}
		else
		{
			showMenu = false;
		}
		
		if(counter > 1)
		{
			counter = 0;
		}
	}
	
	public void Game_Menu()
	{
		Rect rectangle = new Rect((Screen.width / 2) - 100, (Screen.height / 2) - 100, 200, 200);
		
		GUILayout.BeginArea(rectangle);
		
		GUILayout.Label("Game Menu");
		
		if(GUILayout.Button("Restart Game"))
		{
			Restart_Game();
		}
		else if(GUILayout.Button("Exit Game"))
		{
			Quit_Game();
		}
		
		GUILayout.EndArea();
	}
	
	void Restart_Game()
	{
		Application.LoadLevel(0);
	}
	
	void Quit_Game()
	{
		Application.Quit();
	}
	
}
