/*
 * Highlights the menu entry under the mouse by raycasting up to 20 units from cam and matching the
 * hit object's name. Holding the left button loads SJ_Closed_Demo over the restart entry and quits
 * over the exit entry. materials[0] and [1] belong to those two entries: white when hovered, gray
 * otherwise.
 */
using UnityEngine;

public class GameMenuController : MonoBehaviour {
	
	public Material[] materials;
	public Camera cam;
	
	private string name = string.Empty;
	private int index = -1;
	
	public bool resetMenu = false;

	private void Start () {
		
		for (int i = 0; i < materials.Length; i++) {
			materials[i].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}
	}
	
	private void Update () {
		
		// A one-time request: it grays both entries and then clears itself.
		if (resetMenu) {
			ResetGameMenu();
			resetMenu = false;
		}
		
		
		
		// While cam is disabled, the colors are left as they are.
		if (cam.enabled == false)
			return;
		
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		RaycastHit rayHit = new RaycastHit();
		
		if (Physics.Raycast(ray, out rayHit, 20.0f)) {
			name = rayHit.transform.name;
			
			switch (name) {
				case "TextElementRestartGame": {
					index = 0;
					
					break;
				}
				case "TextElementExitGame": {
					index = 1;
				
					break;
				}
				default: {
					index = -1;
					break;
				}
			}
			
			// GetMouseButton is true on every frame the button is held, not only on the press.
			if (Input.GetMouseButton(0)) {
				switch (index) {
					case 0: {
						Application.LoadLevel("SJ_Closed_Demo");
						break;
					}
					case 1:
						Application.Quit();
						break;
				}
			}
		}
		else {
			name = string.Empty;
			index = -1;
		}
		
		
		for (int i = 0; i < 2; i++) {
			if (i == index) {
				materials[i].color = Color.white;
			}
			else {
				materials[i].color = Color.gray;
			}
		}
	}
	
	private void ResetGameMenu () {
		index = -1;
		for (int i = 0; i < 2; i++) {
			materials[i].color = Color.gray;
		}
	}
}
