/// <summary>
/// The worlds, each its index in the save; NONE is a level with no save slot.
/// </summary>
public enum World
{
	NONE = -1,
	WORLD_1,
	WORLD_2,
	WORLD_3,
	WORLD_4
}
