/// <summary>
/// Enemy collider roles, explicitly numbered as None 0, Area 1 and Damage 2.
/// </summary>
public enum EnemyColliderType {
	None = 0,
	Area = 1,
	Damage = 2
}
