/// <summary>
/// Holds the room key for a custom map ID.
/// </summary>
public class RoomKeys
{
	public const string CustomMapID = "C";
}
