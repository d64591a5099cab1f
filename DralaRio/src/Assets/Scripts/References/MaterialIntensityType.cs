/*
 * Intensity modes, implicitly numbered 0 to 2, so Default is zero.
 */
using UnityEngine;

public enum MaterialIntensityType {
	Default,
	Distance,
	Trigger,
}
