public enum EnemyBossActions {
	None = 0,
	Start = 1,
	HitWall = 2
}
