/*
 * Builds striped bar textures for the player's health, energy and status conditions, and samples
 * those values every frame. Awake looks up the components of the root "/Player" object once.
 * Update reads health, energy and three condition times, scaling all but health by 15 into pixel
 * widths. OnGUI draws nothing.
 */
using UnityEngine;

public class HUD : MonoBehaviour 
{
	PlayerProperties playerProperties;
	PlayerGameplay playerGameplay;
    
	Texture2D playerHealthBar;
	Texture2D playerEnergyBar;
	Texture2D playerPoisonBar;
	Texture2D playerSlowBar;
	Texture2D playerFireBar;
	
	int playerHP;
	int playerEnergy;
	int playerPoisonBarWidth;
	int playerSlowBarWidth;
	int playerFireBarWidth;
	

    void Awake()
    {
		playerProperties = GameObject.Find("/Player").GetComponent<PlayerProperties>();
		playerGameplay = GameObject.Find("/Player").GetComponent<PlayerGameplay>();
		playerHealthBar = CreateBarTexture(256, 32, new Color32(255, 0, 0, 255));
		playerEnergyBar = CreateBarTexture(256, 32, new Color32(0, 100, 255, 255));
		playerPoisonBar = CreateBarTexture(256, 32,new Color32(0, 255, 0, 255));
		playerSlowBar = CreateBarTexture(256, 32, new Color32(255, 0, 255, 255));
		playerFireBar =	CreateBarTexture(256, 32, new Color32(255, 50, 0, 255));
    }
	
	void Update()
	{
		playerHP = playerProperties.currentValues.health;
		playerEnergy = playerProperties.currentValues.energy * 15;
		playerFireBarWidth = playerGameplay.CalculateConditionTime("Fire") * 15;
		playerPoisonBarWidth = playerGameplay.CalculateConditionTime("Poison") * 15;
		playerSlowBarWidth = playerGameplay.CalculateConditionTime("Slow") * 15;
	}

	void OnGUI()
    {
		
        
    }
	
	public Texture2D CreateBarTexture(int width, int height, Color32 col)
	{
		Texture2D _texture = new Texture2D(width, height);
		
		for(int y = 0; y < height; y++)
		{
			for(int x = 0; x < width; x++)
			{
				// This gives ten 11-pixel segments with 4-pixel gaps: x 0–10 is coloured, 11–14 is
				// clear, and so on up to 135–145. Columns 146 onward stay transparent.
				if(x >= 0 && x <= 10 || x >= 15 && x <= 25 || x >= 30 && x <= 40 || 
					x >= 45 && x <= 55 || x >= 60 && x <= 70 || x >= 75 && x <= 85 || 
					x >= 90 && x <= 100 || x >= 105 && x <= 115 ||	x >= 120 && x <= 130 || x >= 135 && x <= 145)
				{
					_texture.SetPixel(x, y, col);
				}
				else
				{
					_texture.SetPixel(x, y, new Color32(0, 0, 0, 0));	
				}
			}
		}
		// Apply uploads the SetPixel changes made above to the texture.
		_texture.Apply();
	
		return _texture;
		
	}
}
