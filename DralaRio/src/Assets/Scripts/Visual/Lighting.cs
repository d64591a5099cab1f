/*
 * Holds one lighting preset as plain data: four colors, sun intensity, shadow and vignette
 * strength, fog range and tint. The constructors fill different subsets, and Apply copies values
 * into an existing instance. Nothing here pushes the values to the scene. The Type enum names
 * presets with spaced numeric values.
 */
using UnityEngine;

public class Lighting
{
    public enum Type
    {
        /// <summary>
        /// The first two members are 0 and 1, and explicit values start at 100.
        /// </summary>
        DefaultLighting,
        JungleLighting,
        CaveLighting = 100,
        DarkBlue     = 200,
        InteriorWarm = 250,
        YellowIndustrial = 300,
        UnderWaterLighting = 400,
        BasicLighting = 900,
        Test_Room = 901,
        None = 1000,
    }

    public Color32 dynamicLightColor;
    public Color32 sunLightColor;
    public Color32 ambientLightColor;
    public Color32 fogColor;

    public Color32 tint;

    /// <summary>
    /// This default of 1 holds for the parameterless constructor.
    /// </summary>
    public float  sunLightIntensity = 1f;

    public float  shadowStrength  = 1;
    public float  vignetteStrength = 0;

    public float fogStart;
    public float fogEnd;

    public Lighting()
    {
    }

    /// <summary>
    /// Shadow is set to 1, vignette to 0 and fog to 0..120. tint stays default(Color32), whose
    /// components are all zero, alpha included.
    /// </summary>
    public Lighting(Color32 dynamicLightColor,
                    Color32 sunLightColor,
                    Color32 ambientLightColor,
                    Color32 fogColor,
                    float   sunLightIntensity)
    {
        this.dynamicLightColor  = dynamicLightColor;
        this.sunLightColor      = sunLightColor;
        this.ambientLightColor  = ambientLightColor;
        this.fogColor           = fogColor;
        this.sunLightIntensity  = sunLightIntensity;
        this.shadowStrength     = 1;
        this.vignetteStrength   = 0;
        this.fogStart           = 0;
        this.fogEnd             = 120;
    }

    /// <summary>
    /// This leaves fogStart and fogEnd at 0 and tint at default, unlike the 0..120 fog range set by
    /// the shorter constructor.
    /// </summary>
    public Lighting(Color32 dynamicLightColor,
                    Color32 sunLightColor,
                    Color32 ambientLightColor,
                    Color32 fogColor,
                    float sunLightIntensity,
                    float shadowStrength,
                    float vignetteStrength)
    {
        this.dynamicLightColor = dynamicLightColor;
        this.sunLightColor     = sunLightColor;
        this.ambientLightColor = ambientLightColor;
        this.fogColor          = fogColor;
        this.sunLightIntensity = sunLightIntensity;
        this.shadowStrength    = shadowStrength;
        this.vignetteStrength  = vignetteStrength;
    }

    public Lighting(Color32 dynamicLightColor,
                    Color32 sunLightColor,
                    Color32 ambientLightColor,
                    Color32 fogColor,
                    float sunLightIntensity,
                    float shadowStrength,
                    float vignetteStrength,
                    float fogStart,
                    float fogEnd,
                    Color32 tint)
    {
        this.dynamicLightColor  = dynamicLightColor;
        this.sunLightColor      = sunLightColor;
        this.ambientLightColor  = ambientLightColor;
        this.fogColor           = fogColor;
        this.sunLightIntensity  = sunLightIntensity;
        this.shadowStrength     = shadowStrength;
        this.vignetteStrength   = vignetteStrength;
        this.fogStart           = fogStart;
        this.fogEnd             = fogEnd;
        this.tint               = tint;
    }

    /// <summary>
    /// Shadow, vignette, fog range and tint keep their current values.
    /// </summary>
    public void Apply (Color32 dynamicLightColor,
                       Color32 sunLightColor,
                       Color32 ambientLightColor,
                       Color32 fogColor,
                       float   sunLightIntensity)
    {
        this.dynamicLightColor = dynamicLightColor;
        this.sunLightColor     = sunLightColor;
        this.ambientLightColor = ambientLightColor;
        this.fogColor          = fogColor;
        this.sunLightIntensity = sunLightIntensity;
    }

    /// <summary>
    /// Copies all ten fields. Color32 is a struct, so the colors are copied by value, and a null
    /// argument throws NullReferenceException.
    /// </summary>
    public void Apply(Lighting lighting)
    {
        dynamicLightColor = lighting.dynamicLightColor;
        sunLightColor     = lighting.sunLightColor;
        ambientLightColor = lighting.ambientLightColor;
        fogColor          = lighting.fogColor;
        sunLightIntensity = lighting.sunLightIntensity;
        shadowStrength    = lighting.shadowStrength;
        vignetteStrength  = lighting.vignetteStrength;
        fogStart          = lighting.fogStart;
        fogEnd            = lighting.fogEnd;
        tint              = lighting.tint;
    }
}
