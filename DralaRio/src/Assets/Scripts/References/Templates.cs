/*
 * Lighting templates, with Default 0, Cave 1 and Custom fixed apart at 100.
 */
using UnityEngine;

public enum Templates {
	DefaultLighting,
	CaveLighting,
	CustomLighting = 100
}
