/*
 * Scrolls two texture layers and their matching bump maps vertically at 0.66 and 0.99 units per
 * second, so the layers slide past each other.
 */
using UnityEngine;

public class Waterfall : MonoBehaviour
{
    float offset;
    float layer;
    float layer2;
    float layer3;
    float layer4;
    float normalSpeed;

	void Start ()
    {
	}

	void Update ()
    {
        layer2 += 0.66f  * Time.deltaTime;
        layer3 += 0.99f  * Time.deltaTime;

        renderer.material.SetTextureOffset("_Texture", new Vector2(0, layer2));
        renderer.material.SetTextureOffset("_Texture2", new Vector2(0, layer3));
        renderer.material.SetTextureOffset("_BumpMap", new Vector2(0, layer2));
        renderer.material.SetTextureOffset("_BumpMap2", new Vector2(0, layer3));
	}
}
