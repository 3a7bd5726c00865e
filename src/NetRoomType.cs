/*
 * Integer room kinds, Game, Voice and Info, that are stored in NetRoom.netRoomType.
 */
using PlayerIOClient;

public class NetRoomType
{
	public const int Game 	= 0;
	public const int Voice 	= 1;
	public const int Info 	= 2;
}
