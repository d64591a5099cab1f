/// <summary>
/// Boss action codes; several names share values, so Start equals Angry and HitWall equals Ground.
/// </summary>
public enum EnemyBossActions {
	None = 0,
	Start = 1,
	HitWall = 2,
	Normal = 0,
	Angry = 1,
	Ground = 2,
	Scripted = 3
}
