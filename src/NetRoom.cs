/*
 * Bundles a Player.IO connection with its room kind, a NetRoomType value, and a list of messages.
 */
using System.Collections.Generic;
using PlayerIOClient;

public class NetRoom {
	public Connection 		connection;
	public int 		netRoomType;
	public List<Message>	msgList = new List<Message>();	
}
