/*
 * Holds a list of effect GameObjects set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class SurfaceEffects : MonoBehaviour
{
    public GameObject[] surfaceEffects;
}
