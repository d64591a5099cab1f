using UnityEngine;

public enum BlendMode
{
	Overlay,
	Add,
	Blend
}
