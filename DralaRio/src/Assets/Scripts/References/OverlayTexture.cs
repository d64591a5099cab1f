/// <summary>
/// Two overlay textures, damage and blinded, numbered 0 and 1.
/// </summary>
public enum OverlayTexture {
	Damage = 0,
	Blinded = 1
}
