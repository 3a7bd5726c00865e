// Stand-in for the hosted backend itself: users, BigDB tables and their index settings, and multiplayer rooms, all in memory.
//
// At first use it loads the JSON seed file named by the environment variable GAME_BACKEND_SEED, if set. Seed format:
// {
//   "users":   [ { "name": "Bob", "password": "pw", "email": "bob@example.com" } ],
//   "indexes": { "MapsCInfo": { "EIndex": [ "P", "-C" ] } },     // ordered index fields; "-Field" sorts descending
//   "tables":  { "MapsCInfo": { "17": { "I": 17, "N": "Dust", "P": true, "D": { "$date": "2026-01-02T03:04:05Z" },
//                                       "O": [ { "T": 1 } ], "B": { "$bytes": "AAEC" } } } },
//   "rooms":   [ { "id": "r1", "type": "Game", "onlineUsers": 3, "data": { "MapID": "1" } } ]
// }
// JSON numbers become int, long or double (whichever fits first), arrays DatabaseArray, objects DatabaseObject,
// {"$date": ISO-8601} a DateTime (UTC) and {"$bytes": base64} a byte[]. An object lacking an index's fields is not in that index.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace PlayerIOClient {
	public static class Backend {
		internal class User {
			public string Name, Password, Email;
		}

		internal struct IndexField {
			public string Name;
			public bool Descending;
		}

		static readonly Dictionary<string, User> users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Dictionary<string, DatabaseObject>> tables = new Dictionary<string, Dictionary<string, DatabaseObject>>();
		static readonly Dictionary<string, IndexField[]> indexes = new Dictionary<string, IndexField[]>();
		static readonly Dictionary<string, RoomInfo> rooms = new Dictionary<string, RoomInfo>();
		static readonly List<Connection> connections = new List<Connection>();
		static bool started;
		static int guestCounter, roomCounter;

		// Clears everything (open connections are closed without events); the seed file is not read again.
		public static void Reset() {
			started = true;
			users.Clear();
			tables.Clear();
			indexes.Clear();
			rooms.Clear();
			foreach (Connection c in connections) c.Connected = false;
			connections.Clear();
		}

		static void Start() {
			if (started) return;
			started = true;
			string seed = Environment.GetEnvironmentVariable("GAME_BACKEND_SEED");
			if (!string.IsNullOrEmpty(seed)) LoadSeed(seed);
		}

		public static void DefineIndex(string table, string index, params string[] fields) {
			Start();
			IndexField[] f = new IndexField[fields.Length];
			for (int i = 0; i < fields.Length; i++) {
				bool desc = fields[i].StartsWith("-");
				f[i] = new IndexField { Name = desc ? fields[i].Substring(1) : fields[i], Descending = desc };
			}
			indexes[table + "/" + index] = f;
		}

		public static void AddUser(string name, string password, string email) {
			Start();
			users[name] = new User { Name = name, Password = password ?? "", Email = email ?? "" };
		}

		public static RoomInfo AddRoom(string id, string roomType, Dictionary<string, string> roomData, int onlineUsers) {
			Start();
			RoomInfo room = new RoomInfo { Id = id, RoomType = roomType, OnlineUsers = onlineUsers, RoomData = roomData == null ? new Dictionary<string, string>() : new Dictionary<string, string>(roomData) };
			rooms[id] = room;
			return room;
		}

		public static void LoadSeed(string path) {
			Start();
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path))) {
				JsonElement root = doc.RootElement, e;
				if (root.TryGetProperty("users", out e)) {
					foreach (JsonElement u in e.EnumerateArray()) AddUser(Text(u, "name"), Text(u, "password"), Text(u, "email"));
				}
				if (root.TryGetProperty("indexes", out e)) {
					foreach (JsonProperty t in e.EnumerateObject()) {
						foreach (JsonProperty i in t.Value.EnumerateObject()) {
							List<string> fields = new List<string>();
							foreach (JsonElement f in i.Value.EnumerateArray()) fields.Add(f.GetString());
							DefineIndex(t.Name, i.Name, fields.ToArray());
						}
					}
				}
				if (root.TryGetProperty("tables", out e)) {
					foreach (JsonProperty t in e.EnumerateObject()) {
						foreach (JsonProperty o in t.Value.EnumerateObject()) Store(t.Name, o.Name, ((DatabaseObject)FromJson(o.Value)).CopyAs(t.Name, o.Name));
					}
				}
				if (root.TryGetProperty("rooms", out e)) {
					foreach (JsonElement r in e.EnumerateArray()) {
						Dictionary<string, string> data = new Dictionary<string, string>();
						JsonElement d, n;
						if (r.TryGetProperty("data", out d)) {
							foreach (JsonProperty p in d.EnumerateObject()) data[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
						}
						AddRoom(Text(r, "id"), Text(r, "type"), data, r.TryGetProperty("onlineUsers", out n) ? n.GetInt32() : 0);
					}
				}
			}
		}

		static string Text(JsonElement e, string name) {
			JsonElement v;
			return e.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
		}

		static object FromJson(JsonElement v) {
			switch (v.ValueKind) {
				case JsonValueKind.String: return v.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Number:
					int i;
					long l;
					if (v.TryGetInt32(out i)) return i;
					if (v.TryGetInt64(out l)) return l;
					return v.GetDouble();
				case JsonValueKind.Array:
					DatabaseArray a = new DatabaseArray();
					foreach (JsonElement x in v.EnumerateArray()) {
						if (x.ValueKind != JsonValueKind.Null) a.AddValue(FromJson(x));
					}
					return a;
				case JsonValueKind.Object:
					JsonElement s;
					if (v.TryGetProperty("$date", out s)) return DateTime.Parse(s.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
					if (v.TryGetProperty("$bytes", out s)) return Convert.FromBase64String(s.GetString());
					DatabaseObject o = new DatabaseObject();
					foreach (JsonProperty p in v.EnumerateObject()) o.Put(p.Name, FromJson(p.Value));
					return o;
				default: return null;
			}
		}

		internal static void Fail(Callback<PlayerIOError> error, ErrorCode code, string message) {
			PlayerIOError e = new PlayerIOError(code, message);
			if (error != null) error(e);
			else Console.Error.WriteLine("PlayerIO error with no error callback: " + e);
		}

		internal static int NextGuestNumber() {
			return ++guestCounter;
		}

		internal static User FindUser(string nameOrEmail) {
			Start();
			User u;
			if (users.TryGetValue(nameOrEmail, out u)) return u;
			foreach (User x in users.Values) {
				if (x.Email != "" && string.Equals(x.Email, nameOrEmail, StringComparison.OrdinalIgnoreCase)) return x;
			}
			return null;
		}

		internal static IndexField[] GetIndex(string table, string index) {
			Start();
			IndexField[] f;
			return indexes.TryGetValue(table + "/" + index, out f) ? f : null;
		}

		internal static DatabaseObject Find(string table, string key) {
			Start();
			Dictionary<string, DatabaseObject> t;
			DatabaseObject o;
			return table != null && key != null && tables.TryGetValue(table, out t) && t.TryGetValue(key, out o) ? o : null;
		}

		internal static IEnumerable<DatabaseObject> Rows(string table) {
			Start();
			Dictionary<string, DatabaseObject> t;
			return tables.TryGetValue(table, out t) ? t.Values : (IEnumerable<DatabaseObject>)new DatabaseObject[0];
		}

		internal static void Store(string table, string key, DatabaseObject obj) {
			Start();
			Dictionary<string, DatabaseObject> t;
			if (!tables.TryGetValue(table, out t)) tables[table] = t = new Dictionary<string, DatabaseObject>();
			t[key] = obj;
		}

		internal static IEnumerable<RoomInfo> Rooms() {
			Start();
			return rooms.Values;
		}

		internal static RoomInfo FindRoom(string id) {
			Start();
			RoomInfo r;
			return rooms.TryGetValue(id, out r) ? r : null;
		}

		internal static string NewRoomId() {
			string id;
			do id = "Room" + (++roomCounter); while (FindRoom(id) != null);
			return id;
		}

		internal static Connection Join(RoomInfo room) {
			room.OnlineUsers++;
			Connection c = new Connection(room.Id);
			connections.Add(c);
			return c;
		}

		// The last one out closes the room.
		internal static void Leave(Connection c) {
			connections.Remove(c);
			RoomInfo room = FindRoom(c.RoomId);
			if (room != null && --room.OnlineUsers <= 0) rooms.Remove(room.Id);
		}
	}
}
