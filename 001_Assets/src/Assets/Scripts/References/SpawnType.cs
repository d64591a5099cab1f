public enum SpawnType {
	None = 0,
	Dynamic_Object = 1
}
