// Stand-in for the hosted backend client's Message: a type and a list of values sent to or received from a game server.
using System;
using System.Collections.Generic;
using System.Text;

namespace PlayerIOClient {
	public class Message {
		readonly List<object> values = new List<object>();

		public string Type { get; private set; }

		Message(string type) {
			if (type == null) throw new ArgumentNullException("type");
			Type = type;
		}

		public static Message Create(string type, params object[] parameters) {
			Message m = new Message(type);
			m.Add(parameters);
			return m;
		}

		public uint Count {
			get { return (uint)values.Count; }
		}

		public object this[uint index] {
			get { return values[(int)index]; }
		}

		// Only the kinds a game server understands: string, int, long, float, double, bool, byte[].
		public void Add(params object[] parameters) {
			if (parameters == null) return;
			foreach (object v in parameters) {
				if (!(v is string || v is bool || v is byte[] || Values.IsNumber(v))) throw new ArgumentException("A message can not carry " + (v == null ? "null" : "a value of type " + v.GetType().Name) + " (message " + Type + ")");
				values.Add(v);
			}
		}

		// Getters convert: numbers between kinds, and a string (as typed into the host) parsed into a number or bool.
		public string GetString(uint index) { return Values.ToStr(this[index], true); }
		public int GetInt(uint index) { return checked((int)Values.ToLong(this[index], true)); }
		public long GetLong(uint index) { return Values.ToLong(this[index], true); }
		public float GetFloat(uint index) { return (float)Values.ToDouble(this[index], true); }
		public bool GetBool(uint index) { return Values.ToBool(this[index], true); }
		public byte[] GetByteArray(uint index) { return Values.ToBytes(this[index]); }

		public override string ToString() {
			StringBuilder sb = new StringBuilder(Type).Append('(');
			for (int i = 0; i < values.Count; i++) sb.Append(i > 0 ? ", " : "").Append(Values.Text(values[i]));
			return sb.Append(')').ToString();
		}
	}
}
