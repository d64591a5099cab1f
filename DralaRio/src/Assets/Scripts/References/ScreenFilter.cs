/*
 * Screen filter choices, with None as 0 and so the default, and Gradient as 1.
 */
using UnityEngine;

public enum ScreenFilter {
	None,
	Gradient,
}
