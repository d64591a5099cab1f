/*
 * Paints a minimap into a runtime texture, drawing each visited cell as a blockSize square. Awake
 * creates a transparent textureSize × textureSize texture, records the start cell and paints it.
 * Start assigns the texture to this object's material. Whenever currentCoordinates, a public
 * field, differs from lastCoordinates, Update records the cell and repaints. Save-point cells are
 * drawn yellow, the current cell in currentColor and other visited cells in foundedColor.
 */
using UnityEngine;
using System.Collections.Generic;

public struct MapCoordinates {
	public int x;
	public int y;
	
	public MapCoordinates(int x, int y) {
		this.x = x;
		this.y = y;
	}
	
	public override string ToString() {
		return string.Format("[MapCoordinates: X={0}, Y={1}]", x, y);
	}
	
	/// <summary>
	/// Two coordinates are equal when both x and y match.
	/// </summary>
	public bool Equals(MapCoordinates coords) {
		if(this.x == coords.x && this.y == coords.y) {
			return true;
		} else {
			return false;
		}
	}
}

public class DrawMap : MonoBehaviour {

	public int textureSize;
	public int blockSize;
	public Color32 currentColor;
	public Color32 foundedColor;
	public MapCoordinates currentCoordinates;
	public MapCoordinates lastCoordinates;
	public MapCoordinates startCoordinates;
	
	Texture2D mapTexture;
	List<MapCoordinates> mapCoordinates = new List<MapCoordinates>();
	MapCoordinates current;
	MapCoordinates[] savePoint;
	
	void Awake () {
		// The start cell (10,13) is also the first save point, so it is drawn yellow.
		startCoordinates= new MapCoordinates(10, 13);
		
		savePoint = new MapCoordinates[2];
		savePoint[0].x = 10;
		savePoint[0].y = 13;
		savePoint[1].x = 16;
		savePoint[1].y = 15;
		
		InitializeMap();
		int x = startCoordinates.x;
		int y = startCoordinates.y;
		MapCoordinates coords = new MapCoordinates(x, y);
		AddCoordinate(coords);
		UpdateMap();
	}
	
	// Use this for initialization
	void Start () {
		gameObject.renderer.material.SetTexture("_MainTex", mapTexture);					
		
		currentCoordinates = new MapCoordinates(startCoordinates.x, startCoordinates.y);
		lastCoordinates = new MapCoordinates(startCoordinates.x, startCoordinates.y);

	}
	
	// Update is called once per frame
	void Update () {
		if(currentCoordinates.x != lastCoordinates.x || currentCoordinates.y != lastCoordinates.y) {
			AddCoordinate(new MapCoordinates(currentCoordinates.x, currentCoordinates.y));
			UpdateMap();
			lastCoordinates = currentCoordinates;
		}
	}

	void InitializeMap() {
		mapTexture = new Texture2D(textureSize, textureSize, TextureFormat.ARGB32, false);
		mapTexture.wrapMode = TextureWrapMode.Clamp;
		mapTexture.filterMode = FilterMode.Bilinear;
		
		// Every cell must fit inside the texture. Example: the save point (16,15) with blockSize 4
		// needs textureSize of at least (16+1) × 4 = 68.
		Color[] pixelArray = new Color[textureSize*textureSize];
		
		for (int i = 0; i < textureSize*textureSize; i++) {
			pixelArray[i] = new Color(0, 0, 0, 0);
		}
		
		mapTexture.SetPixels(pixelArray);
		mapTexture.Apply();
	}
	
	/// <summary>
	/// Duplicates are not added, but current is updated either way, so the repaint highlights a
	/// revisited cell.
	/// </summary>
	public void AddCoordinate(MapCoordinates coords) {
		if(mapCoordinates.Contains(coords)) {
			current = coords;
			return;
		} else {
			mapCoordinates.Add(coords);
			current = coords;
		}
	}
	
	public void UpdateMap() {
		Repaint();
	}
	
	public virtual void Repaint() {
		Color currentBlockColor = foundedColor;
		
		for (int i = 0; i < mapCoordinates.Count; i++) {
			// Example: with blockSize 4, cell (10,13) covers pixels x 40–43 and y 52–55.
			int mapCoordinatesX = mapCoordinates[i].x * blockSize;
			int mapCoordinatesY = mapCoordinates[i].y * blockSize;
				
			if(mapCoordinates[i].Equals(savePoint[0]) || mapCoordinates[i].Equals(savePoint[1])) {
				currentBlockColor = Color.yellow;
			} else if(mapCoordinates[i].Equals(current)) {
				currentBlockColor = currentColor;
			} else {
				// The cell's lower-left pixel is sampled, and cells already in foundedColor are
				// skipped. A previous current cell still holds currentColor, so it gets repainted
				// in foundedColor.
				Color pixelColor = mapTexture.GetPixel(mapCoordinatesX, mapCoordinatesY);
				if(pixelColor == foundedColor) {
					continue;
				} else {
					currentBlockColor = foundedColor;
				}
			}
				
			for (int j = 0; j < blockSize; j++) {
				for (int k = 0; k < blockSize; k++) {
					mapTexture.SetPixel(mapCoordinatesX + k, mapCoordinatesY + j, currentBlockColor);	
				}			
			}				
		}
		// All SetPixel changes are uploaded in a single Apply after the loop.
		mapTexture.Apply();
	}

}
