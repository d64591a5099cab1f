/*
 * Edge categories, implicitly numbered from Default at 0 through Trigger at 3.
 */
using UnityEngine;

public enum EdgeMaterial {
	Default,
	Hostile,
	Player,
	Trigger,
}
