/*
 * Plain holder for two intensities and four colors. Each Color32 starts with all components zero,
 * alpha included.
 */
using UnityEngine;

public class LightingValues
{
    public float dynIntensity;
    public float sunIntensity;

    public Color32 dynamicColor = new Color32();
    public Color32 sunColor     = new Color32();
    public Color32 ambientColor = new Color32();
    public Color32 fColor       = new Color32();
}
