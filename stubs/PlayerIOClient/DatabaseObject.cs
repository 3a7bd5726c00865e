// Stand-in for the hosted backend's BigDB documents: a DatabaseObject (named properties) and a DatabaseArray (a list), kept in memory.
using System;
using System.Collections.Generic;

namespace PlayerIOClient {
	public class DatabaseObject {
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		// Set when the object was loaded from or created in a table; only then can it be saved.
		public string Table { get; private set; }
		public string Key { get; private set; }

		public bool Contains(string name) {
			return props.ContainsKey(name);
		}

		public DatabaseObject Set(string name, string value) { return Put(name, value); }
		public DatabaseObject Set(string name, bool value) { return Put(name, value); }
		public DatabaseObject Set(string name, int value) { return Put(name, value); }
		public DatabaseObject Set(string name, long value) { return Put(name, value); }
		public DatabaseObject Set(string name, float value) { return Put(name, value); }
		public DatabaseObject Set(string name, DateTime value) { return Put(name, value); }
		public DatabaseObject Set(string name, byte[] value) { return Put(name, value); }
		public DatabaseObject Set(string name, DatabaseArray value) { return Put(name, value); }

		public string GetString(string name) { return Get(name, v => Values.ToStr(v, false)); }
		public int GetInt(string name) { return Get(name, v => checked((int)Values.ToLong(v, false))); }
		public long GetLong(string name) { return Get(name, v => Values.ToLong(v, false)); }
		public float GetFloat(string name) { return Get(name, v => (float)Values.ToDouble(v, false)); }
		public bool GetBool(string name) { return Get(name, v => Values.ToBool(v, false)); }
		public byte[] GetBytes(string name) { return Get(name, v => Values.ToBytes(v)); }
		public DateTime GetDateTime(string name) { return Get(name, v => Values.ToDate(v)); }
		public DatabaseArray GetArray(string name) { return Get(name, v => Values.As<DatabaseArray>(v, "an array")); }

		public int GetInt(string name, int defaultValue) { return Contains(name) ? GetInt(name) : defaultValue; }
		public bool GetBool(string name, bool defaultValue) { return Contains(name) ? GetBool(name) : defaultValue; }

		public void Save() {
			Save(null, null);
		}

		// Writes a copy of this object back into its table; later changes to this object stay local until the next Save.
		public void Save(Callback success, Callback<PlayerIOError> error) {
			if (Table == null || Key == null) {
				Backend.Fail(error, ErrorCode.GeneralError, "This DatabaseObject was not loaded from or created in a table, so it can not be saved");
				return;
			}
			// Stored and success called before Save returns; PlayerIO's Save calls back only after
			// the server answers.
			Backend.Store(Table, Key, CopyAs(Table, Key));
			if (success != null) success();
		}

		T Get<T>(string name, Func<object, T> read) {
			object v;
			if (!props.TryGetValue(name, out v)) throw new KeyNotFoundException("DatabaseObject " + Describe() + " has no property '" + name + "'");
			try {
				return read(v);
			} catch (Exception e) when (e is InvalidCastException || e is OverflowException) {
				throw new InvalidCastException("DatabaseObject " + Describe() + ", property '" + name + "': " + e.Message, e);
			}
		}

		string Describe() {
			return Table == null ? "(not stored)" : "'" + Key + "' in table '" + Table + "'";
		}

		internal DatabaseObject Put(string name, object value) {
			if (name == null) throw new ArgumentNullException("name");
			if (value == null) props.Remove(name); else props[name] = Values.Utc(value);
			return this;
		}

		internal bool TryGet(string name, out object value) {
			return props.TryGetValue(name, out value);
		}

		// A deep copy, bound to the given table and key (null for a nested or loose object).
		internal DatabaseObject CopyAs(string table, string key) {
			DatabaseObject copy = new DatabaseObject { Table = table, Key = key };
			foreach (KeyValuePair<string, object> p in props) copy.props[p.Key] = Values.Copy(p.Value);
			return copy;
		}
	}

	public class DatabaseArray {
		readonly List<object> items = new List<object>();

		public int Count {
			get { return items.Count; }
		}

		public DatabaseArray Add(DatabaseObject value) { return AddValue(value); }
		public DatabaseObject GetObject(int index) { return Values.As<DatabaseObject>(items[index], "an object"); }

		internal DatabaseArray AddValue(object value) {
			if (value == null) throw new ArgumentNullException("value");
			items.Add(Values.Utc(value));
			return this;
		}

		internal DatabaseArray Copy() {
			DatabaseArray copy = new DatabaseArray();
			foreach (object v in items) copy.items.Add(Values.Copy(v));
			return copy;
		}
	}
}
