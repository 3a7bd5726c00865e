// Stand-in for the hosted backend's multiplayer: rooms in memory (held by Backend) and the room Connection, a plain game server that answers nothing by itself.
using System;
using System.Collections.Generic;

namespace PlayerIOClient {
	public delegate void MessageReceivedEventHandler(object sender, Message e);
	public delegate void DisconnectEventHandler(object sender, string message);

	public class RoomInfo {
		public string Id;
		public string RoomType;
		public int OnlineUsers;
		public Dictionary<string, string> RoomData;
		internal bool Visible = true;

		internal RoomInfo Copy() {
			return new RoomInfo { Id = Id, RoomType = RoomType, OnlineUsers = OnlineUsers, RoomData = new Dictionary<string, string>(RoomData), Visible = Visible };
		}
	}

	public class Multiplayer {
		// Visible rooms of that type; every caller asks for all of them (no criteria, limit or offset).
		public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> success, Callback<PlayerIOError> error) {
			List<RoomInfo> list = new List<RoomInfo>();
			foreach (RoomInfo room in Backend.Rooms()) {
				if (room.Visible && room.RoomType == roomType) list.Add(room.Copy());
			}
			success(list.ToArray());
		}

		// roomId null: a new room with a new id; an existing id just joins that room.
		public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> success, Callback<PlayerIOError> error) {
			if (roomId == null || Backend.FindRoom(roomId) == null) {
				RoomInfo room = Backend.AddRoom(roomId ?? Backend.NewRoomId(), roomType, roomData, 0);
				room.Visible = visible;
				roomId = room.Id;
			}
			JoinRoom(roomId, joinData, success, error);
		}

		public void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> success, Callback<PlayerIOError> error) {
			RoomInfo room = roomId == null ? null : Backend.FindRoom(roomId);
			if (room == null) {
				Backend.Fail(error, ErrorCode.UnknownRoom, "There is no room '" + roomId + "'");
				return;
			}
			Connection connection = Backend.Join(room);
			if (success != null) success(connection);
		}
	}

	public class Connection {
		public string RoomId { get; private set; }
		public bool Connected { get; internal set; }
		// Every message the client sent; the host prints and clears it.
		public List<Message> Outbox = new List<Message>();

		public event MessageReceivedEventHandler OnMessage;
		public event DisconnectEventHandler OnDisconnect;

		internal Connection(string roomId) {
			RoomId = roomId;
			Connected = true;
		}

		public void Send(Message message) {
			if (Connected && message != null) Outbox.Add(message);
		}

		public void Send(string type, params object[] parameters) {
			Send(Message.Create(type, parameters));
		}

		// Leaves the room and raises OnDisconnect (a test may also use it to play a lost connection).
		public void Disconnect() {
			if (!Connected) return;
			Connected = false;
			Backend.Leave(this);
			if (OnDisconnect != null) OnDisconnect(this, "Disconnected from room " + RoomId);
		}

		// Stand-in only: a message from the game server, handed to OnMessage at once.
		public void Deliver(Message message) {
			if (!Connected) throw new InvalidOperationException("The connection to room " + RoomId + " is closed");
			if (OnMessage != null) OnMessage(this, message);
		}
	}
}
